/*
 * Keeps the portrait built by the Profil_List_Item_UI on the same GameObject in step with the
 * active profile. While enabled it listens to seven static selection events from the image, pet,
 * frame and smiley pickers, including their no_ variants, and rebuilds the whole portrait on each
 * one. It also draws once on enable.
 */
using UnityEngine;

public class Refresh_Portrait : MonoBehaviour
{
    void OnEnable () {
        Profil_Image_List_Item_UI.Profil_Image_Selection_Event += new Profil_Image_List_Item_UI.Profil_Image_Selection_Handler (Refresh);
        Pet_Image_List_Item_UI.Pet_Image_Selection_Event += new Pet_Image_List_Item_UI.Pet_Image_Selection_Handler (Refresh);
        Frame_Image_List_Item_UI.Frame_Image_Selection_Event += new Frame_Image_List_Item_UI.Frame_Image_Selection_Handler (Refresh);
        no_Pet_Image_List_Item.Pet_Image_Selection_Event += new no_Pet_Image_List_Item.Pet_Image_Selection_Handler (Refresh);
        no_Frame_Image_List_Item.Frame_Image_Selection_Event += new no_Frame_Image_List_Item.Frame_Image_Selection_Handler (Refresh);
        no_Smiley_Image_List_Item.Smiley_Image_Selection_Event += new no_Smiley_Image_List_Item.Smiley_Image_Selection_Handler (Refresh);
        Smiley_Image_List_Item_UI.Smiley_Image_Selection_Event += new Smiley_Image_List_Item_UI.Smiley_Image_Selection_Handler (Refresh);

        Refresh("");
    }

    /// <summary>
    /// Removal with a new delegate works because C# delegates are equal when they wrap the same
    /// method on the same target, and unsubscribing stops a disabled portrait from being refreshed.
    /// </summary>
    void OnDisable () {
        Profil_Image_List_Item_UI.Profil_Image_Selection_Event -= new Profil_Image_List_Item_UI.Profil_Image_Selection_Handler (Refresh);
        Pet_Image_List_Item_UI.Pet_Image_Selection_Event -= new Pet_Image_List_Item_UI.Pet_Image_Selection_Handler (Refresh);
        Frame_Image_List_Item_UI.Frame_Image_Selection_Event -= new Frame_Image_List_Item_UI.Frame_Image_Selection_Handler (Refresh);
        no_Pet_Image_List_Item.Pet_Image_Selection_Event -= new no_Pet_Image_List_Item.Pet_Image_Selection_Handler (Refresh);
        no_Frame_Image_List_Item.Frame_Image_Selection_Event -= new no_Frame_Image_List_Item.Frame_Image_Selection_Handler (Refresh);
        no_Smiley_Image_List_Item.Smiley_Image_Selection_Event -= new no_Smiley_Image_List_Item.Smiley_Image_Selection_Handler (Refresh);
        Smiley_Image_List_Item_UI.Smiley_Image_Selection_Event -= new Smiley_Image_List_Item_UI.Smiley_Image_Selection_Handler (Refresh);
    }

    /// <summary>
    /// The image name argument is ignored and the portrait is rebuilt from the stored profile, so
    /// it shows what the profile holds when the event fires; Smiley_Image_List_Item_UI.Select
    /// writes the new smiley before raising its event.
    /// </summary>
    public void Refresh(string Image) {
        if (Initialization.Active_Profil == "") {
            Debug.Log ("Refresh_Portrait.Refresh --> Pas de profil actif");
            return;
        } else {
            GameDataEditor.GDEProfilsData My_Profil = new GameDataEditor.GDEProfilsData(Initialization.Active_Profil);
            GetComponent<Profil_List_Item_UI>().Setup_Content(My_Profil.Key);
        }
    }
}
