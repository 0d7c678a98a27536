using UnityEngine;
using TMPro;
using GameDataEditor;


/// <summary>
/// One letter capsule: coloured and styled in Setup, then removed when a typed character matches
/// its own.
/// </summary>
public class Module1_Sprite_Capsule_Script : MonoBehaviour
{
    // Get the Object Module1_Module.

    private GDEModule_PresetsData My_Module;

    private string Caractere;
    private bool Lower_Case;
    public TextMeshPro Text_Letter;
    public GameObject Success_Game_Feedback; // a visual feedback used on sucess.
    public GameObject Failure_Game_Feedback; // a visual feedback used on failure.
    public SpriteRenderer Flocon;

    public Color Upper_Case_Color;
    public Color AZERT = Color.green; // this color is used for Module_bool3. A new approach based on a keyboard.
    public Color YGHV = Color.blue; // this color is used for Module_bool3. A new approach based on a keyboard.
    public Color UIOP = Color.red; // this color is used for Module_bool3. A new approach based on a keyboard.

    void OnEnable()
    {
        // Every live capsule subscribes, so each typed character reaches all of them and each one
        // filters for its own letter.
        Module1_Manager.Caractere_Event += Hit; //Subscribe to events
    }

    void OnDisable()
    {
        // Unsubscribing when disabled or destroyed keeps the static event from calling a dead
        // capsule.
        Module1_Manager.Caractere_Event -= Hit; //Unsubscribe to events
    }

    /// <summary>
    /// Must run once right after spawning, since the scale step multiplies the current scale and a
    /// second call would scale again.
    /// </summary>
    public void Setup(string Ref_Module1, string Lettre) // called by Module1_Manager
    {

        My_Module = new GDEModule_PresetsData(Ref_Module1);


        Caractere = Lettre;

        // Anything unchanged by ToUpper counts as upper case, so digits, space and newline get
        // Upper_Case_Color too.
        if (Caractere == Caractere.ToUpper()) //Got and  Upper Case.
        {
            Lower_Case = false;
        }
        else // Got a Lower Case caractere.
        {
            Lower_Case = true;
        }

        // Only the displayed text is swapped; Caractere keeps the raw value that Hit compares
        // against.
        Text_Letter.text = Special_Caractere(Caractere);


            // Change Color based on Upper or Lower Case.
        
            if (Lower_Case) // Change Color based on Upper or Lower Case.
            {
                Flocon.color = Color.white;
            }
            else
            {
                Flocon.color =  Upper_Case_Color;
            }

        // Adjust the Size of Capsules.

            transform.localScale = transform.localScale * (My_Module.Text_Size / 100f); // Adjust Scale

       
        
        // Add the selected UI_Style.

            GDEStylesData MyUI = new GDEStylesData(My_Module.Ref_Style);
            // The style runs before the keyboard colouring, so a region colour below overrides any
            // text colour the style set.
            Styles_Manager.Apply_Style(Text_Letter, MyUI);

        // Add an approach based on a keyboard.
            
            if (My_Module.Module_bool3) // Add an approach based on a keyboard.
            {
                // Letters outside the three groups keep the style colour; a missing or unknown
                // KEYBOARD only logs an error and leaves the capsule playable.
                switch (PlayerPrefs.GetString("KEYBOARD"))
                {
                    case "":
                        Debug.LogError("It seems that KEYBOARD is missing or it is empty.");
                        break;
                    case "AZERTY":

                        if ("azertqsdfwxc".Contains(Caractere) || "AZERTQSDFWXC".Contains(Caractere))
                        {
                            Text_Letter.color = AZERT;
                        }
                        else if ("yghv".Contains(Caractere) || "YGHV".Contains(Caractere))
                        {
                            Text_Letter.color = YGHV;
                        }
                        else if ("uiopjklmbn".Contains(Caractere) || "UIOPJKLMBN".Contains(Caractere))
                        {
                            Text_Letter.color = UIOP;
                        }

                        break;

                    case "QWERTY":

                        if ("azertqsdfwxc".Contains(Caractere) || "AZERTQSDFWXC".Contains(Caractere))
                        {
                            Text_Letter.color = AZERT;
                        }
                        else if ("yghv".Contains(Caractere) || "YGHV".Contains(Caractere))
                        {
                            Text_Letter.color = YGHV;
                        }
                        else if ("uiopjklmbn".Contains(Caractere) || "UIOPJKLMBN".Contains(Caractere))
                        {
                            Text_Letter.color = UIOP;
                        }

                        break;

                    case "QWERTZ":

                        // On QWERTZ the y and z keys trade places, so y joins the left group and z
                        // the middle group.
                        if ("ayertqsdfwxc".Contains(Caractere) || "AYERTQSDFWXC".Contains(Caractere)) // a,y,e,r,t,q,s,d,f,w,x,c
                        {
                            Text_Letter.color = AZERT;
                        }
                        else if ("zghv".Contains(Caractere) || "ZGHV".Contains(Caractere)) // z,g,h,v
                        {
                            Text_Letter.color = YGHV;
                        }
                        else if ("uiopjklmbn".Contains(Caractere) || "UIOPJKLMBN".Contains(Caractere)) // u,i,o,p,j,k,l,m,b,n
                        {
                            Text_Letter.color = UIOP;
                        }

                        break;

                    default:
                            Debug.LogError("Error Config Module1_Presets. Ref_Confinguration Value. Be sure to select AZERTY, QWERTY or QWERTZ");
                        break;
            }
            

            }


            // Z of 80 places the capsule at a fixed depth; any spawn position given before Setup
            // is replaced here.
            transform.position = new Vector3(0f, 0f, 80f); // Puts the item in the middle of the screen
        

        // Is Auto_Reading ON?
        
        if (My_Module.Background_Voice)
        {
            RT_Speaker_Script.Instance().Speak(Caractere, true);
        }
    }

    /// <summary>
    /// Gets every character sent by Module1_Manager; every live capsule holding the same letter
    /// matches and is removed together.
    /// </summary>
    public void Hit(string C)
    {
        if (Caractere != C) //This guy doesn't care.
        {
            return; //We're out.
        }

        Module1_Manager.Instance().Points++; // Add a point to the Score!

        //Success feedbacks

            GameObject SGF = Instantiate(Success_Game_Feedback, transform.position, Quaternion.identity);
            // Parenting to the capsule's parent keeps the feedback alive after this capsule is
            // destroyed below.
            SGF.transform.parent = transform.parent; // Because Success_Game_Feedback is a Prefab. We need to keep it inside the scene.


        if (My_Module.Module_bool2)
        {
            // Runs before Destroy so the replacement capsule is spawned while this one still
            // exists.
            Module1_Manager.Instance().Pop_Capsule(); // Special fonction : Add another item once an item is matched.
        }

        
        Destroy(gameObject);
    }

    /// <summary>
    /// Turns invisible characters into readable words for display; every other string comes back
    /// unchanged.
    /// </summary>
    private string Special_Caractere(string Caractere)
    {

            switch (Caractere)
            {

                case "\n": // Only when written from an editor of a saved file (PlayerPrefs)
                    return "Retour";

                case "\r":
                    return "Retour";

                case " ":
                    return "Espace";

                default:
                    return Caractere;
            }

    }


}
