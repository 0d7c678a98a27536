/*
 * Checks the first-run pickers for school system and keyboard. With no stored choice both panels
 * open and PlayerPrefs get FR and AZERTY. Choosing BE and QWERTZ moves each selector onto the
 * chosen option and changes the level names School_Levels returns. After a new launch with saved
 * prefs both pickers stay closed and keep the choices.
 */
using UnityEngine;
using Xunit;

public class PickersTests
{
    [Fact]
    public void First_run_pickers_store_school_system_and_keyboard_and_name_the_level()
    {
        Game.Fresh();
        var ecole = Game.Build<School_System_UI>();
        var clavier = Game.Build<Keyboard_UI>();
        var niveaux = Game.Build<School_Levels>();
        // Both options are moved away from the origin so that the selector's move onto them can be
        // seen in the asserts.
        ecole.BE_Transform.position = new Vector3(2, 0, 0);
        clavier.QWERTZ_Transform.position = new Vector3(3, 0, 0);
        ecole.Panel.SetActive(false);
        clavier.Panel.SetActive(false);
        Game.Run(0.05f);

        Assert.True(ecole.Panel.activeSelf && clavier.Panel.activeSelf);
        Assert.Equal("FR", PlayerPrefs.GetString("School_System"));
        Assert.Equal("AZERTY", PlayerPrefs.GetString("KEYBOARD"));
        Assert.Equal("CM1", niveaux.Get_School_Level("School_Level_CM1"));

        ecole.Setup_School_System("BE");
        clavier.Setup_Keyboard("QWERTZ");
        Assert.Equal(ecole.BE_Transform.position, ecole.Selector_Transform.position);
        Assert.Equal(clavier.QWERTZ_Transform.position, clavier.Selector_Transform.position);
        Assert.Equal("4e primaire", niveaux.Get_School_Level("School_Level_CM1"));

        // Next launch: the choices are kept and the pickers stay closed.
        PlayerPrefs.Save();
        // Resets the host on the same data path, which acts as a new launch that keeps the saved
        // PlayerPrefs.
        Host.Reset(Application.persistentDataPath);
        ecole = Game.Build<School_System_UI>();
        clavier = Game.Build<Keyboard_UI>();
        ecole.Panel.SetActive(false);
        clavier.Panel.SetActive(false);
        Game.Run(0.05f);
        Assert.False(ecole.Panel.activeSelf || clavier.Panel.activeSelf);
        Assert.Equal("BE", PlayerPrefs.GetString("School_System"));
        Assert.Equal("QWERTZ", PlayerPrefs.GetString("KEYBOARD"));
    }
}
