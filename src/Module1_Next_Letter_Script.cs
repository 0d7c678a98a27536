/*
 * Shows the upcoming letter as a faded, styled text next to the current capsule, and destroys
 * itself once Module1_Manager reports a correct hit on the letter that was current when it was set
 * up.
 */
using UnityEngine;
using GameDataEditor;


public class Module1_Next_Letter_Script : MonoBehaviour
{
    private GDEModule_PresetsData My_Module;
    public Color AZERT = Color.green;
    public Color YGHV = Color.blue;
    public Color UIOP = Color.red;

    private string Next_Caractere;
    private string Current_Caractere;

    [Header("Text")]
    public TMPro.TextMeshPro Text_Letter;

    void OnEnable()
    {
        Module1_Manager.Caractere_Event += Hit;
    }

    void OnDisable()
    {
        // Unsubscribing keeps the static event from calling into a destroyed object.
        Module1_Manager.Caractere_Event -= Hit;
    }
    public void Setup(string Ref_Module1, string Current_Lettre, string Next_Lettre)
    {


        My_Module = new GDEModule_PresetsData(Ref_Module1);
        Next_Caractere = Next_Lettre;
        Current_Caractere = Current_Lettre;

        Text_Letter.text = Next_Lettre;

        // Text_Size is a percentage: 250 scales the object 2.5 times.
        transform.localScale *= My_Module.Text_Size / 100f;



        // color
        GDEStylesData Styles = new GDEStylesData(My_Module.Ref_Style);
        Styles_Manager.Apply_Style(Text_Letter, Styles);

        

        Color C = Text_Letter.color;
        C.a = 0.6f;
        Text_Letter.color = C;
    }

    public void Hit(string C)
    {
        if (Current_Caractere != C)
        {
            return;
        }

        Destroy(gameObject);
    }
}
