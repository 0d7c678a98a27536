using UnityEngine;
using GameDataEditor;

public class Mode_auto_Only : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
		GDEProfilsData Profil = new GDEProfilsData(Initialization.Active_Profil);
		// Visible only for profiles not in automatic mode, and hidden from the first frame
		// otherwise.
		this.gameObject.SetActive(!Profil.mode_automatique);
    }
}
