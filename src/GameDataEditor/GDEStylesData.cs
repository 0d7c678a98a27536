/*
 * Wraps one Styles item in typed properties that pass their field names to the GDEItem base.
 * Set_Color stores its one list, and ShallowClone and ResetAll copy the style under a new key or
 * drop its changes.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// Generated data class of the Styles schema: a text style: font, size, colour and case.
    /// </summary>
    public class GDEStylesData : GDEItem
    {
        public GDEStylesData(string key) : base(key) { }

        public bool Active { get { return Get<bool>("Active"); } set { Set("Active", value); } }
        public bool Locked { get { return Get<bool>("Locked"); } set { Set("Locked", value); } }
        public bool Bold { get { return Get<bool>("Bold"); } set { Set("Bold", value); } }
        public bool Italic { get { return Get<bool>("Italic"); } set { Set("Italic", value); } }
        public bool Outline { get { return Get<bool>("Outline"); } set { Set("Outline", value); } }
        /// <summary>
        /// Uppercase and Lowercase are separate flags, and nothing here stops both from being true.
        /// </summary>
        public bool Uppercase { get { return Get<bool>("Uppercase"); } set { Set("Uppercase", value); } }
        public bool Lowercase { get { return Get<bool>("Lowercase"); } set { Set("Lowercase", value); } }
        public string Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
        public string Font { get { return Get<string>("Font"); } set { Set("Font", value); } }
        public int Size { get { return Get<int>("Size"); } set { Set("Size", value); } }
        public List<string> Color { get { return GetList<string>("Color"); } set { SetList("Color", value); } }

        /// <summary>
        /// Set_Color stores the list that Color returned, so colour edits made in place are kept
        /// only after it runs.
        /// </summary>
        public void Set_Color() { SaveList<string>("Color"); }

        public GDEStylesData ShallowClone() { return new GDEStylesData(CloneItem()); }
        public void ResetAll() { ResetItem(); }
    }
}
