// Stand-in for SFB.StandaloneFileBrowser (native open/save file dialogs): each dialog returns the
// next answer the host queued with Answer(...); with nothing queued the dialog was cancelled
// (no path for Open, an empty path for Save).
using System.Collections.Generic;
using UnityEngine;

namespace SFB
{
    public static class StandaloneFileBrowser
    {
        /// <summary>For the host: the answers of the next dialogs, in order.</summary>
        public static readonly Queue<string[]> Answers = new Queue<string[]>();
        public static void Answer(params string[] paths) { Answers.Enqueue(paths); }

        static StandaloneFileBrowser() { Host.Resets.Add(Answers.Clear); }

        public static string[] OpenFilePanel(string title, string directory, string extension, bool multiselect)
        {
            if (Answers.Count == 0) return new string[0];
            string[] paths = Answers.Dequeue();
            return multiselect || paths.Length <= 1 ? paths : new[] { paths[0] };
        }

        public static string SaveFilePanel(string title, string directory, string defaultName, string extension)
        {
            if (Answers.Count == 0) return "";
            string[] paths = Answers.Dequeue();
            return paths.Length == 0 ? "" : paths[0];
        }
    }
}
