/*
 * Runs one letter capsule for module 4. Setup takes a letter from Module4_Manager.Letter_List,
 * randomly if Module_bool1 is set and otherwise the first one, and refills the list if it is
 * empty. It moves the letter into Active_Letters and sets the capsule's text, colors, scale, style
 * and position. When Module_bool2 is false, Update moves the capsule down while the game runs, and
 * reaching the bottom costs a life. While enabled, each capsule listens to Caractere_Event; a
 * matching character scores a point and destroys it, and when Module_bool2 is set, it also asks
 * the manager to pop the next capsule.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using GameDataEditor;

public class Module4_Sprite_Capsule_Script : MonoBehaviour
{
    private GDEModule_PresetsData My_Module;

    /// <summary>
    /// Set only in the falling mode, from the camera's viewport bottom and top; they stay zero when
    /// Module_bool2 is set.
    /// </summary>
    private Vector3 Bottom = Vector3.zero;
    private Vector3 Top = Vector3.zero;

    private String Caractere;
    private Boolean Lower_Case;

    public TextMeshPro Text_Letter;

    public GameObject Success_Game_Feedback;
    public GameObject Failure_Game_Feedback;

    public SpriteRenderer Flocon;

    // Colors
    public Color AZERT = Color.green;
    public Color YGHV = Color.blue;
    public Color UIOP = Color.red;
    public Color Upper_Case_Color;

    private void OnEnable()
    {
        // First Need to Add Event Rather than To Set Event for the method onClick button
        Module4_Manager.Caractere_Event += Hit;
    }

    private void OnDisable()
    {
        Module4_Manager.Caractere_Event -= Hit;
    }

    public void Setup(string Ref_Module4, float Xpos = 0f)
    {
        My_Module = new GDEModule_PresetsData(Ref_Module4);
        // Letter Management
        // Letter_List to define all possible letters

        if (Module4_Manager.Instance().Letter_List.Count == 0) Module4_Manager.Instance().Reset_Letter_List();

        // With Module_bool1 false, index stays 0, so letters come out in list order.
        int index = 0;
        if (My_Module.Module_bool1)
            index = UnityEngine.Random.Range(0, Module4_Manager.Instance().Letter_List.Count);
        Caractere = Module4_Manager.Instance().Letter_List[index];
        Module4_Manager.Instance().Active_Letters.Add(Module4_Manager.Instance().Letter_List[index]);
        Module4_Manager.Instance().Letter_List.RemoveAt(index);
        // Case Management
        if (Caractere == Caractere.ToUpper())
        {
            // Characters without case, such as a space or a digit, equal their upper form and so
            // count as upper case.
            Lower_Case = false;
        }
        else
        {
            Lower_Case = true;
        }

        Text_Letter.text = Special_Caractere(Caractere);

        if (Lower_Case) Flocon.color = Color.white;
        else Flocon.color = Upper_Case_Color;

        // Multiplies the current scale rather than setting it: Text_Size 100 keeps the size, 150
        // gives 1.5 times.
        transform.localScale *= (My_Module.Text_Size / 100f);

        // Style Management
        GDEStylesData My_Style = new GDEStylesData(My_Module.Ref_Style);
        Styles_Manager.Apply_Style(Text_Letter, My_Style);

        // FacilORDYS Colors Management
        if (My_Module.Module_bool3)
        {
            // A letter outside all three groups keeps the color given by the style.
            if ("azertqsdfwxc".Contains(Caractere) || "AZERTQSDFWXC".Contains(Caractere)) Text_Letter.color = AZERT;
            else if ("yghv".Contains(Caractere) || "YGHV".Contains(Caractere)) Text_Letter.color = YGHV;
            else if ("uiopjklmbn".Contains(Caractere) || "UIOPJKLMBN".Contains(Caractere)) Text_Letter.color = UIOP;

        }

        // Capsule Position Management
        if (!My_Module.Module_bool2)
        {
            // Module4 en Top Down
            Bottom = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, 0));
            Top = Camera.main.ViewportToWorldPoint(new Vector3(0f, 1f, 0));
            // Update Position
            transform.position = new Vector3(Xpos, Top.y, 80f);
        }
        else
        {
            // Module4 en casino
            // Update Position
            transform.position = new Vector3(0, 0, 80f);
        }

        // Voice Management
        if (My_Module.Background_Voice) RT_Speaker_Script.Instance().Speak(Caractere);
    }

    void Update()
    {
        if (!Module4_Manager.Instance().GameOn || My_Module.Module_bool2) return;

        // At Speed 1 the capsule falls the screen height in 15 seconds. Only an MPM above 7 speeds
        // it up, by 1 + (MPM - 6) / 10; for example MPM 8 gives 1.2, which is 12.5 seconds.
        float toutdroit = (Top.y - Bottom.y) / 15f * Time.deltaTime;
        if (My_Module.MPM > 7f) toutdroit *= 1 + (My_Module.MPM - 6f) / 10f;

        // Update Position
        transform.position = new Vector3(transform.position.x, transform.position.y - (toutdroit * My_Module.Speed), 80f);
        // Falling past the threshold costs a life and frees the letter from Active_Letters before
        // the capsule is destroyed.
        if (transform.position.y < Bottom.y * 0.98f)
        {
            Module4_Manager.Instance().Lifes--;
            Module4_Manager.Instance().Active_Letters.Remove(Caractere);
            Instantiate(Failure_Game_Feedback, transform.position, Quaternion.identity).transform.SetParent(transform.parent);
            Destroy(gameObject);
        }
    }

    public void Hit(String C)
    {
        // Every live capsule gets each event, so if two of them carry the same letter, one event
        // scores and destroys both.
        if (Caractere != C) return;

        Module4_Manager.Instance().Points++;

        Instantiate(Success_Game_Feedback, transform.position, Quaternion.identity).transform.parent = transform.parent;
        if (My_Module.Module_bool2) Module4_Manager.Instance().Pop_Capsule();

        Destroy(gameObject);
    }

    /// <summary>
    /// Newline, carriage return and space have no visible glyph, so they are shown as words; other
    /// characters are shown as they are.
    /// </summary>
    private string Special_Caractere(string Caractere)
    {
        switch (Caractere)
        {
            case "\n":
                return ("Retour");
            case "\r":
                return ("Retour");
            case " ":
                return ("Espace");
            default:
                return (Caractere);
        }
    }
}
