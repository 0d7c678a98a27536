/*
 * Tests that play rounds of the letter module (Module1) and the word module (Module2) in scenes
 * assembled by Round_Scene. Round_Scene builds the shared services and meters, a profile with
 * cloned presets, and the module manager with its prefabs. Preset fields are changed before the
 * manager is built, time moves on with Round_Scene.Run, and keys reach a field only while it is
 * focused, or are pressed through Host. After each round the profile is read again by its key to
 * check speed records, gold, achievements, logs and the scene that was loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameDataEditor;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The objects the Module1 and Module2 scenes hold, and a keyboard typing into a focused field.</summary>
static class Round_Scene
{
    /// <summary>A profile made as Profils_UI makes one: clones of Empty_Profil and the default presets.</summary>
    public static GDEProfilsData Profil()
    {
        // Cloning the template and both default presets lets a test edit them through
        // p.Ref_Module1 and p.Ref_Module2 without changing the originals.
        var p = new GDEProfilsData("Empty_Profil").ShallowClone();
        p.Active = true;
        p.Name = "Léa";
        p.Ref_Module1 = new GDEModule_PresetsData("Default_Module1").ShallowClone().Key;
        p.Ref_Module2 = new GDEModule_PresetsData("Default_Module2").ShallowClone().Key;
        Initialization.Active_Profil = p.Key;
        return p;
    }

    /// <summary>Camera, services, sounds, description and meters every module scene holds.</summary>
    public static void Shared()
    {
        // Tagged MainCamera so Camera.main finds it. The letter test counts the one-shot sounds
        // played by its AudioSource.
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        Game.Build<Support>(); Game.Build<Monitoring>(); Game.Build<Modules_Repetition>();
        Game.Build<Achievements_Manager>(); Game.Build<GDE_save_manager>(); Game.Build<Cursor_Manager>();
        Game.Build<RT_Speaker_Script>(); Game.Build<Game_Description_Script>();
        // Built inactive so the three music clips are set before the object activates.
        var sounds = Game.Build<Game_Sounds>(active: false);
        sounds.My_Musics = new List<AudioClip> { new AudioClip(), new AudioClip(), new AudioClip() };
        sounds.gameObject.SetActive(true);
        // Each meter gets an Animator next to its script.
        Game.Build<Life_Meter_Script>().gameObject.AddComponent<Animator>();
        Game.Build<Point_Meter_Script>().gameObject.AddComponent<Animator>();
        Game.Build<Time_Meter_Script>().gameObject.AddComponent<Animator>();
    }

    /// <summary>
    /// A bare object holding only the given components, registered with Host as a prefab; it stands
    /// for the vehicles.
    /// </summary>
    public static GameObject Prefab(params Type[] components)
    {
        var go = new GameObject("Prefab");
        foreach (var t in components) go.AddComponent(t);
        return Host.Prefab(go);
    }

    /// <summary>Seconds of play in frames of 0.1 s (1 s for the long waits).</summary>
    public static void Run(float seconds = 0.1f) { Host.Run(seconds, seconds > 10 ? 1f : 0.1f); }

    /// <summary>Keys typed on the keyboard reach a field only while it is shown and focused.</summary>
    public static void Type(InputField f, string keys)
    {
        // Each character is a separate change of the text, as keys typed one at a time. Characters
        // typed while the field is hidden or unfocused are dropped.
        foreach (char c in keys) if (f.isFocused && f.isActiveAndEnabled) f.text += c;
    }
    public static void Type(TMP_InputField f, string keys)
    {
        foreach (char c in keys) if (f.isFocused && f.isActiveAndEnabled) f.text += c;
    }

    public static Module1_Manager Module1()
    {
        Shared();
        Game.Build<Module1_Setup_Manager>();
        // The manager stays inactive until its prefabs and the field listener are set.
        var m = Game.Build<Module1_Manager>(active: false);
        m.Sprite_Capsule = Game.Prefab<Module1_Sprite_Capsule_Script>();
        m.Module1_Next_Letter_Capsule = Game.Prefab<Module1_Next_Letter_Script>();
        m.End_Game_Feedback = Game.Prefab<MPM_End_Game_Feedback>();
        // Connects the field's changes to Game_InputField_Change, so every typed character goes
        // through the manager.
        m.Game_InputField.onValueChanged.AddListener(s => m.Game_InputField_Change());
        m.gameObject.SetActive(true);
        return m;
    }

    public static Module2_Manager Module2()
    {
        Shared();
        Game.Build<Module2_Setup_Manager>();
        // The background is built inactive so its SpriteRenderer is present before it activates.
        Game.Build<Background_Color_Module2>(active: false).gameObject.AddComponent<SpriteRenderer>().gameObject.SetActive(true);
        var m = Game.Build<Module2_Manager>(active: false);
        m.Mode1_Sprite_Capsule = Game.Prefab<Module2_Sprite_Capsule_Script>();
        m.End_Game_Feedback = Game.Prefab<MPM_End_Game_Feedback>();
        m.Player_Vehicle_Prefab = Prefab(typeof(Animator));
        m.Opponent_Vehicle_Prefab = Prefab(typeof(Animator));
        // Clears the child objects that Wire put into both vehicle fields, so they start out null
        // while the prefabs are set.
        m.Player_Vehicle = m.Opponent_Vehicle = null;
        m.gameObject.SetActive(true);
        return m;
    }
}

public class Letter_RoundTests
{
    static Module1_Sprite_Capsule_Script Capsule(Module1_Manager m)
    {
        // Single throws unless exactly one letter capsule is on screen.
        return m.Sprite_Capsule_Container.GetComponentsInChildren<Module1_Sprite_Capsule_Script>().Single();
    }

    [Fact]
    public void Module1_round_scores_right_keys_costs_a_life_per_wrong_key_then_records_and_logs()
    {
        Game.Fresh();
        var p = Round_Scene.Profil();
        Initialization.Active_Module = 1;
        // Set on the stored preset before the manager is built, so the round reads the changed
        // value.
        new GDEModule_PresetsData(p.Ref_Module1).Module_bool4 = true;
        var m = Round_Scene.Module1();
        Round_Scene.Run();
        var preset = new GDEModule_PresetsData(p.Ref_Module1);
        Assert.Equal(preset.Key, m.My_Module.Key);
        Assert.StartsWith(preset.Max_Game_Duration + " ", Game.Find<Game_Description_Script>("Game_Description_Script").Time_Desc.text);

        m.Start_Game();
        // At 2 s the round has not started yet (it runs at 4.1 s), so the letter typed here scores
        // no point.
        Round_Scene.Run(2f);
        Round_Scene.Type(m.Game_InputField, m.next_letter);
        Assert.Equal(0, m.Points);
        Round_Scene.Run(2.1f);
        Assert.True(m.GameOn);
        Assert.Equal(m.current_letter, Capsule(m).Text_Letter.text);
        var preview = m.Sprite_Capsule_Container.GetComponentInChildren<Module1_Next_Letter_Script>().Text_Letter;
        // The preview of the next letter is shown at 0.6 alpha.
        Assert.Equal((m.next_letter, 0.6f), (preview.text, preview.color.a));

        // The wrong key "9" costs one life and plays one sound.
        Round_Scene.Type(m.Game_InputField, "9");
        Assert.Equal(preset.Max_Lifes - 1, m.Lifes);
        Assert.Single(Camera.main.GetComponent<AudioSource>().OneShots);

        var time_meter = Time_Meter_Script.Instance().gameObject;
        // A Tab press, held for two frames, hides the time meter; a second press shows it again.
        Host.Press(KeyCode.Tab);
        Host.HeldKeys.Add(KeyCode.Tab);
        Host.Frame(); Host.Frame();
        Host.HeldKeys.Clear();
        Assert.False(time_meter.activeSelf);
        Host.Press(KeyCode.Tab);
        Host.Frame();
        Assert.True(time_meter.activeSelf);
        // Types the letter on the capsule each time, with 0.2 s between letters, for 12 points.
        for (int i = 0; i < 12; i++)
        {
            Round_Scene.Type(m.Game_InputField, Capsule(m).Text_Letter.text);
            Round_Scene.Run(0.2f);
        }
        Assert.Equal(12, m.Points);
        // Playing out the whole duration ends the round and removes every capsule.
        Round_Scene.Run(preset.Max_Game_Duration);
        Assert.False(m.GameOn);
        Assert.Empty(m.Sprite_Capsule_Container.GetComponentsInChildren<Module1_Sprite_Capsule_Script>());

        var saved = new GDEProfilsData(p.Key);
        // The expected Module1 speed is 10 / Timer * Points. With 12 points and a Timer of 60 s
        // that is 2.
        float speed = 10f / m.Timer * m.Points;
        Assert.Equal(speed, saved.Module1_Speed_Records.Single(), 3);
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), saved.Module1_Date_Records.Single());
        Assert.Equal(1, saved.Money);
        Assert.Equal(1, saved.last_modules[4]);
        // The entry after "Reussite_19" in the list holds that achievement's counters; this round
        // sets the first one to 1.
        Assert.Equal("1;0;0;0", saved.reussites[saved.reussites.IndexOf("Reussite_19") + 1]);
        var end = UnityEngine.Object.FindObjectOfType<MPM_End_Game_Feedback>();
        Assert.Equal(speed.ToString("0.0"), end.MPM.text);
        Assert.True(end.Block_First_MPM.activeSelf);

        // The log is written when the round is closed, 3 s after its end. Reloading the data keeps
        // one record and the same log.
        Round_Scene.Run(3f);
        m.Click_Button_Close();
        var log = new GDEProfilsData(p.Key).logs[0];
        Assert.Contains(Localisation.txt["Module_LettresFlash_Titre_LABEL"], log);
        Assert.EndsWith(speed.ToString("0.0") + " " + Localisation.txt["Logs_Profil_MPM"], log);
        Assert.Equal("Main_Menu", SceneManager.Loaded.Last());
        GDEDataManager.Init("gde_data");
        Assert.Single(new GDEProfilsData(p.Key).Module1_Speed_Records);
        Assert.Equal(log, new GDEProfilsData(p.Key).logs[0]);
    }
}

public class Letter_Round_ModesTests
{
    [Fact]
    public void Module1_in_automatic_mode_shows_capsules_of_the_automatic_preset()
    {
        Game.Fresh();
        var p = Round_Scene.Profil();
        // In automatic mode the preset is chosen by school level, so the Text_Size of 200 set on
        // the profile's own preset does not reach the capsules, which stay at scale 1.
        p.mode_automatique = true;
        p.niveau_scolaire = "School_Level_CE1";
        Initialization.Active_Module = 1;
        new GDEModule_PresetsData(p.Ref_Module1).Text_Size = 200;
        var m = Round_Scene.Module1();
        Round_Scene.Run();
        Assert.Equal("School_Level_CE1_Module1_Rank1", m.My_Module.Key);

        m.Start_Game();
        Round_Scene.Run(4.1f);
        var capsule = m.Sprite_Capsule_Container.GetComponentInChildren<Module1_Sprite_Capsule_Script>();
        Assert.Equal(1f, capsule.transform.localScale.x);
    }

    [Fact]
    public void Module1_out_of_continuous_mode_brings_a_letter_on_each_tick_of_the_preset_speed()
    {
        Game.Fresh();
        var p = Round_Scene.Profil();
        Initialization.Active_Module = 1;
        var preset = new GDEModule_PresetsData(p.Ref_Module1);
        // Out of continuous mode at an MPM of 60, one letter arrives each second: one capsule at
        // 4.1 s and three capsules 2 s later.
        preset.Module_bool2 = false;
        preset.MPM = 60;
        var m = Round_Scene.Module1();
        Round_Scene.Run();

        m.Start_Game();
        Round_Scene.Run(4.1f);
        Assert.Single(m.Sprite_Capsule_Container.GetComponentsInChildren<Module1_Sprite_Capsule_Script>());
        Round_Scene.Run(2f);
        Assert.Equal(3, m.Sprite_Capsule_Container.GetComponentsInChildren<Module1_Sprite_Capsule_Script>().Length);
    }
}

public class Word_RoundTests
{
    [Fact]
    public void Module2_round_shows_then_hides_each_word_judges_the_answer_and_records()
    {
        Game.Fresh();
        var p = Round_Scene.Profil();
        Initialization.Active_Module = 2;
        // A Text_Size of 150 makes the answer field scale to 1.5 in the retried round.
        new GDEModule_PresetsData(p.Ref_Module2).Text_Size = 150;
        var m = Round_Scene.Module2();
        Round_Scene.Run();
        var preset = new GDEModule_PresetsData(p.Ref_Module2);
        var words = new GDEWordsData(preset.Module_List2[0]).Words_fr;
        // Module_Text1 holds how long a word is shown, in seconds; the extra 0.1 s adds one frame.
        float shown = float.Parse(preset.Module_Text1) + 0.1f;

        m.Start_Game();
        Round_Scene.Run(4.1f);
        Assert.True(m.GameOn);
        var capsule = m.Sprite_Capsule_Container.GetComponentInChildren<Module2_Sprite_Capsule_Script>();
        // The word comes from Module_List1 or from the French words of the first list in
        // Module_List2.
        Assert.Contains(capsule.Word, preset.Module_List1.Concat(words));
        Assert.True(capsule.Text_Word.gameObject.activeSelf);
        Assert.False(m.InputField_Answer.gameObject.activeSelf);

        // Once the word is hidden the answer field takes focus. "xx" followed by Space, held for
        // two frames, costs a life.
        Round_Scene.Run(shown);
        Assert.False(capsule.Text_Word.gameObject.activeSelf);
        Assert.True(m.Focus_Answer);
        Round_Scene.Type(m.InputField_Answer, "xx");
        Host.Press(KeyCode.Space);
        Host.HeldKeys.Add(KeyCode.Space);
        Host.Frame(); Host.Frame();
        Host.HeldKeys.Clear();
        Assert.Equal(preset.Max_Lifes - 1, m.Lifes);
        // Clears the wrong answer so it does not stick to the next word.
        m.InputField_Answer.text = "";

        int letters = 0;
        for (int i = 0; i < 6; i++)
        {
            // The last capsule holds the word that is current now.
            string word = m.Sprite_Capsule_Container.GetComponentsInChildren<Module2_Sprite_Capsule_Script>().Last().Word;
            Round_Scene.Type(m.InputField_Answer, word);
            letters += word.Length;
            // Two frames let the answer be judged before the next word is shown.
            Host.Frame(); Host.Frame();
            Round_Scene.Run(shown);
        }
        Assert.Equal(6, m.Points);
        Assert.Equal(letters, m.Letters_Count);
        Round_Scene.Run(preset.Max_Game_Duration);
        Assert.False(m.GameOn);

        var saved = new GDEProfilsData(p.Key);
        // Words per minute at six letters per word. For example, 36 letters in a Timer of 60 s
        // gives 60 / 60 * 6 = 6.
        float speed = 60f / m.Timer * (letters / 6f);
        Assert.Equal(speed, saved.Module2_Speed_Records.Single(), 3);
        Assert.Equal(2, saved.last_modules[4]);
        Assert.Equal("0;0;1;0", saved.reussites[saved.reussites.IndexOf("Reussite_19") + 1]);

        Round_Scene.Run(3f);
        // Retry writes the log and restarts the round with 0 points.
        m.Click_Button_Retry();
        Assert.Contains(Localisation.txt["Module_MotsFlash_Titre_LABEL"], new GDEProfilsData(p.Key).logs[0]);
        Round_Scene.Run(4.1f);
        Assert.True(m.GameOn);
        Assert.Equal(0, m.Points);
        Assert.Equal(1.5f, m.InputField_Answer.transform.localScale.x);
    }

    [Fact]
    public void Module2_answer_that_costs_the_last_life_is_judged_once_and_pays_no_gold()
    {
        Game.Fresh();
        var p = Round_Scene.Profil();
        Initialization.Active_Module = 2;
        // With a single life, the first wrong answer ends the round.
        new GDEModule_PresetsData(p.Ref_Module2).Max_Lifes = 1;
        var m = Round_Scene.Module2();
        Round_Scene.Run();
        m.Start_Game();
        float shown = float.Parse(m.My_Module.Module_Text1) + 0.1f;
        Round_Scene.Run(4.1f + shown);
        Round_Scene.Type(m.InputField_Answer, m.Sprite_Capsule_Container.GetComponentsInChildren<Module2_Sprite_Capsule_Script>().Last().Word);
        Round_Scene.Run(shown);
        Round_Scene.Type(m.InputField_Answer, "xx");
        Host.Press(KeyCode.Space);
        Round_Scene.Run(1f);

        // The round ends only once, with 0 lives shown as "0 sur 1", and pays no gold even though
        // one earlier answer was right.
        Assert.False(m.GameOn);
        Assert.Equal(0, m.Lifes);
        var end = UnityEngine.Object.FindObjectOfType<MPM_End_Game_Feedback>();
        Assert.Equal("0 sur 1", end.Lifes_Data.text);
        Assert.Equal(0, new GDEProfilsData(p.Key).Money);
    }
}
