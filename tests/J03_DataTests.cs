using System.Linq;
using GameDataEditor;
using Xunit;

public class J03_DataTests
{
    [Fact]
    public void A_clone_is_a_new_item_and_reset_drops_it_or_restores_the_original()
    {
        Game.Fresh();
        var preset = new GDEModule_PresetsData("Default_Module1");
        var clone = preset.ShallowClone();
        Assert.NotEqual(preset.Key, clone.Key);
        Assert.Equal(preset.Module_List1, clone.Module_List1);
        Assert.Contains(GDEDataManager.GetAllItems<GDEModule_PresetsData>(), p => p.Key == clone.Key);

        clone.Max_Lifes = 3;
        preset.Max_Game_Duration = 5;
        Assert.Equal(0, new GDEModule_PresetsData("Default_Module1").Max_Lifes);
        Assert.Equal(3, new GDEModule_PresetsData(clone.Key).Max_Lifes);

        clone.ResetAll();
        preset.ResetAll();
        Assert.DoesNotContain(GDEDataManager.GetAllItems<GDEModule_PresetsData>(), p => p.Key == clone.Key);
        Assert.Equal(180f, new GDEModule_PresetsData("Default_Module1").Max_Game_Duration);
    }

    [Fact]
    public void A_list_change_is_kept_only_after_its_Set_call()
    {
        Game.Fresh();
        var profil = new GDEProfilsData("Empty_Profil");
        profil.smileys.Add("Smiley_999");
        Assert.DoesNotContain("Smiley_999", new GDEProfilsData("Empty_Profil").smileys);

        profil.Set_smileys();
        Assert.Contains("Smiley_999", new GDEProfilsData("Empty_Profil").smileys);
    }

    [Fact]
    public void A_saved_clone_is_read_back_after_init()
    {
        Game.Fresh();
        var clone = new GDEProfilsData("Empty_Profil").ShallowClone();
        clone.Active = true;
        clone.Name = "Lea";
        clone.vitesse_de_frappe[1] = 4f;
        clone.Set_vitesse_de_frappe();
        GDEDataManager.Save();

        GDEDataManager.Init("gde_data");
        var back = GDEDataManager.GetAllItems<GDEProfilsData>().Single(p => p.Active);
        Assert.Equal(clone.Key, back.Key);
        Assert.Equal("Lea", back.Name);
        Assert.Equal(4f, back.vitesse_de_frappe[1]);
        Assert.Equal(new GDEProfilsData("Empty_Profil").smileys, back.smileys);
    }
}
