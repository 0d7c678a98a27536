/*
 * Wraps one Reussites item in typed properties that pass their field names to the GDEItem base. It
 * has no Set_, ShallowClone or ResetAll, so its lists are stored only by assigning them.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// Generated data class of the Reussites schema: an achievement: its objectives, their targets and its reward.
    /// </summary>
    public class GDEReussitesData : GDEItem
    {
        public GDEReussitesData(string key) : base(key) { }

        public bool Active { get { return Get<bool>("Active"); } set { Set("Active", value); } }
        public bool Hebdomadaire { get { return Get<bool>("Hebdomadaire"); } set { Set("Hebdomadaire", value); } }
        public string Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
        public string Desc { get { return Get<string>("Desc"); } set { Set("Desc", value); } }
        public string Image { get { return Get<string>("Image"); } set { Set("Image", value); } }
        public int Recompense_PO { get { return Get<int>("Recompense_PO"); } set { Set("Recompense_PO", value); } }
        /// <summary>
        /// Objectifs and Count are separate lists. Nothing here keeps their lengths equal, so code
        /// that pairs them by index must check both.
        /// </summary>
        public List<string> Objectifs { get { return GetList<string>("Objectifs"); } set { SetList("Objectifs", value); } }
        public List<int> Count { get { return GetList<int>("Count"); } set { SetList("Count", value); } }
    }
}
