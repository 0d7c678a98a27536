/*
 * Tests of single rounds of modules 3 to 6: an evaluation text, falling letters, word prompts and
 * click targets. Round_Parts.Profil resets the game, builds the shared scene parts and sets up a
 * profile with its own clone of the module's default preset, making that profile and module
 * active. Each test edits that preset before building the module manager inactive, wiring its
 * prefabs and switching it on. Start_Game is followed by about 4.1 s before GameOn is expected.
 * Each round is then played through input fields, key presses or clicks. The tests check the
 * manager's counters, the records saved on the profile, and the end window placed under
 * Middle_Feedback_Transform.
 */
using System.Linq;
using GameDataEditor;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The profile and the prefabs a module 3 to 6 round is played with.</summary>
static class Round_Parts
{
    /// <summary>The shared parts of a module scene, then a profile as profile creation leaves it (its own preset clone).</summary>
    public static GDEProfilsData Profil(int module)
    {
        Game.Fresh();
        Round_Scene.Shared();
        // Screen_Point assumes a camera centred on the world origin in x and y.
        Camera.main.transform.position = new Vector3(0, 0, -10);

        // The clone gets its own key. Active makes it count as a live profile.
        var p = new GDEProfilsData("Empty_Profil").ShallowClone();
        p.Active = true;
        p.Name = "Lea";
        p.niveau_scolaire = "School_Level_CE1";
        // Reflection picks the property by name. For module 4, Ref_Module4 receives the key of a
        // fresh clone of Default_Module4, so a test's changes to the preset never reach the
        // default.
        typeof(GDEProfilsData).GetProperty("Ref_Module" + module)
            .SetValue(p, new GDEModule_PresetsData("Default_Module" + module).ShallowClone().Key);
        Initialization.Active_Profil = p.Key;
        Initialization.Active_Module = module;
        Typing_Speed.New(0f);
        return p;
    }

    public static GDEModule_PresetsData Preset(GDEProfilsData p, int module)
    {
        // Reads back the same Ref_ModuleN property that Profil wrote.
        return new GDEModule_PresetsData((string)typeof(GDEProfilsData).GetProperty("Ref_Module" + module).GetValue(p));
    }

    public static GameObject Prefab(string name) { return Host.Prefab(new GameObject(name)); }

    /// <summary>The end window shown over the round.</summary>
    public static MPM_End_Game_Feedback End_Window(Transform middle)
    {
        // Returns the first end window found under the transform.
        return middle.GetComponentInChildren<MPM_End_Game_Feedback>();
    }

    public static Vector3 Screen_Point(Vector3 world)
    {
        var cam = Camera.main;
        // Maps a world point to pixels for an orthographic camera at the origin. The view is
        // 2·size·aspect wide and 2·size high. With size 5, aspect 16/9 and width 1920, world x 0
        // gives 960, and x 8.89 gives 1920.
        return new Vector3((world.x / (2f * cam.orthographicSize * cam.aspect) + 0.5f) * Screen.width,
                           (world.y / (2f * cam.orthographicSize) + 0.5f) * Screen.height, 0);
    }
}

public class Evaluation_Text_RoundTests
{
    static Module_3_Manager Module3_Scene()
    {
        var m = Game.Build<Module_3_Manager>(active: false);
        // The text component and scrollbars are set before activation.
        m.Input_Field.textComponent = m.Input_Text;
        m.Input_Text_Object = m.Input_Field.gameObject;
        m.Input_Field.verticalScrollbar = m.Input_Field.gameObject.AddComponent<Scrollbar>();
        m.Ref_Text_Object.AddComponent<ScrollRect>().verticalScrollbar = m.Ref_Text_Object.AddComponent<Scrollbar>();
        m.Start_Game_Feedback = Round_Parts.Prefab("Go");
        m.End_Game_Feedback = Game.Prefab<MPM_End_Game_Feedback>();
        m.gameObject.SetActive(true);
        Game.Run(0.1f);
        return m;
    }

    [Fact]
    public void Evaluation_text_typed_coloured_ends_on_time_and_records_the_speed()
    {
        var profil = Round_Parts.Profil(3);
        // Module_bool3 is set on this profile's own preset, so it takes effect when Module3_Scene
        // builds the manager.
        Round_Parts.Preset(profil, 3).Module_bool3 = true;
        var m = Module3_Scene();

        var setup = Game.Build<Module_3_Setup_Manager>();
        Game.Run(0.1f);
        // The setup panel stays hidden until Start_Setup is called.
        Assert.False(setup.Panel.activeSelf);
        Module_3_Setup_Manager.Instance().Start_Setup();
        Assert.True(setup.Panel.activeSelf);
        m.Start_Game();
        Game.Run(4.1f);
        Assert.True(m.GameOn);
        m.Input_Field.text = "Le petit renard saute par-dessus le mur";
        Game.Run(0.1f);
        // Typing a correct prefix wraps that part of the reference text in a mark tag.
        Assert.StartsWith("<mark=#ffff0046>Le petit renard saute par-dessus le mur</mark> et court", m.Ref_Text.text);

        // Runs past the end of the round. One speed between 1.2 and 1.4 is recorded, and it is
        // also stored as vitesse_de_frappe[1]. The round also pays 1 coin and stores 3 in
        // last_modules[4], and the end window shows the speed with one decimal.
        Host.Run(302f, 0.5f);
        Assert.False(m.GameOn);
        var p = new GDEProfilsData(profil.Key);
        float speed = Assert.Single(p.Module3_Speed_Records);
        Assert.InRange(speed, 1.2f, 1.4f);
        Assert.Equal(speed, p.vitesse_de_frappe[1]);
        Assert.NotEqual("", p.last_evaluation);
        Assert.Equal(1, p.Money);
        Assert.Equal(3, p.last_modules[4]);
        Assert.Equal(speed.ToString("0.0"), Round_Parts.End_Window(m.Middle_Feedback_Transform).MPM.text);

        Game.Run(3f);
        // Closing loads Main_Menu. The reload then shows that the record, speed and money were
        // saved.
        m.Click_Button_Close();
        Assert.Equal("Main_Menu", SceneManager.Loaded.Last());
        GDEDataManager.Init("gde_data");
        p = new GDEProfilsData(profil.Key);
        Assert.Equal(speed, p.Module3_Speed_Records.Single());
        Assert.Equal(speed, p.vitesse_de_frappe[1]);
        Assert.Equal(1, p.Money);
    }

    [Fact]
    public void An_evaluation_with_nothing_typed_records_nothing_and_pays_nothing()
    {
        var profil = Round_Parts.Profil(3);
        Round_Parts.Preset(profil, 3).Max_Game_Duration = 10;
        var m = Module3_Scene();

        m.Start_Game();
        // 16 s covers the roughly 4 s start plus the 10 s limit. With nothing typed, no record or
        // money is added and the end window shows its zero-speed block.
        Game.Run(16f);
        var p = new GDEProfilsData(profil.Key);
        Assert.Empty(p.Module3_Speed_Records);
        Assert.Equal(0f, p.vitesse_de_frappe[1]);
        Assert.Equal(0, p.Money);
        var window = Round_Parts.End_Window(m.Middle_Feedback_Transform);
        Assert.True(window.Block_Zero_MPM.activeSelf);
        Assert.False(window.Image_PO.activeSelf);
    }
}

public class Falling_Letters_RoundTests
{
    static Module4_Manager Module4_Scene()
    {
        // The event is set before the background is built; the test checks the background sprite
        // name that results.
        Initialization.Active_Event = "Event_Noel";
        Game.Build<Background_Lettres_event>();
        var m = Game.Build<Module4_Manager>(active: false);
        // The capsule is built inactive with its hit and miss prefabs, made into a prefab, then
        // switched back on.
        var capsule = Game.Build<Module4_Sprite_Capsule_Script>("Capsule", null, false);
        capsule.Success_Game_Feedback = Round_Parts.Prefab("Hit");
        capsule.Failure_Game_Feedback = Round_Parts.Prefab("Lost");
        Host.Prefab(capsule.gameObject).SetActive(true);
        m.Sprite_Capsule = capsule.gameObject;
        m.Start_Game_Feedback = Round_Parts.Prefab("Go");
        m.End_Game_Feedback = Game.Prefab<MPM_End_Game_Feedback>();
        m.Game_InputField.onValueChanged.AddListener(_ => m.Game_InputField_Change());
        m.gameObject.SetActive(true);
        Game.Run(0.1f);
        return m;
    }

    [Fact]
    public void Falling_letters_hit_by_keys_missed_ones_cost_lives_then_records()
    {
        var profil = Round_Parts.Profil(4);
        var preset = Round_Parts.Preset(profil, 4);
        preset.Max_Lifes = 3;
        preset.End_Points = 3;
        var m = Module4_Scene();
        Assert.Equal("module_lettres_Event_Noel", Object.FindObjectOfType<Background_Lettres_event>().background_spriteRenderer.sprite.name);

        var setup = Game.Build<Module4_Setup_Manager>();
        Game.Run(0.1f);
        Assert.False(setup.Panel.activeSelf);
        Module4_Setup_Manager.Instance().Start_Setup();
        Assert.True(setup.Panel.activeSelf);
        m.Start_Game();
        Game.Run(4.1f);
        // One letter is active at first. In each of the two loops, 5 s brings a new letter; typing
        // it clears the field and scores a point, so the first letter is still pending afterwards.
        string first = Assert.Single(m.Active_Letters);
        for (int i = 0; i < 2; i++)
        {
            Game.Run(5f);
            m.Game_InputField.text = m.Active_Letters.Last();
            Assert.Equal("", m.Game_InputField.text);
        }
        Assert.Equal(2, m.Points);
        Assert.Equal(new[] { first }, m.Active_Letters);

        // The first letter is now missed and costs a life. A wrong key then costs another, and
        // hitting the last letter reaches End_Points 3, which ends the round and empties the
        // container.
        Game.Run(5.5f);
        Assert.Equal(2, m.Lifes);
        Assert.DoesNotContain(first, m.Active_Letters);
        m.Game_InputField.text = "z";
        Assert.Equal(1, m.Lifes);
        m.Game_InputField.text = m.Active_Letters.Last();
        Game.Run(1f);

        Assert.False(m.GameOn);
        Assert.Equal(0, m.Sprite_Capsule_Container.childCount);
        var p = new GDEProfilsData(profil.Key);
        Assert.InRange(Assert.Single(p.Module4_Speed_Records), 1.5f, 2.5f);
        // reussites stores each key followed by its value, so IndexOf + 1 reads the value for that
        // key.
        Assert.Equal(new[] { "1", "0;1", "0;1;0;0" }, new[] { "Reussite_07", "Reussite_17", "Reussite_19" }.Select(r => p.reussites[p.reussites.IndexOf(r) + 1]));
        var window = Round_Parts.End_Window(m.Middle_Feedback_Transform);
        Assert.Equal("3 / 3", window.Points_Data.text);
        Assert.Equal("1 / 3", window.Lifes_Data.text);
        Assert.Equal(1, p.Money);
    }

    [Fact]
    public void In_casino_mode_a_hit_brings_the_next_letter_and_of_two_keys_at_once_only_the_last_counts()
    {
        var profil = Round_Parts.Profil(4);
        var preset = Round_Parts.Preset(profil, 4);
        // In this mode, 24 s passes without a life being lost. Of "zf", only the last key counts:
        // f is hit and d is brought in. Hitting d reaches End_Points 2 and ends the round.
        preset.Module_bool1 = false;
        preset.Module_bool2 = true;
        preset.Max_Lifes = 3;
        preset.End_Points = 2;
        var m = Module4_Scene();

        m.Start_Game();
        Game.Run(24f);
        Assert.Equal(new[] { "f" }, m.Active_Letters);
        Assert.Equal(3, m.Lifes);
        m.Game_InputField.text = "zf";
        Assert.Equal(new[] { "d" }, m.Active_Letters);
        Assert.Equal(3, m.Lifes);
        m.Game_InputField.text = "d";
        Assert.False(m.GameOn);
        Assert.Equal(2, m.Points);
    }

    [Fact]
    public void The_last_life_lost_as_the_next_letter_is_due_ends_the_round_once()
    {
        var profil = Round_Parts.Profil(4);
        Round_Parts.Preset(profil, 4).Max_Lifes = 1;
        var m = Module4_Scene();

        m.Start_Game();
        Game.Run(4.1f);
        while (m.MPM_Timer <= 5f) Host.Frame(0.1f);
        m.Game_InputField.text = "z";
        Host.Frame(0.1f);
        Game.Run(1f);
        Assert.Single(m.Middle_Feedback_Transform.GetComponentsInChildren<MPM_End_Game_Feedback>());
    }
}

public class Word_Prompts_RoundTests
{
    static GameObject Vehicle(string name)
    {
        var go = new GameObject(name);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Animator>();
        // Both vehicles use this color list; the test checks the player's vehicle shows one of
        // these two colors.
        go.AddComponent<Vehicle_Color>().Colors = new System.Collections.Generic.List<Color> { Color.red, Color.blue };
        return Host.Prefab(go);
    }

    static Module5_Manager Module5_Scene()
    {
        var m = Game.Build<Module5_Manager>(active: false);
        m.Mode2_Sprite_Capsule = Game.Prefab<Module5_Sprite_Capsule_Script>();
        m.Error_Text = Round_Parts.Prefab("Error");
        m.Start_Game_Feedback = Round_Parts.Prefab("Go");
        m.End_Game_Feedback = Game.Prefab<MPM_End_Game_Feedback>();
        m.Player_Vehicle_Prefab = Vehicle("Player");
        m.Opponent_Vehicle_Prefab = Vehicle("Opponent");
        m.InputField_Answer.textComponent = m.InputField_Text_Object;
        m.gameObject.SetActive(true);
        Game.Run(0.1f);
        return m;
    }

    [Fact]
    public void Word_prompts_validated_by_length_or_enter_score_race_and_record()
    {
        var profil = Round_Parts.Profil(5);
        var preset = Round_Parts.Preset(profil, 5);
        preset.Max_Lifes = 3;
        preset.End_Points = 30;
        // The strings are read as RGBA, giving the background color checked below.
        preset.UI_Bg_Color = new System.Collections.Generic.List<string> { "0", "0.5", "1", "1" };
        preset.Set_UI_Bg_Color();
        var background = Game.Build<Background_Color_Module5>();
        background.gameObject.AddComponent<SpriteRenderer>();
        var m = Module5_Scene();
        Assert.Equal(new Color(0, 0.5f, 1, 1), background.GetComponent<SpriteRenderer>().color);

        var setup = Game.Build<Module5_Setup_Manager>();
        m.Setup_Window = setup.Panel;
        Game.Run(0.1f);
        Module5_Setup_Manager.Instance().Start_Setup();
        Assert.True(setup.Panel.activeSelf);
        m.Start_Game();
        Assert.False(setup.Panel.activeSelf);
        Game.Run(4.1f);
        Assert.True(m.GameOn);
        // The prompt is one three-letter word repeated 15 times. Typing it whole scores 15 points
        // and triggers the player's Victory animation.
        Assert.Matches(@"^(\w{3})( \1){14}$", m.Right_Answer);
        int first = m.Right_Answer.Length;
        m.InputField_Answer.text = m.Right_Answer;
        Game.Run(0.5f);
        Assert.Equal(15, m.Points);
        Assert.Contains("Victory", m.Player_Vehicle.GetComponent<Animator>().Triggers);
        Assert.Contains(m.Player_Vehicle.GetComponent<SpriteRenderer>().color, new[] { Color.red, Color.blue });

        // Pressing Return on an empty field costs nothing. "ab" with Return costs a life, adds an
        // Error clone and scores no points.
        Host.Press(KeyCode.Return);
        Game.Run(0.1f);
        Assert.Equal(3, m.Lifes);
        m.InputField_Answer.text = "ab";
        Host.Press(KeyCode.Return);
        Game.Run(0.1f);
        Assert.Equal(2, m.Lifes);
        Assert.NotNull(m.transform.Find("Error(Clone)"));
        Assert.Equal(15, m.Points);

        string second = m.Right_Answer;
        m.InputField_Answer.text = second;
        Game.Run(1f);
        Assert.False(m.GameOn);
        Assert.Equal(30, m.Points);
        // The letter count includes the two letters of the wrong answer. The record is 60 / Timer
        // × Letters_Count / 6; for example, 120 letters in 60 s gives 20.
        Assert.Equal(first + 2 + second.Length, m.Letters_Count);
        var p = new GDEProfilsData(profil.Key);
        Assert.Equal(60f / m.Timer * (m.Letters_Count / 6f), Assert.Single(p.Module5_Speed_Records));
        Assert.Equal(new[] { "1", "0;1", "0;0;0;1" }, new[] { "Reussite_13", "Reussite_18", "Reussite_19" }.Select(r => p.reussites[p.reussites.IndexOf(r) + 1]));
        var window = Round_Parts.End_Window(m.Middle_Feedback_Transform);
        Assert.Equal("30 sur 30", window.Points_Data.text);
        Assert.Equal("2 sur 3", window.Lifes_Data.text);
    }

    [Fact]
    public void An_answer_past_the_word_length_is_judged_and_a_wrong_word_at_the_buzzer_ends_the_round_once()
    {
        var profil = Round_Parts.Profil(5);
        var preset = Round_Parts.Preset(profil, 5);
        preset.Max_Lifes = 2;
        preset.Max_Game_Duration = 10;
        var m = Module5_Scene();

        m.Start_Game();
        Game.Run(4.1f);
        // An answer longer than the prompt is judged at once: it costs a life and clears the
        // field.
        m.InputField_Answer.text = m.Right_Answer + "x";
        Game.Run(0.1f);
        Assert.Equal(1, m.Lifes);
        Assert.Equal("", m.InputField_Answer.text);

        // "ab" is left in the field when the 10 s limit runs out. That uses up the last life, and
        // the round must end with one record and one end window.
        m.InputField_Answer.text = "ab";
        Game.Run(11f);
        Assert.False(m.GameOn);
        Assert.Equal(0, m.Lifes);
        Assert.Single(new GDEProfilsData(profil.Key).Module5_Speed_Records);
        Assert.Single(m.Middle_Feedback_Transform.GetComponentsInChildren<MPM_End_Game_Feedback>());
    }
}

public class Click_Targets_RoundTests
{
    static Module6_Sprite_Capsule_Script[] Targets(Module6_Manager m)
    {
        return m.Sprite_Capsule_Container.GetComponentsInChildren<Module6_Sprite_Capsule_Script>();
    }

    static void Click_At(Vector3 world)
    {
        Host.Click(0, Round_Parts.Screen_Point(world));
        Game.Run(0.1f);
    }

    [Fact]
    public void Clicks_pop_targets_or_miss_them_for_points_lives_and_end()
    {
        var profil = Round_Parts.Profil(6);
        var preset = Round_Parts.Preset(profil, 6);
        preset.Max_Lifes = 3;
        preset.End_Points = 2;
        Initialization.Active_Event = "Event_Noel";
        var saucer = Game.Build<Soucoupe_event>();
        var m = Game.Build<Module6_Manager>(active: false);
        var target = Game.Build<Module6_Sprite_Capsule_Script>("Target", null, false);
        foreach (var size in new[] { target.small_Gameobject, target.middle_Gameobject, target.big_Gameobject })
        {
            size.AddComponent<CircleCollider2D>();
            size.AddComponent<Module6_Sprite_Capsule_Click>();
        }
        Host.Prefab(target.gameObject).SetActive(true);
        m.Module6_Sprite_Capsule = target.gameObject;
        // Nine spawn points along x from -6 to 6, alternating between y 2 and -2. They are
        // children of the container, but Targets ignores them because they lack the target
        // component.
        for (int i = 0; i < 9; i++)
        {
            var deploy = new GameObject("deploy" + i);
            deploy.transform.SetParent(m.Sprite_Capsule_Container, false);
            deploy.transform.position = new Vector3(-6f + i * 1.5f, i % 2 == 0 ? 2f : -2f, 0);
        }
        m.Start_Game_Feedback = Round_Parts.Prefab("Go");
        m.End_Game_Feedback = Game.Prefab<MPM_End_Game_Feedback>();
        m.gameObject.SetActive(true);
        Game.Build<MouseClickDetector>().My_Manager = m;
        var laser = Game.Build<DrawLine>(active: false);
        var line = laser.gameObject.AddComponent<LineRenderer>();
        laser.gameObject.SetActive(true);
        Game.Run(0.1f);
        Assert.Equal("soucoupe_Event_Noel", saucer.soucoupe.sprite.name);

        var setup = Game.Build<Module6_Setup_Manager>();
        m.Setup_Window = setup.Panel;
        Game.Run(0.1f);
        Module6_Setup_Manager.Instance().Start_Setup();
        Assert.True(setup.Panel.activeSelf);
        m.Start_Game();
        Assert.False(setup.Panel.activeSelf);
        Game.Run(4.1f);
        Assert.True(m.GameOn);
        // Eight targets are shown, all at their big size.
        Assert.Equal(8, Targets(m).Length);
        Assert.All(Targets(m), t => Assert.True(t.big_Gameobject.activeSelf));

        // A click on empty space costs a life and draws the laser line to the clicked point.
        Click_At(new Vector3(0, 4.5f, 0));
        Assert.Equal(2, m.Lifes);
        Assert.True(line.enabled);
        Assert.Equal(new Vector3(0, 4.5f, 0), line.GetPosition(1));

        // A click with button 1 on a target scores nothing. A click with button 0 scores a point,
        // and the target count stays at 8.
        Host.Click(1, Round_Parts.Screen_Point(Targets(m)[0].transform.position));
        Game.Run(0.4f);
        Assert.Equal(0, m.Points);
        Assert.Equal(2, m.Lifes);
        Click_At(Targets(m)[0].transform.position);
        Game.Run(0.4f);
        Assert.Equal(1, m.Points);
        Assert.Equal(2, m.Lifes);
        Assert.Equal(8, Targets(m).Length);

        // The second hit reaches End_Points 2, which ends the round and removes every target.
        Click_At(Targets(m)[3].transform.position);
        Game.Run(1f);
        Assert.False(m.GameOn);
        Assert.Empty(Targets(m));
        var window = Round_Parts.End_Window(m.Middle_Feedback_Transform);
        Assert.Equal("2 sur 2", window.Points_Data.text);
        Assert.Equal("2 sur 3", window.Lifes_Data.text);
    }
}
