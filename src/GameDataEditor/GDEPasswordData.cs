namespace GameDataEditor
{
    /// <summary>
    /// Generated data class of the Password schema: the password and what it guards.
    /// </summary>
    public class GDEPasswordData : GDEItem
    {
        public GDEPasswordData(string key) : base(key) { }

        public string MDP { get { return Get<string>("MDP"); } set { Set("MDP", value); } }
        public bool MDP_Activated { get { return Get<bool>("MDP_Activated"); } set { Set("MDP_Activated", value); } }
        public bool Profile_Edition { get { return Get<bool>("Profile_Edition"); } set { Set("Profile_Edition", value); } }
        public bool Module_Parameters { get { return Get<bool>("Module_Parameters"); } set { Set("Module_Parameters", value); } }
        public bool Styles { get { return Get<bool>("Styles"); } set { Set("Styles", value); } }
    }
}
