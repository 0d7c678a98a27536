/*
 * Exposes one Module_Presets item, found by its key, as typed properties whose getters and setters
 * pass their field name to the GDEItem base. Scalar fields are read and written one at a time. The
 * three list fields can also be edited in place and then stored with their Set_ method.
 * ShallowClone and ResetAll let a caller copy the item under a new key or undo its changes,
 * through the base's CloneItem and ResetItem.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// Generated data class of the Module_Presets schema: the settings of one game of a module.
    /// </summary>
    public class GDEModule_PresetsData : GDEItem
    {
        public GDEModule_PresetsData(string key) : base(key) { }

        public int Module { get { return Get<int>("Module"); } set { Set("Module", value); } }
        public int Max_Lifes { get { return Get<int>("Max_Lifes"); } set { Set("Max_Lifes", value); } }
        public int End_Points { get { return Get<int>("End_Points"); } set { Set("End_Points", value); } }
        public int Text_Size { get { return Get<int>("Text_Size"); } set { Set("Text_Size", value); } }
        public int Module_int1 { get { return Get<int>("Module_int1"); } set { Set("Module_int1", value); } }
        public int Module_int2 { get { return Get<int>("Module_int2"); } set { Set("Module_int2", value); } }
        public int Background_Music { get { return Get<int>("Background_Music"); } set { Set("Background_Music", value); } }
        public int Background_Music_Volume { get { return Get<int>("Background_Music_Volume"); } set { Set("Background_Music_Volume", value); } }
        public int Background_Noises_Volume { get { return Get<int>("Background_Noises_Volume"); } set { Set("Background_Noises_Volume", value); } }
        public int Background_Voice_Volume { get { return Get<int>("Background_Voice_Volume"); } set { Set("Background_Voice_Volume", value); } }
        public float Max_Game_Duration { get { return Get<float>("Max_Game_Duration"); } set { Set("Max_Game_Duration", value); } }
        public float MPM { get { return Get<float>("MPM"); } set { Set("MPM", value); } }
        public float Speed { get { return Get<float>("Speed"); } set { Set("Speed", value); } }
        public float Module_float1 { get { return Get<float>("Module_float1"); } set { Set("Module_float1", value); } }
        public bool UI_Bg_Image { get { return Get<bool>("UI_Bg_Image"); } set { Set("UI_Bg_Image", value); } }
        public bool Module_bool1 { get { return Get<bool>("Module_bool1"); } set { Set("Module_bool1", value); } }
        public bool Module_bool2 { get { return Get<bool>("Module_bool2"); } set { Set("Module_bool2", value); } }
        public bool Module_bool3 { get { return Get<bool>("Module_bool3"); } set { Set("Module_bool3", value); } }
        public bool Module_bool4 { get { return Get<bool>("Module_bool4"); } set { Set("Module_bool4", value); } }
        public bool Background_Noises { get { return Get<bool>("Background_Noises"); } set { Set("Background_Noises", value); } }
        public bool Background_Voice { get { return Get<bool>("Background_Voice"); } set { Set("Background_Voice", value); } }
        public string Ref_Style { get { return Get<string>("Ref_Style"); } set { Set("Ref_Style", value); } }
        public string Module_Text1 { get { return Get<string>("Module_Text1"); } set { Set("Module_Text1", value); } }
        /// <summary>
        /// With this program's GDEItem, the UI_Bg_Color getter returns this object's own list,
        /// loaded once and then kept. Changes to that list are stored only when Set_UI_Bg_Color or
        /// the setter runs.
        /// </summary>
        public List<string> UI_Bg_Color { get { return GetList<string>("UI_Bg_Color"); } set { SetList("UI_Bg_Color", value); } }
        public List<string> Module_List1 { get { return GetList<string>("Module_List1"); } set { SetList("Module_List1", value); } }
        public List<string> Module_List2 { get { return GetList<string>("Module_List2"); } set { SetList("Module_List2", value); } }

        /// <summary>
        /// Each Set_ method stores, under the same field name, the list its getter returned,
        /// in-place edits included. Call it after editing the list.
        /// </summary>
        public void Set_UI_Bg_Color() { SaveList<string>("UI_Bg_Color"); }
        public void Set_Module_List1() { SaveList<string>("Module_List1"); }
        public void Set_Module_List2() { SaveList<string>("Module_List2"); }

        /// <summary>
        /// ShallowClone wraps the key returned by CloneItem in a new object. The copy has its own
        /// key and starts with its own empty list cache.
        /// </summary>
        public GDEModule_PresetsData ShallowClone() { return new GDEModule_PresetsData(CloneItem()); }
        /// <summary>
        /// ResetAll hands the key to ResetItem. With this program's GDEItem, that drops the item's
        /// stored changes and clears its cached lists, so the next getter reloads them.
        /// </summary>
        public void ResetAll() { ResetItem(); }
    }
}
