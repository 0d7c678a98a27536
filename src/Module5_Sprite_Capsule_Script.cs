/*
 * Picks one or two words for a capsule from Module5_Manager's shared pool of remaining words. It
 * builds a repeated line of them as the round's right answer, then styles, sizes and places the
 * text. It can optionally read the words aloud. Setup does nothing unless the round is on, and
 * Show_Word and Hide_Word obey the same check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using GameDataEditor;

public class Module5_Sprite_Capsule_Script : MonoBehaviour
{
    private GDEModule_PresetsData My_Module;
    public List<string> Words = new List<string>();
    public TextMeshPro Text_Word;

    
    void OnEnable()
    {
    }
    void OnDisable()
    {
    }
    public void Setup(string Ref_Module5)
    {
        if (!Module5_Manager.Instance().GameOn) { return; }

        My_Module = new GDEModule_PresetsData(Ref_Module5);
        int Words_Count = 1;
        // Module_bool3 selects one word; otherwise two words are used.
        if (!My_Module.Module_bool3) { Words_Count = 2; }

        // The pool is refilled before drawing when it holds fewer words than needed.
        if(Module5_Manager.Instance().Remaining_Words.Count < Words_Count) { Module5_Manager.Instance().Reset_Word_List(); }

        // Each word is removed from the shared pool after it is drawn, so the capsule's words
        // differ and are not drawn again until the pool is refilled.
        for (int i1 = 0; i1 < Words_Count; i1++)
        {
            int K = Random.Range(0, Module5_Manager.Instance().Remaining_Words.Count);
            Words.Add(Module5_Manager.Instance().Remaining_Words[K]);
            Module5_Manager.Instance().Remaining_Words.RemoveAt(K);
        }

        Module5_Manager.Instance().Right_Answer = "";
        // The words repeat, each followed by a space, until the answer reaches at least 60
        // characters. For "chat" and "chien", each pass adds 11 characters, so six passes give 66,
        // and the trimmed result has 65.
        while(Module5_Manager.Instance().Right_Answer.Length < 60)
        {
            foreach (string Item in Words)
            {
                Module5_Manager.Instance().Right_Answer += Item;
                if (Module5_Manager.Instance().Right_Answer.Length - 1 > 0 && Module5_Manager.Instance().Right_Answer.Substring(Module5_Manager.Instance().Right_Answer.Length - 1) != " ") { Module5_Manager.Instance().Right_Answer += " "; }
            }
        }

        if (Module5_Manager.Instance().Right_Answer.EndsWith(" ")) { Module5_Manager.Instance().Right_Answer = Module5_Manager.Instance().Right_Answer.Remove(Module5_Manager.Instance().Right_Answer.Length - 1); }

        Text_Word.text = Module5_Manager.Instance().Right_Answer;

        // Text_Size is a percentage: 150 scales the capsule by 1.5.
        transform.localScale = transform.localScale * (My_Module.Text_Size / 100f);

        GDEStylesData Current_Style_Data = new GDEStylesData(My_Module.Ref_Style);
        Styles_Manager.Apply_Style(Text_Word, Current_Style_Data);

        // - Position
        Vector3 sceenLeft = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));
        // The world width spanned by the camera's bottom edge, used to set the text box's width.
        float screenWidth = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0)).x - sceenLeft.x;
        Text_Word.GetComponent<RectTransform>().sizeDelta = new Vector2(screenWidth, 1f);

        Vector3 worldPosition = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, 0));
        // Placed horizontally at x = 0, at twice the world y of the viewport's top-left corner,
        // and at z = 80.
        transform.position = new Vector3(0f, worldPosition.y * 2f, 80f);

        StartCoroutine(lecture());
    }

    private IEnumerator lecture()
    {
        // When voice is enabled, the first word is spoken at once and the second about one second
        // later, if there is a second word.
        if (My_Module.Background_Voice)
        {
            RT_Speaker_Script.Instance().Speak(Words[0], true);
        }

        yield return new WaitForSeconds(1f);

        if (My_Module.Background_Voice & Words.Count > 1)
        {
            RT_Speaker_Script.Instance().Speak(Words[1], true);
        }

    }

    public void Show_Word()
    {
        if (!Module5_Manager.Instance().GameOn) { return; }

        Text_Word.gameObject.SetActive(true);
    }

    public void Hide_Word()
    {
        if (!Module5_Manager.Instance().GameOn) { return; }

        Text_Word.gameObject.SetActive(false);
    }
}
