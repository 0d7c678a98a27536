/*
 * Gives typed access to one player profile item of the Profils schema: flags, the Image, cadre,
 * pet and smiley strings, fifteen module references, money, and lists of owned items,
 * achievements, typing speeds and per-module records. Each property passes its own field name to
 * the GDEItem base, so the string, not the property name, decides what is stored. List fields can
 * be changed in place and then stored with the matching Set_ method, or replaced whole by
 * assignment. ShallowClone and ResetAll copy the profile under a new key or drop its changes.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// Generated data class of the Profils schema: a player profile: its choices, money, owned items, records and logs.
    /// </summary>
    public class GDEProfilsData : GDEItem
    {
        /// <summary>
        /// With this program's GDEItem, the constructor only keeps the key and reads nothing. A key
        /// with no item in the data is not rejected, and its getters fall back to the schema's
        /// defaults.
        /// </summary>
        public GDEProfilsData(string key) : base(key) { }

        public bool Active { get { return Get<bool>("Active"); } set { Set("Active", value); } }
        public bool Archived { get { return Get<bool>("Archived"); } set { Set("Archived", value); } }
        public bool mode_automatique { get { return Get<bool>("mode_automatique"); } set { Set("mode_automatique", value); } }
        public bool son_victoire { get { return Get<bool>("son_victoire"); } set { Set("son_victoire", value); } }
        public string Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
        public string Image { get { return Get<string>("Image"); } set { Set("Image", value); } }
        public string Version { get { return Get<string>("Version"); } set { Set("Version", value); } }
        public string niveau_scolaire { get { return Get<string>("niveau_scolaire"); } set { Set("niveau_scolaire", value); } }
        public string cadre { get { return Get<string>("cadre"); } set { Set("cadre", value); } }
        public string pet { get { return Get<string>("pet"); } set { Set("pet", value); } }
        public string smiley { get { return Get<string>("smiley"); } set { Set("smiley", value); } }
        public string last_evaluation { get { return Get<string>("last_evaluation"); } set { Set("last_evaluation", value); } }
        public string last_event { get { return Get<string>("last_event"); } set { Set("last_event", value); } }
        public string Last_Style { get { return Get<string>("Last_Style"); } set { Set("Last_Style", value); } }
        /// <summary>
        /// Ref_Module1 to Ref_Module15 are separate string fields, not a list, so code that picks
        /// one by number has to name each property itself.
        /// </summary>
        public string Ref_Module1 { get { return Get<string>("Ref_Module1"); } set { Set("Ref_Module1", value); } }
        public string Ref_Module2 { get { return Get<string>("Ref_Module2"); } set { Set("Ref_Module2", value); } }
        public string Ref_Module3 { get { return Get<string>("Ref_Module3"); } set { Set("Ref_Module3", value); } }
        public string Ref_Module4 { get { return Get<string>("Ref_Module4"); } set { Set("Ref_Module4", value); } }
        public string Ref_Module5 { get { return Get<string>("Ref_Module5"); } set { Set("Ref_Module5", value); } }
        public string Ref_Module6 { get { return Get<string>("Ref_Module6"); } set { Set("Ref_Module6", value); } }
        public string Ref_Module7 { get { return Get<string>("Ref_Module7"); } set { Set("Ref_Module7", value); } }
        public string Ref_Module8 { get { return Get<string>("Ref_Module8"); } set { Set("Ref_Module8", value); } }
        public string Ref_Module9 { get { return Get<string>("Ref_Module9"); } set { Set("Ref_Module9", value); } }
        public string Ref_Module10 { get { return Get<string>("Ref_Module10"); } set { Set("Ref_Module10", value); } }
        public string Ref_Module11 { get { return Get<string>("Ref_Module11"); } set { Set("Ref_Module11", value); } }
        public string Ref_Module12 { get { return Get<string>("Ref_Module12"); } set { Set("Ref_Module12", value); } }
        public string Ref_Module13 { get { return Get<string>("Ref_Module13"); } set { Set("Ref_Module13", value); } }
        public string Ref_Module14 { get { return Get<string>("Ref_Module14"); } set { Set("Ref_Module14", value); } }
        public string Ref_Module15 { get { return Get<string>("Ref_Module15"); } set { Set("Ref_Module15", value); } }
        /// <summary>
        /// Money is an int, and this setter stores whatever value it is given, with no range check
        /// here.
        /// </summary>
        public int Money { get { return Get<int>("Money"); } set { Set("Money", value); } }
        public int last_reset { get { return Get<int>("last_reset"); } set { Set("last_reset", value); } }
        public float vitesse_de_frappe_modules { get { return Get<float>("vitesse_de_frappe_modules"); } set { Set("vitesse_de_frappe_modules", value); } }
        /// <summary>
        /// With this program's GDEItem, logs and every list below return one list per object,
        /// loaded once and then kept. Two objects for the same key each hold their own list, so one
        /// object's unstored edits are not seen by the other.
        /// </summary>
        public List<string> logs { get { return GetList<string>("logs"); } set { SetList("logs", value); } }
        public List<string> portraits { get { return GetList<string>("portraits"); } set { SetList("portraits", value); } }
        public List<string> pets { get { return GetList<string>("pets"); } set { SetList("pets", value); } }
        public List<string> cadres { get { return GetList<string>("cadres"); } set { SetList("cadres", value); } }
        public List<string> smileys { get { return GetList<string>("smileys"); } set { SetList("smileys", value); } }
        public List<string> reussites { get { return GetList<string>("reussites"); } set { SetList("reussites", value); } }
        public List<string> progression_reussites { get { return GetList<string>("progression_reussites"); } set { SetList("progression_reussites", value); } }
        /// <summary>
        /// The type parameter of each list getter must match the one in its Set_ method. With this
        /// program's GDEItem, both use the same cached list object, and a different type would fail
        /// the cast.
        /// </summary>
        public List<int> blocage_modules { get { return GetList<int>("blocage_modules"); } set { SetList("blocage_modules", value); } }
        public List<int> last_modules { get { return GetList<int>("last_modules"); } set { SetList("last_modules", value); } }
        public List<float> vitesse_de_frappe { get { return GetList<float>("vitesse_de_frappe"); } set { SetList("vitesse_de_frappe", value); } }
        /// <summary>
        /// Speed records have fields only for Module1 to Module6, while date records go from
        /// Module1 to Module15.
        /// </summary>
        public List<float> Module1_Speed_Records { get { return GetList<float>("Module1_Speed_Records"); } set { SetList("Module1_Speed_Records", value); } }
        public List<float> Module2_Speed_Records { get { return GetList<float>("Module2_Speed_Records"); } set { SetList("Module2_Speed_Records", value); } }
        public List<float> Module3_Speed_Records { get { return GetList<float>("Module3_Speed_Records"); } set { SetList("Module3_Speed_Records", value); } }
        public List<float> Module4_Speed_Records { get { return GetList<float>("Module4_Speed_Records"); } set { SetList("Module4_Speed_Records", value); } }
        public List<float> Module5_Speed_Records { get { return GetList<float>("Module5_Speed_Records"); } set { SetList("Module5_Speed_Records", value); } }
        public List<float> Module6_Speed_Records { get { return GetList<float>("Module6_Speed_Records"); } set { SetList("Module6_Speed_Records", value); } }
        /// <summary>
        /// The date records are plain strings; nothing here fixes or checks their format.
        /// </summary>
        public List<string> Module1_Date_Records { get { return GetList<string>("Module1_Date_Records"); } set { SetList("Module1_Date_Records", value); } }
        public List<string> Module2_Date_Records { get { return GetList<string>("Module2_Date_Records"); } set { SetList("Module2_Date_Records", value); } }
        public List<string> Module3_Date_Records { get { return GetList<string>("Module3_Date_Records"); } set { SetList("Module3_Date_Records", value); } }
        public List<string> Module4_Date_Records { get { return GetList<string>("Module4_Date_Records"); } set { SetList("Module4_Date_Records", value); } }
        public List<string> Module5_Date_Records { get { return GetList<string>("Module5_Date_Records"); } set { SetList("Module5_Date_Records", value); } }
        public List<string> Module6_Date_Records { get { return GetList<string>("Module6_Date_Records"); } set { SetList("Module6_Date_Records", value); } }
        /// <summary>
        /// Module7_Date_Records to Module15_Date_Records have no Set_ method below. In-place edits
        /// to them are stored only by assigning the list back through the setter.
        /// </summary>
        public List<string> Module7_Date_Records { get { return GetList<string>("Module7_Date_Records"); } set { SetList("Module7_Date_Records", value); } }
        public List<string> Module8_Date_Records { get { return GetList<string>("Module8_Date_Records"); } set { SetList("Module8_Date_Records", value); } }
        public List<string> Module9_Date_Records { get { return GetList<string>("Module9_Date_Records"); } set { SetList("Module9_Date_Records", value); } }
        public List<string> Module10_Date_Records { get { return GetList<string>("Module10_Date_Records"); } set { SetList("Module10_Date_Records", value); } }
        public List<string> Module11_Date_Records { get { return GetList<string>("Module11_Date_Records"); } set { SetList("Module11_Date_Records", value); } }
        public List<string> Module12_Date_Records { get { return GetList<string>("Module12_Date_Records"); } set { SetList("Module12_Date_Records", value); } }
        public List<string> Module13_Date_Records { get { return GetList<string>("Module13_Date_Records"); } set { SetList("Module13_Date_Records", value); } }
        public List<string> Module14_Date_Records { get { return GetList<string>("Module14_Date_Records"); } set { SetList("Module14_Date_Records", value); } }
        public List<string> Module15_Date_Records { get { return GetList<string>("Module15_Date_Records"); } set { SetList("Module15_Date_Records", value); } }

        /// <summary>
        /// Each Set_ method stores the current list of its field, in-place edits included. In this
        /// program, call it after changing the list and before GDEDataManager.Save, which writes
        /// the stored changes to disk.
        /// </summary>
        public void Set_logs() { SaveList<string>("logs"); }
        public void Set_portraits() { SaveList<string>("portraits"); }
        public void Set_pets() { SaveList<string>("pets"); }
        public void Set_cadres() { SaveList<string>("cadres"); }
        public void Set_smileys() { SaveList<string>("smileys"); }
        public void Set_reussites() { SaveList<string>("reussites"); }
        public void Set_progression_reussites() { SaveList<string>("progression_reussites"); }
        /// <summary>
        /// These two pass int, matching their List&lt;int&gt; getters, while vitesse_de_frappe and
        /// the speed records pass float.
        /// </summary>
        public void Set_blocage_modules() { SaveList<int>("blocage_modules"); }
        public void Set_last_modules() { SaveList<int>("last_modules"); }
        public void Set_vitesse_de_frappe() { SaveList<float>("vitesse_de_frappe"); }
        public void Set_Module1_Speed_Records() { SaveList<float>("Module1_Speed_Records"); }
        public void Set_Module2_Speed_Records() { SaveList<float>("Module2_Speed_Records"); }
        public void Set_Module3_Speed_Records() { SaveList<float>("Module3_Speed_Records"); }
        public void Set_Module4_Speed_Records() { SaveList<float>("Module4_Speed_Records"); }
        public void Set_Module5_Speed_Records() { SaveList<float>("Module5_Speed_Records"); }
        public void Set_Module6_Speed_Records() { SaveList<float>("Module6_Speed_Records"); }
        public void Set_Module1_Date_Records() { SaveList<string>("Module1_Date_Records"); }
        public void Set_Module2_Date_Records() { SaveList<string>("Module2_Date_Records"); }
        public void Set_Module3_Date_Records() { SaveList<string>("Module3_Date_Records"); }
        public void Set_Module4_Date_Records() { SaveList<string>("Module4_Date_Records"); }
        public void Set_Module5_Date_Records() { SaveList<string>("Module5_Date_Records"); }
        public void Set_Module6_Date_Records() { SaveList<string>("Module6_Date_Records"); }

        /// <summary>
        /// ShallowClone returns a new object for the key that CloneItem makes. The copy starts with
        /// an empty list cache, so list edits not yet stored with a Set_ method on this object do
        /// not reach the copy.
        /// </summary>
        public GDEProfilsData ShallowClone() { return new GDEProfilsData(CloneItem()); }
        /// <summary>
        /// ResetAll drops the profile's stored changes through ResetItem and, with this program's
        /// GDEItem, clears its cached lists, so the next read comes from the data file again. A
        /// clone's item exists only as changes, so after a reset its key has no item of its own,
        /// and reads fall back to the schema defaults.
        /// </summary>
        public void ResetAll() { ResetItem(); }
    }
}
