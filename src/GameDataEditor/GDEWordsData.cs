using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// Generated data class of the Words schema: a word list in each language.
    /// </summary>
    public class GDEWordsData : GDEItem
    {
        public GDEWordsData(string key) : base(key) { }

        public List<string> Words_en { get { return GetList<string>("Words_en"); } set { SetList("Words_en", value); } }
        public List<string> Words_fr { get { return GetList<string>("Words_fr"); } set { SetList("Words_fr", value); } }
        public List<string> Words_de { get { return GetList<string>("Words_de"); } set { SetList("Words_de", value); } }
    }
}
