namespace GameDataEditor
{
    /// <summary>
    /// Generated data class of the Items schema: an item of the store: portrait, pet, frame or smiley.
    /// </summary>
    public class GDEItemsData : GDEItem
    {
        public GDEItemsData(string key) : base(key) { }

        public bool Active { get { return Get<bool>("Active"); } set { Set("Active", value); } }
        public bool Start_Image { get { return Get<bool>("Start_Image"); } set { Set("Start_Image", value); } }
        public string Type { get { return Get<string>("Type"); } set { Set("Type", value); } }
        public string Ref { get { return Get<string>("Ref"); } set { Set("Ref", value); } }
        public string Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
        public string Event { get { return Get<string>("Event"); } set { Set("Event", value); } }
        public int Price { get { return Get<int>("Price"); } set { Set("Price", value); } }
    }
}
