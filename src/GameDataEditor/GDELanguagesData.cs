namespace GameDataEditor
{
    /// <summary>
    /// Generated data class of the Languages schema: one Localisation key in each language.
    /// </summary>
    public class GDELanguagesData : GDEItem
    {
        public GDELanguagesData(string key) : base(key) { }

        public string US { get { return Get<string>("US"); } set { Set("US", value); } }
        public string FR { get { return Get<string>("FR"); } set { Set("FR", value); } }
        public string DE { get { return Get<string>("DE"); } set { Set("DE", value); } }
    }
}
