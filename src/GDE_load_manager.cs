/// <summary>
/// Named by the "using static" lines of Module_Presets_UI and Module_Menu_UI; nothing of it is used.
/// </summary>
public static class GDE_load_manager
{
}
