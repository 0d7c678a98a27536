/*
 * Fills a summary panel for one module preset. Setup loads the preset by key and hides the time,
 * points and lives rows. It then shows each row only when the matching limit is positive, writing
 * the number followed by a localized unit word. The words come from Localisation.txt, so
 * Localisation.Setup must have run before Setup.
 */
using UnityEngine;
using TMPro;
using GameDataEditor;

public class Game_Description_Script : MonoBehaviour
{
    [Header("Description temps du jeu")]
    public GameObject Time_Object;
    public TextMeshProUGUI Time_Desc;
    [Header("Description nombre de points du jeu")]
    public GameObject Points_Object;
    public TextMeshProUGUI Points_Desc;
    [Header("Description nombre de vies du jeu")]
    public GameObject Lifes_Object;
    public TextMeshProUGUI Lifes_Desc;

    private static Game_Description_Script Game_Description_Window;

    public static Game_Description_Script Instance()
    {
        if (!Game_Description_Window)
        {
            Game_Description_Window = FindObjectOfType(typeof(Game_Description_Script)) as Game_Description_Script;
            if (!Game_Description_Window)
            {
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
            }
        }

        return Game_Description_Window;
    }


    public void Setup(string Ref_Module)
    {
        GDEModule_PresetsData My_Module = new GDEModule_PresetsData(Ref_Module);


        // All three rows are hidden first, so Setup can be called again for another preset without
        // rows left over from the previous one.
        Time_Object.SetActive(false);
        Points_Object.SetActive(false);
        Lifes_Object.SetActive(false);

        // A value of zero or less means no limit, so the row stays hidden. For example, 90 shows
        // 90, a space, and the localized seconds abbreviation.
        if (My_Module.Max_Game_Duration > 0) 
        {
            Time_Object.SetActive(true);
            Time_Desc.text = My_Module.Max_Game_Duration.ToString() + " " +Localisation.txt["Abrv_Secondes"];
        }
        if (My_Module.End_Points > 0)
        {
            Points_Object.SetActive(true);
            Points_Desc.text = My_Module.End_Points.ToString() + " " + Localisation.txt["Modules_BlocFinDePartie_points"];
        }
        if (My_Module.Max_Lifes > 0)
        {
            Lifes_Object.SetActive(true);
            Lifes_Desc.text = My_Module.Max_Lifes.ToString() + " " + Localisation.txt["Modules_BlocFinDePartie_vies"];
        }
    }
}
