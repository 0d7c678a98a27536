// Stand-in for Crosstales.RTVoice (text to speech): Speaker keeps what it was asked to say with
// the culture of the voice; its voices (English en-US and French fr-FR unless the host changes
// Voices) stand for the ones installed on the machine. Nothing is heard.
using System;
using System.Collections.Generic;
using System.Linq;
using Crosstales.RTVoice.Model;
using UnityEngine;

namespace Crosstales.RTVoice.Model
{
    public class Voice
    {
        public string Name;
        public string Culture;
        public Voice(string name, string culture) { Name = name; Culture = culture; }
    }
}

namespace Crosstales.RTVoice
{
    public class Speaker
    {
        public static Speaker Instance { get; private set; } = new Speaker();
        static Speaker() { Host.Resets.Add(() => Instance = new Speaker()); }

        /// <summary>The voices of the machine.</summary>
        public List<Voice> Voices = new List<Voice> { new Voice("English", "en-US"), new Voice("French", "fr-FR") };
        /// <summary>For the host: every text spoken, with the culture of its voice (null for the default voice).</summary>
        public readonly List<(string Text, string Culture)> Spoken = new List<(string, string)>();
        public bool isSpeaking { get; private set; }

        public Voice VoiceForCulture(string culture, int index = 0, string fallbackCulture = "", bool isFuzzy = true)
        {
            var found = Voices.Where(v => string.Equals(v.Culture, culture, StringComparison.OrdinalIgnoreCase)
                || (isFuzzy && v.Culture != null && v.Culture.StartsWith(culture + "-", StringComparison.OrdinalIgnoreCase))).ToList();
            if (found.Count == 0 && !string.IsNullOrEmpty(fallbackCulture)) return VoiceForCulture(fallbackCulture, index, "", isFuzzy);
            return index < found.Count ? found[index] : found.FirstOrDefault();
        }

        public string Speak(string text, AudioSource source = null, Voice voice = null, bool speakImmediately = true, float rate = 1f, float pitch = 1f, float volume = 1f, string outputFile = "", bool forceSSML = true)
        {
            Spoken.Add((text, voice?.Culture));
            isSpeaking = true;
            return Guid.NewGuid().ToString();
        }

        public void Silence() { isSpeaking = false; }
    }
}
