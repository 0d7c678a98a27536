/*
 * When the object starts, sets the sprite of its Image from the active scene's name. It picks one
 * of fifteen assigned sprites, one for each scene named Module1 to Module15. Any other scene name
 * falls back to the Module1 sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GetLion : MonoBehaviour
{
    /// <summary>
    /// Each field is the sprite shown when the scene with the same number is active. A field left
    /// unassigned sets the Image to no sprite.
    /// </summary>
    public Sprite Module1_Lion;
    public Sprite Module2_Lion;
    public Sprite Module3_Lion;
    public Sprite Module4_Lion;
    public Sprite Module5_Lion;
    public Sprite Module6_Lion;
    public Sprite Module7_Lion;
    public Sprite Module8_Lion;
    public Sprite Module9_Lion;
    public Sprite Module10_Lion;
    public Sprite Module11_Lion;
    public Sprite Module12_Lion;
    public Sprite Module13_Lion;
    public Sprite Module14_Lion;
    public Sprite Module15_Lion;

    /// <summary>
    /// This runs once when the object starts, so the sprite is not updated if the active scene
    /// changes later.
    /// </summary>
    void Start()
    {
        // Matching is exact and case-sensitive, so a scene named module3, for example, takes the
        // default branch.
        switch (SceneManager.GetActiveScene().name)
        {
            case "Module1":
                GetComponent<Image>().sprite = Module1_Lion;
                break;
            case "Module2":
                GetComponent<Image>().sprite = Module2_Lion;
                break;
            case "Module3":
                GetComponent<Image>().sprite = Module3_Lion;
                break;
            case "Module4":
                GetComponent<Image>().sprite = Module4_Lion;
                break;
            case "Module5":
                GetComponent<Image>().sprite = Module5_Lion;
                break;
            case "Module6":
                GetComponent<Image>().sprite = Module6_Lion;
                break;
            case "Module7":
                GetComponent<Image>().sprite = Module7_Lion;
                break;
            case "Module8":
                GetComponent<Image>().sprite = Module8_Lion;
                break;
            case "Module9":
                GetComponent<Image>().sprite = Module9_Lion;
                break;
            case "Module10":
                GetComponent<Image>().sprite = Module10_Lion;
                break;
            case "Module11":
                GetComponent<Image>().sprite = Module11_Lion;
                break;
            case "Module12":
                GetComponent<Image>().sprite = Module12_Lion;
                break;
            case "Module13":
                GetComponent<Image>().sprite = Module13_Lion;
                break;
            case "Module14":
                GetComponent<Image>().sprite = Module14_Lion;
                break;
            case "Module15":
                GetComponent<Image>().sprite = Module15_Lion;
                break;
            default:
                // Fallback for any scene name outside the fifteen cases, using the first sprite.
                GetComponent<Image>().sprite = Module1_Lion;
                break;
        }
    }
}
