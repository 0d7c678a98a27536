/*
 * Wraps one School_Levels item in typed properties that pass their field names to the GDEItem
 * base: a target speed, per-module speed lists, and a name field for each suffix such as FR, BE or
 * CA_QE. With no Set_ methods, list edits are stored only by assigning a list.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// Generated data class of the School_Levels schema: a school level, its target speed and its speed thresholds per module.
    /// </summary>
    public class GDESchool_LevelsData : GDEItem
    {
        public GDESchool_LevelsData(string key) : base(key) { }

        public float vitesse_cible { get { return Get<float>("vitesse_cible"); } set { Set("vitesse_cible", value); } }
        /// <summary>
        /// Speed lists exist only for Module1, Module2, Module4 and Module5, so no field here
        /// answers to Module3 or Module6.
        /// </summary>
        public List<float> Module1_vitesses { get { return GetList<float>("Module1_vitesses"); } set { SetList("Module1_vitesses", value); } }
        public List<float> Module2_vitesses { get { return GetList<float>("Module2_vitesses"); } set { SetList("Module2_vitesses", value); } }
        public List<float> Module4_vitesses { get { return GetList<float>("Module4_vitesses"); } set { SetList("Module4_vitesses", value); } }
        public List<float> Module5_vitesses { get { return GetList<float>("Module5_vitesses"); } set { SetList("Module5_vitesses", value); } }
        /// <summary>
        /// With this program's GDEItem, a name field missing from both the item and its schema
        /// reads as an empty string.
        /// </summary>
        public string name_FR { get { return Get<string>("name_FR"); } set { Set("name_FR", value); } }
        public string name_BE { get { return Get<string>("name_BE"); } set { Set("name_BE", value); } }
        public string name_LU { get { return Get<string>("name_LU"); } set { Set("name_LU", value); } }
        public string name_CH { get { return Get<string>("name_CH"); } set { Set("name_CH", value); } }
        public string name_CA_QE { get { return Get<string>("name_CA_QE"); } set { Set("name_CA_QE", value); } }
        public string name_UK { get { return Get<string>("name_UK"); } set { Set("name_UK", value); } }
        public string name_US { get { return Get<string>("name_US"); } set { Set("name_US", value); } }
        public string name_DE { get { return Get<string>("name_DE"); } set { Set("name_DE", value); } }
        public string name_CA { get { return Get<string>("name_CA"); } set { Set("name_CA", value); } }
    }
}
