/*
 * Controls the music, ambient noise and voice audio sources from a module preset. Setup loads the
 * preset and applies its volumes. Start_Sound plays or stops the music and noise sources according
 * to those settings, and Stop_Sound silences all three sources. Setup must run first, because the
 * other methods read My_Module.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

public class Game_Sounds : MonoBehaviour
{
    public GDEModule_PresetsData My_Module;
    public List<AudioClip> My_Musics;

    public AudioSource Music_Audio_Source;
    public AudioSource Noises_Audio_Source;
    public AudioSource RT_Voices_Audio_Source;

    private static Game_Sounds Game_Sounds_Window;

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public static Game_Sounds Instance()
    {
        if (!Game_Sounds_Window)
        {
            Game_Sounds_Window = FindObjectOfType(typeof(Game_Sounds)) as Game_Sounds;
            if (!Game_Sounds_Window)
            {
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
            }
        }

        return Game_Sounds_Window;
    }

    public void Setup(string My_Module_Ref)
    {
        My_Module = new GDEModule_PresetsData(My_Module_Ref);
        Setup_Sound_Volumes();
    }

    public void Setup_Sound_Volumes()
    {
        if (My_Module.Background_Music > 0)
        {
            // Background_Music is 1-based, with 0 meaning no track: a value of 2 selects
            // My_Musics[1]. A value above the list's count throws an index exception.
            Music_Audio_Source.clip = My_Musics[My_Module.Background_Music - 1];
        }
        else
        {
            Music_Audio_Source.clip = null;
        }
        
        // Volumes are stored on a 0 to 10 scale, so 7 becomes 0.7. Noise is also scaled by a
        // quarter, so 8 gives 0.2.
        Music_Audio_Source.volume = My_Module.Background_Music_Volume / 10f;
        Noises_Audio_Source.volume = (My_Module.Background_Noises_Volume / 10f) * 0.25f;
        RT_Voices_Audio_Source.volume = My_Module.Background_Voice_Volume / 10f;
    }

    public void Start_Sound()
    {
        // Music plays only when both a track and a non-zero volume are set. Otherwise any music
        // that is playing is stopped.
        if (My_Module.Background_Music_Volume > 0 && My_Module.Background_Music > 0)
        {
            Music_Audio_Source.clip = My_Musics[My_Module.Background_Music - 1];
            Music_Audio_Source.Play();
        }
        else
        {
            Music_Audio_Source.Stop();
        }

        // The noise source keeps the clip it already has; only its play state is set here.
        if (My_Module.Background_Noises_Volume > 0)
            Noises_Audio_Source.Play();
        else
            Noises_Audio_Source.Stop();
    }

    public void Stop_Sound()
    {
        Music_Audio_Source.Stop();
        Noises_Audio_Source.Stop();
        RT_Voices_Audio_Source.Stop();
    }
}
