/*
 * Wraps one Events item, found by its key, in typed properties. Each property passes its own field
 * name string to the GDEItem base, so that string, not the property name, decides which stored
 * field is read or written.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// Generated data class of the Events schema: a seasonal event, its MMdd date range and colours.
    /// </summary>
    public class GDEEventsData : GDEItem
    {
        public GDEEventsData(string key) : base(key) { }

        public int Start_Date { get { return Get<int>("Start_Date"); } set { Set("Start_Date", value); } }
        public int End_Date { get { return Get<int>("End_Date"); } set { Set("End_Date", value); } }
        public string Event_Name { get { return Get<string>("Event_Name"); } set { Set("Event_Name", value); } }
        public string Welcome_Title { get { return Get<string>("Welcome_Title"); } set { Set("Welcome_Title", value); } }
        public string Welcome_Text { get { return Get<string>("Welcome_Text"); } set { Set("Welcome_Text", value); } }
        /// <summary>
        /// The three colour lists have no Set_ method, unlike the lists of Module_Presets or
        /// Styles. In-place edits to them are stored only by assigning the whole list back through
        /// the setter.
        /// </summary>
        public List<string> Tag_Color { get { return GetList<string>("Tag_Color"); } set { SetList("Tag_Color", value); } }
        public List<string> Text_Color { get { return GetList<string>("Text_Color"); } set { SetList("Text_Color", value); } }
        public List<string> Background_Color { get { return GetList<string>("Background_Color"); } set { SetList("Background_Color", value); } }
    }
}
