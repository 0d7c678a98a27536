/*
 * Speaks text aloud through the RTVoice Speaker on the game's voice audio source, in the language
 * stored under the PlayerPrefs key language. Single characters are first turned into spoken French
 * words. Stop, or the Silence flag, cuts off speech in progress. Instance lazily finds and caches
 * the scene's one RT_Speaker_Script.
 */
using Crosstales.RTVoice;
using UnityEngine;

public class RT_Speaker_Script : MonoBehaviour
{
  // Singleton
  private static RT_Speaker_Script RT_Speaker_Script_Window;
    
    void OnEnable() {
    }
    
    void OnDisable() {
    }
    
    public static RT_Speaker_Script Instance() {
    if (!RT_Speaker_Script_Window) {
      RT_Speaker_Script_Window = FindObjectOfType(typeof (RT_Speaker_Script)) as RT_Speaker_Script;
      if (!RT_Speaker_Script_Window) {
        Debug.LogError ("There needs to be one active script on a GameObject in your scene.");
      }
    }
    return RT_Speaker_Script_Window;
  }

  /// <summary>
  /// Silence set to true stops current speech before the new text starts. Only english and french
  /// are handled, and with any other stored value, or none, nothing is spoken.
  /// </summary>
  public void Speak (string Text2Speech, bool Silence = false) {
    if(Silence) {
      Speaker.Instance.Silence(); 
    }

    // Only one-character input is translated: Speak("7") says sept and Speak("?") says point
    // d'interrogation, while "17" is spoken as given.
    if(Text2Speech.Length == 1) {
      Text2Speech = Switch_Special_Caractere(Text2Speech);
    }

    if(PlayerPrefs.GetString("language") == "english") {
      Speaker.Instance.Speak(Text2Speech, Game_Sounds.Instance().RT_Voices_Audio_Source, Speaker.Instance.VoiceForCulture("en"), true, 1, 1, 1, "", true);
    } else if (PlayerPrefs.GetString("language") == "french") {
      Speaker.Instance.Speak(Text2Speech, Game_Sounds.Instance().RT_Voices_Audio_Source, Speaker.Instance.VoiceForCulture("fr"), true, 1, 1, 1, "", true);
    }
  }

  public void Stop() {
    Speaker.Instance.Silence();
  }

  /// <summary>
  /// Maps digits and common punctuation to French words; any other character, such as a letter,
  /// comes back unchanged.
  /// </summary>
  private string Switch_Special_Caractere(string Caractere) {
    switch (Caractere) {
        case "0":
            return "zéro";
        case "1":
            return "un";
        case "2":
            return "deux";
        case "3":
            return "trois";
        case "4":
            return "quatre";
        case "5":
            return "cinq";
        case "6":
            return "six";
        case "7":
            return "sept";
        case "8":
            return "huit";
        case "9":
            return "neuf";
        case "\"":
            return "guillement";
        case "'":
            return "apostrophe";
        case "(":
            return "ouvrez la parenthèse";
        case ")":
            return "fermez la parenthèse";
        case "-":
            return "tiret";
        case "_":
            return "tiret bas";
        case "ç":
            return "cécédille";
        case "$":
            return "dollar";
        case "%":
            return "pourcent";
        case "*":
            return "étoile";
        case ",":
            return "virgule";
        case "?":
            return "point d'interrogation";
        case ";":
            return "point  virgule";
        case ".":
            return "point";
        case ":":
            return "deux points";
        case "/":
            return "slash";
        case "!":
            return "point d'exclamation";
        case " ":
            return "espace";
        default:
            return Caractere;
        }
    }
}
