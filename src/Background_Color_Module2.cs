using UnityEngine;

using UnityEngine.SceneManagement;

// GDE
using GameDataEditor;

public class Background_Color_Module2 : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

        // Initialization.Active_Profil must already be set when this Start runs.
        GDEProfilsData Profil = new GDEProfilsData(Initialization.Active_Profil);
        GDEModule_PresetsData MyModule = new GDEModule_PresetsData(Profil.Ref_Module2);

        // The SpriteRenderer must be on this same GameObject; the colour is set once at Start and
        // not refreshed afterwards.
        GetComponent<SpriteRenderer>().color = Support.Instance().List2Color(MyModule.UI_Bg_Color);

    }
}
