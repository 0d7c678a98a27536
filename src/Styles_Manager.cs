/*
 * Finds style records by display name and renders a style onto TextMesh Pro text, with one version
 * for UI text and one for world-space text. Apply_Style sets the font, color and outline width
 * directly on the component. It also wraps the text already present in rich-text tags, so each
 * call changes the text itself and should start from unstyled text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Ookii.Dialogs;
using TMPro;
using GameDataEditor;

public class Styles_Manager : MonoBehaviour
{
    /// <summary>
    /// Searches linearly by Name, not by Key, and the first match wins. Because every duplicated
    /// style starts out named "New Style", repeated names resolve to whichever record comes first.
    /// The result is null when nothing matches.
    /// </summary>
    public static GDEStylesData Get_Style(string Style_Name)
    {
        List<GDEStylesData> My_Styles_List;
        My_Styles_List = GDEDataManager.GetAllItems<GDEStylesData>();
        GDEStylesData Style = null;
        foreach (GDEStylesData Iterate_Style in My_Styles_List)
        {
            if (Iterate_Style.Name == Style_Name)
            {
                Style = Iterate_Style;
                return Style;
            }
        }
        return Style;
    }

    public static void Apply_Style(TextMeshProUGUI Text_Object, GDEStylesData Style)
    {
        // Font
        if (Style.Font != "")
        {
            // Font holds an asset name under a Resources "Fonts" folder; Resources.Load returns
            // null when no asset of that name exists. An empty Font keeps the component's current
            // font.
            Text_Object.font = Resources.Load<TMP_FontAsset>("Fonts/" + Style.Font);
        }

        // Size
        if (Style.Size != 100)
        {
            // Size is a percentage, so 100 adds no tag. With 150, "Hello" becomes
            // "<size=150%>Hello</size>".
            Text_Object.text = "<size=" + Style.Size.ToString() + "%>" + Text_Object.text + "</size>";
        }

        // Color
        Text_Object.color = Support.Instance().List2Color(Style.Color);
        
        // Outline
        if (Style.Outline)
        {
            // This writes to the text's own copy of its font material, so other texts that use the
            // same font keep their outline.
            Text_Object.fontMaterial.SetFloat("_OutlineWidth", 0.3f);
        }
        else
        {
            Text_Object.fontMaterial.SetFloat("_OutlineWidth", 0f);
        }

        // Uppercase
        if (Style.Uppercase)
        {
            Text_Object.text = "<uppercase>" + Text_Object.text + "</uppercase>";
        }

        // Lowercase
        if (Style.Lowercase)
        {
            Text_Object.text = "<lowercase>" + Text_Object.text + "</lowercase>";
        }

        // Italic
        if (Style.Italic)
        {
            Text_Object.text = "<i>" + Text_Object.text + "</i>";
        }

        // Bold
        if (Style.Bold)
        {
            // Each flag wraps the result of the previous step, so size ends up innermost and bold
            // outermost. With every option set, "Hello" becomes
            // "<b><i><lowercase><uppercase><size=150%>Hello</size></uppercase></lowercase></i></b>".
            Text_Object.text = "<b>" + Text_Object.text + "</b>";
        }
    }

    /// <summary>
    /// Performs the same steps in the same order as the TextMeshProUGUI overload above, so a change
    /// to one should be mirrored in the other.
    /// </summary>
    public static void Apply_Style(TextMeshPro Text_Object, GDEStylesData Style)
    {
        // Font
        if (Style.Font != "")
        {
            Text_Object.font = Resources.Load<TMP_FontAsset>("Fonts/" + Style.Font);
        }

        // Size
        if (Style.Size != 100)
        {
            Text_Object.text = "<size=" + Style.Size.ToString() + "%>" + Text_Object.text + "</size>";
        }

        // Color
        Text_Object.color = Support.Instance().List2Color(Style.Color);

        // Outline
        if (Style.Outline)
        {
            Text_Object.fontMaterial.SetFloat("_OutlineWidth", 0.3f);
        }
        else
        {
            Text_Object.fontMaterial.SetFloat("_OutlineWidth", 0f);
        }

        // Uppercase
        if (Style.Uppercase)
        {
            Text_Object.text = "<uppercase>" + Text_Object.text + "</uppercase>";
        }

        // Lowercase
        if (Style.Lowercase)
        {
            Text_Object.text = "<lowercase>" + Text_Object.text + "</lowercase>";
        }

        // Italic
        if (Style.Italic)
        {
            Text_Object.text = "<i>" + Text_Object.text + "</i>";
        }

        // Bold
        if (Style.Bold)
        {
            Text_Object.text = "<b>" + Text_Object.text + "</b>";
        }
    }
}
