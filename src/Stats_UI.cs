using System.Collections.Generic;
using UnityEngine;
using TMPro;
using GameDataEditor;
using AwesomeCharts;
using SFB;
using System.IO;
using System.Text;

/// <summary>
/// Classe d'affichage des Statistiques
/// </summary>
public class Stats_UI : MonoBehaviour {

    #region Variables
    // Panel des statistiques
    public GameObject Stats_Panel;

    // Chart utilisé pour l'affichage
    public LineChart chart;
    // Ensemble des dates ou il y a des statistiques
    public List<string> Global_Y_Dates = new List<string>();

    // Profil du joueur => Pour récupérer les données
    public GDEProfilsData My_Profil;

    // Données à afficher
    public List<float> Global_Stats_X = new List<float>();
    /// <summary>
    /// Parallel to Global_Stats_X: entry i of both lists is one point, so every step must add,
    /// remove or reorder them together.
    /// </summary>
    public List<float> Global_Stats_Y = new List<float>();

    // Différentes couleurs utilisées pour l'affichage
    public Color Global_Color = new Color(0f, 0f, 200f / 255, 1);
    /// <summary>
    /// Module4 reuses this colour and Module5 reuses Module2_Color, so changing one changes two
    /// charts.
    /// </summary>
    public Color Module1_Color = new Color(0, 200f / 255, 0, 1);
    public Color Module2_Color = new Color(200f / 255, 200f / 255, 0, 1);
    public Color Module3_Color = new Color(200f / 255, 0, 200f / 255, 1);

    // Texte d'information en haut à gauche
    public TextMeshProUGUI Global_Stats_Information_Text;
    // Texte d'information pour l'export 
    public TextMeshProUGUI No_Stats_Text;

    // Prefab de message d'alerte
    public GameObject Panel_Message_Prefab;

    // Lignes du fichier CSV exporté
    private List<string[]> rowData = new List<string[]>();

    #endregion
    #region Singleton
    /// <summary>
    /// Cached instance, filled lazily by Instance(); stays null if no active Stats_UI is in the
    /// scene.
    /// </summary>
    private static Stats_UI Stats_UI_Window;

    public static Stats_UI Instance()
    {
        if (!Stats_UI_Window)
        {
            // FindObjectOfType only sees active objects, so the first call must happen while the
            // component's GameObject is active.
            Stats_UI_Window = FindObjectOfType(typeof(Stats_UI)) as Stats_UI;
            if (!Stats_UI_Window)
            {
                Debug.LogError("There needs to be one active script on a GameObject in your scene.");
            }
        }

        return Stats_UI_Window;
    }

    // Use this for initialization
    void Start () {
        // The panel starts hidden; it is shown only by Setup_Content once the profile has records.
        Stats_Panel.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Récupère les stats du joueur pour initialiser l'affichage
    /// </summary>
    public void Setup_Content()
    {
        My_Profil = new GDEProfilsData(Initialization.Active_Profil);        
        // Non-short-circuit '&' evaluates every count; the panel opens only if any of the fifteen
        // record lists is non-empty, although only modules 1 to 5 are charted.
        if (My_Profil.Module1_Date_Records.Count == 0 & My_Profil.Module2_Date_Records.Count == 0 & My_Profil.Module3_Date_Records.Count == 0&
            My_Profil.Module4_Date_Records.Count == 0 & My_Profil.Module5_Date_Records.Count == 0 & My_Profil.Module6_Date_Records.Count == 0 &
            My_Profil.Module7_Date_Records.Count == 0 & My_Profil.Module8_Date_Records.Count == 0 & My_Profil.Module9_Date_Records.Count == 0 &
            My_Profil.Module10_Date_Records.Count == 0 & My_Profil.Module11_Date_Records.Count == 0 & My_Profil.Module12_Date_Records.Count == 0 &
            My_Profil.Module13_Date_Records.Count == 0 & My_Profil.Module14_Date_Records.Count == 0 & My_Profil.Module15_Date_Records.Count == 0)
        {
            //Pas de Datas à afficher
            Debug.Log("Pas de datas");
            Stats_Panel.SetActive(false);
            No_Stats_Datas();
        }
        else
        {
            Stats_Panel.SetActive(true);

            // The global view is the default when the panel opens; the per-module buttons rebuild
            // it through their own Setup methods.
            Setup_Global_Stats();
        }        
    }


    /// <summary>
    /// Fonction de setup pour les statistiques globales
    /// </summary>
    public void Setup_Global_Stats()
    {
        // Must run first: the Set_ methods append to the shared lists, so stale points from the
        // previous view would otherwise be merged in.
        Clean_Datas();
        Global_Stats_Information_Text.text = Localisation.txt["Statistiques_Global_DESC"];
        // Fills X, Y and Global_Y_Dates, which SetUp_X_Axis and SetNewChartLine then read.
        Set_Global_Stats();
        // Records only in modules that are not charted here (6 to 15) leave nothing to show.
        if (Global_Y_Dates.Count == 0)
        {
            No_Stats_Text.gameObject.SetActive(true);
            return;
        }
        
        // Configure le reste de la Chart
        SetUp_X_Axis();

        // Add new chart
        SetNewChartLine(Global_Color, new Color(Global_Color.r, Global_Color.g, Global_Color.b, 55f/255f));
    }

    /// <summary>
    /// Fonction de setup pour les statistiques du module1
    /// </summary>
    public void Setup_Module1_Stats()
    {
        Clean_Datas();
        Global_Stats_Information_Text.text = Localisation.txt["Statistiques_Lettres_Flash_DESC"];
        Set_Module1_Stats();
        // Set_Module1_Stats returns early on an empty module, leaving Global_Y_Dates empty; the
        // axis setup would index element 0 and fail, hence this check.
        if (Global_Y_Dates.Count == 0)
        {
            //Pas de stats pour ce module
            No_Stats_Text.gameObject.SetActive(true);
        }
        else
        {
            No_Stats_Text.gameObject.SetActive(false);
            // Configure le reste de la Chart
            SetUp_X_Axis();

            // Add new chart
            SetNewChartLine(Module1_Color, new Color(Module1_Color.r, Module1_Color.g, Module1_Color.b, 55f / 255f));
        }
        
    }

    /// <summary>
    /// Fonction de setup pour les statistiques du module4
    /// </summary>
    public void Setup_Module4_Stats()
    {
        Clean_Datas();
        Global_Stats_Information_Text.text = Localisation.txt["Statistiques_Pluie_de_Lettres_DESC"];
        Set_Module4_Stats();
        if (Global_Y_Dates.Count == 0)
        {
            //Pas de stats pour ce module
            No_Stats_Text.gameObject.SetActive(true);
        }
        else
        {
            No_Stats_Text.gameObject.SetActive(false);
            // Configure le reste de la Chart
            SetUp_X_Axis();

            // Add new chart
            SetNewChartLine(Module1_Color, new Color(Module1_Color.r, Module1_Color.g, Module1_Color.b, 55f / 255f));
        }

    }

    /// <summary>
    /// Fonction de setup pour les statistiques du module2
    /// </summary>
    public void Setup_Module2_Stats()
    {
        Clean_Datas();
        Global_Stats_Information_Text.text = Localisation.txt["Statistiques_Mots_Flash_DESC"];
        Set_Module2_Stats();
        if (Global_Y_Dates.Count == 0)
        {
            //Pas de stats pour ce module
            No_Stats_Text.gameObject.SetActive(true);
        }
        else
        {
            No_Stats_Text.gameObject.SetActive(false);
            // Configure le reste de la Chart
            SetUp_X_Axis();

            // Add new chart
            SetNewChartLine(Module2_Color, new Color(Module2_Color.r, Module2_Color.g, Module2_Color.b, 55f / 255f));
        }

    }

    /// <summary>
    /// Fonction de setup pour les statistiques du module5
    /// </summary>
    public void Setup_Module5_Stats()
    {
        Clean_Datas();
        Global_Stats_Information_Text.text = Localisation.txt["Statistiques_Repetition_DESC"];
        Set_Module5_Stats();
        if (Global_Y_Dates.Count == 0)
        {
            //Pas de stats pour ce module
            No_Stats_Text.gameObject.SetActive(true);
        }
        else
        {
            No_Stats_Text.gameObject.SetActive(false);
            // Configure le reste de la Chart
            SetUp_X_Axis();

            // Add new chart
            SetNewChartLine(Module2_Color, new Color(Module2_Color.r, Module2_Color.g, Module2_Color.b, 55f / 255f));
        }

    }

    /// <summary>
    /// Fonction de setup pour les statistiques du module3
    /// </summary>
    public void Setup_Module3_Stats()
    {
        Clean_Datas();
        Global_Stats_Information_Text.text = Localisation.txt["Statistiques_Evaluation_DESC"];
        Set_Module3_Stats();
        if (Global_Y_Dates.Count == 0)
        {
            //Pas de stats pour ce module
            No_Stats_Text.gameObject.SetActive(true);
        }
        else
        {
            No_Stats_Text.gameObject.SetActive(false);
            // Configure le reste de la Chart
            SetUp_X_Axis();

            // Add new chart
            SetNewChartLine(Module3_Color, new Color(Module3_Color.r, Module3_Color.g, Module3_Color.b, 55f / 255f));
        }

    }


    /// <summary>
    /// Fonction de récupération des statistiques globales pour les afficher
    /// </summary>
    private void Set_Global_Stats()
    {
        // Dates are kept separately only to build the month labels; the plotted points use
        // Global_Stats_X and Global_Stats_Y.
        List<string> Record_Dates = new List<string>();
        // Combiné les datas de tous les modules dans une seule liste
        if (My_Profil.Module1_Date_Records.Count > 0)
        {
            Record_Dates.AddRange(My_Profil.Module1_Date_Records);
            // Assumes each speed list is index-aligned with its date list and of equal length; a
            // shorter speed list would shift every later point.
            Global_Stats_Y.AddRange(My_Profil.Module1_Speed_Records);
            foreach (string date in My_Profil.Module1_Date_Records)
            {
                Global_Stats_X.Add(Date2Float(date));
            }
        }
        if (My_Profil.Module2_Date_Records.Count > 0)
        {
            Record_Dates.AddRange(My_Profil.Module2_Date_Records);
            Global_Stats_Y.AddRange(My_Profil.Module2_Speed_Records);
            foreach (string date in My_Profil.Module2_Date_Records)
            {
                Global_Stats_X.Add(Date2Float(date));
            }
        }
        if (My_Profil.Module3_Date_Records.Count > 0)
        {
            Record_Dates.AddRange(My_Profil.Module3_Date_Records);
            Global_Stats_Y.AddRange(My_Profil.Module3_Speed_Records);
            foreach (string date in My_Profil.Module3_Date_Records)
            {
                Global_Stats_X.Add(Date2Float(date));
            }
        }
        if (My_Profil.Module4_Date_Records.Count > 0)
        {
            Record_Dates.AddRange(My_Profil.Module4_Date_Records);
            Global_Stats_Y.AddRange(My_Profil.Module4_Speed_Records);
            foreach (string date in My_Profil.Module4_Date_Records)
            {
                Global_Stats_X.Add(Date2Float(date));
            }
        }
        if (My_Profil.Module5_Date_Records.Count > 0)
        {
            Record_Dates.AddRange(My_Profil.Module5_Date_Records);
            Global_Stats_Y.AddRange(My_Profil.Module5_Speed_Records);
            foreach (string date in My_Profil.Module5_Date_Records)
            {
                Global_Stats_X.Add(Date2Float(date));
            }
        }
        if (Record_Dates.Count == 0)
        {
            // Leaves every list empty so the caller can show No_Stats_Text instead of the chart.
            return;
        }

        // The default string sort orders "YYYY-MM-DD" strings chronologically, so the month
        // labels come out in order; Keep_Best_per_Day puts the points in date order.
        Record_Dates.Sort();

        // Compile par jour pour faire un seul affichage par jours
        Keep_Best_per_Day();

        
        { // Récupérer les dates ou il y a des records => Mettre à jour l'ensemble
            Global_Y_Dates.Clear();
            foreach (string date in Record_Dates)
            {
                if (!Global_Y_Dates.Contains(date.Substring(0,7)))
                    Global_Y_Dates.Add(date.Substring(0, 7));
            }
            // Adds one extra month after the last one so the axis ends past the final record; e.g.
            // months "2023-11","2023-12" gain "2024-01".
            Global_Y_Dates.Add(GetNextMonth(Global_Y_Dates[Global_Y_Dates.Count - 1]));
        }
    }

    /// <summary>
    /// Fonction de récupération des statistiques module 1 pour les afficher
    /// </summary>
    private void Set_Module1_Stats()
    {
        List<string> Record_Dates = new List<string>();
        // Récupère les datas du module
        if (My_Profil.Module1_Date_Records.Count > 0)
        {
            Record_Dates.AddRange(My_Profil.Module1_Date_Records);
            Global_Stats_Y.AddRange(My_Profil.Module1_Speed_Records);
            foreach (string date in My_Profil.Module1_Date_Records)
            {
                Global_Stats_X.Add(Date2Float(date));
            }
        }
        else
        {
            // Leaves every list empty so the caller can show No_Stats_Text instead of the chart.
            return;
        }

        // Compile par jour pour faire un seul affichage par jours
        Keep_Best_per_Day();

        { // Récupérer les dates ou il y a des records => Mettre à jour l'ensemble
            Global_Y_Dates.Clear();
            foreach (string date in Record_Dates)
            {
                if (!Global_Y_Dates.Contains(date.Substring(0, 7)))
                    Global_Y_Dates.Add(date.Substring(0, 7));
            }
            Global_Y_Dates.Add(GetNextMonth(Global_Y_Dates[Global_Y_Dates.Count - 1]));
        }
    }

    /// <summary>
    /// Fonction de récupération des statistiques module 4 pour les afficher
    /// </summary>
    private void Set_Module4_Stats()
    {
        List<string> Record_Dates = new List<string>();
        // Récupère les datas du module
        if (My_Profil.Module4_Date_Records.Count > 0)
        {
            Record_Dates.AddRange(My_Profil.Module4_Date_Records);
            Global_Stats_Y.AddRange(My_Profil.Module4_Speed_Records);
            foreach (string date in My_Profil.Module4_Date_Records)
            {
                Global_Stats_X.Add(Date2Float(date));
            }
        }
        else
        {
            return;
        }

        // Compile par jour pour faire un seul affichage par jours
        Keep_Best_per_Day();


        { // Récupérer les dates ou il y a des records => Mettre à jour l'ensemble
            Global_Y_Dates.Clear();
            foreach (string date in Record_Dates)
            {
                if (!Global_Y_Dates.Contains(date.Substring(0, 7)))
                    Global_Y_Dates.Add(date.Substring(0, 7));
            }
            Global_Y_Dates.Add(GetNextMonth(Global_Y_Dates[Global_Y_Dates.Count - 1]));
        }
    }

    /// <summary>
    /// Fonction de récupération des statistiques module 2 pour les afficher
    /// </summary>
    private void Set_Module2_Stats()
    {
        List<string> Record_Dates = new List<string>();
        // Récupère les datas du module
        if (My_Profil.Module2_Date_Records.Count > 0)
        {
            Record_Dates.AddRange(My_Profil.Module2_Date_Records);
            Global_Stats_Y.AddRange(My_Profil.Module2_Speed_Records);
            foreach (string date in My_Profil.Module2_Date_Records)
            {
                Global_Stats_X.Add(Date2Float(date));
            }
        }
        else
        {
            return;
        }

        // Compile par jour pour faire un seul affichage par jours
        Keep_Best_per_Day();


        { // Récupérer les dates ou il y a des records => Mettre à jour l'ensemble
            Global_Y_Dates.Clear();
            foreach (string date in Record_Dates)
            {
                if (!Global_Y_Dates.Contains(date.Substring(0, 7)))
                    Global_Y_Dates.Add(date.Substring(0, 7));
            }
            Global_Y_Dates.Add(GetNextMonth(Global_Y_Dates[Global_Y_Dates.Count - 1]));
        }
    }

    /// <summary>
    /// Fonction de récupération des statistiques module 5 pour les afficher
    /// </summary>
    private void Set_Module5_Stats()
    {
        List<string> Record_Dates = new List<string>();
        // Récupère les datas du module
        if (My_Profil.Module5_Date_Records.Count > 0)
        {
            Record_Dates.AddRange(My_Profil.Module5_Date_Records);
            Global_Stats_Y.AddRange(My_Profil.Module5_Speed_Records);
            foreach (string date in My_Profil.Module5_Date_Records)
            {
                Global_Stats_X.Add(Date2Float(date));
            }
        }
        else
        {
            return;
        }

        // Compile par jour pour faire un seul affichage par jours
        Keep_Best_per_Day();


        { // Récupérer les dates ou il y a des records => Mettre à jour l'ensemble
            Global_Y_Dates.Clear();
            foreach (string date in Record_Dates)
            {
                if (!Global_Y_Dates.Contains(date.Substring(0, 7)))
                    Global_Y_Dates.Add(date.Substring(0, 7));
            }
            Global_Y_Dates.Add(GetNextMonth(Global_Y_Dates[Global_Y_Dates.Count - 1]));
        }
    }

    /// <summary>
    /// Fonction de récupération des statistiques module 3 pour les afficher
    /// </summary>
    private void Set_Module3_Stats()
    {
        List<string> Record_Dates = new List<string>();
        // Récupère les datas du module
        if (My_Profil.Module3_Date_Records.Count > 0)
        {
            Record_Dates.AddRange(My_Profil.Module3_Date_Records);
            Global_Stats_Y.AddRange(My_Profil.Module3_Speed_Records);
            foreach (string date in My_Profil.Module3_Date_Records)
            {
                Global_Stats_X.Add(Date2Float(date));
            }
        }
        else
        {
            return;
        }

        // Compile par jour pour faire un seul affichage par jours
        Keep_Best_per_Day();

        { // Récupérer les dates ou il y a des records => Mettre à jour l'ensemble
            Global_Y_Dates.Clear();
            foreach (string date in Record_Dates)
            {
                if (!Global_Y_Dates.Contains(date.Substring(0, 7)))
                    Global_Y_Dates.Add(date.Substring(0, 7));
            }
            Global_Y_Dates.Add(GetNextMonth(Global_Y_Dates[Global_Y_Dates.Count - 1]));
        }
    }

    /// <summary>
    /// Fonction simplification des données : Ne conserver que le meilleur résultat par jour
    /// </summary>
    private void Keep_Best_per_Day()
    {
        // Dates and Speed are parallel: Speed[k] is the best speed seen on day Dates[k].
        List<float> Dates = new List<float>();
        List<float> Speed = new List<float>();

        // Compile par jour pour faire un seul affichage par jours
        for (int i = 0; i < Global_Stats_X.Count; i++)
        {
            // Linear search per point makes this quadratic in the number of records, which is fine
            // for small histories.
            if (Dates.Contains(Global_Stats_X[i]))
            { //Date déjà existante : comparé avec le meilleur résultat du jour
                int Index = Dates.IndexOf(Global_Stats_X[i]);
                // Keeps the maximum; with speeds 12 then 18 on the same day value, 18 remains.
                if (Speed[Index] < Global_Stats_Y[i])
                    Speed[Index] = Global_Stats_Y[i];                     // Nouveau record
            }
            else
            { // Nouvelle date : Ajouté aux records existants
                int Rang = Dates.FindLastIndex(Date => Date < Global_Stats_X[i]) + 1;
                Dates.Insert(Rang, Global_Stats_X[i]);
                Speed.Insert(Rang, Global_Stats_Y[i]);
            }
        }

        Global_Stats_X.Clear();
        Global_Stats_Y.Clear();
        Global_Stats_X.AddRange(Dates);
        Global_Stats_Y.AddRange(Speed);
    }

    /// <summary>
    /// Fonction, efface le contenu du graphe
    /// </summary>
    private void Clean_Datas()
    {
        // Removes previous data sets; without it each view would stack another line on the chart.
        chart.GetChartData().Clear();
        Global_Y_Dates.Clear();
        Global_Stats_X.Clear();
        Global_Stats_Y.Clear();
        chart.SetDirty();
        No_Stats_Text.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fonction de configuration des axes
    /// </summary>
    private void SetUp_X_Axis()
    {
        // Axe X
        chart.AxisConfig.VerticalAxisConfig.Bounds.Min = 0;
        // Mathf.Max on an empty array returns 0, but callers only reach this when there is data.
        float Max_Bound = Mathf.Max(Global_Stats_Y.ToArray());
        // Rounds to nearest ten then adds one; e.g. max 47 gives 5+1=6, so the axis tops at 60
        // with 5 grid lines and 7 labels. A max of 54 also gives 60, so the top of the axis is
        // always above the highest point.
        Max_Bound = Mathf.RoundToInt(Max_Bound / 10.0f) + 1;
        chart.AxisConfig.VerticalAxisConfig.Bounds.Max = 10 * Max_Bound;
        chart.GridConfig.HorizontalLinesCount = (int)Max_Bound-1;
        chart.AxisConfig.VerticalAxisConfig.LabelsCount = (int)Max_Bound+1;

        // Axe Y
        chart.GridConfig.VerticalLinesCount = (Global_Y_Dates.Count - 2) * 3 + 2;
        chart.AxisConfig.HorizontalAxisConfig.ValueFormatterConfig.CustomValues.Clear();
        chart.AxisConfig.HorizontalAxisConfig.ValueFormatterConfig.CustomValues.AddRange(Global_Y_Dates);
        chart.AxisConfig.HorizontalAxisConfig.LabelsCount = Global_Y_Dates.Count;
        // Bounds use the first day of the first month and of the padding month, in the same units
        // as Date2Float, so labels align with the points.
        chart.AxisConfig.HorizontalAxisConfig.Bounds.Min = Date2Float(Global_Y_Dates[0]+"-01");
        chart.AxisConfig.HorizontalAxisConfig.Bounds.Max = Date2Float(Global_Y_Dates[Global_Y_Dates.Count - 1] + "-01");
    }

    /// <summary>
    /// Fonction de configuration de la courbe à afficher
    /// </summary>
    /// <param name="LineColor">Couleur de la courbe</param>
    /// <param name="FillColor">Couleur de remplissage sous la courbe</param>
    private void SetNewChartLine(Color LineColor, Color FillColor)
    {
        var lineSet = new LineDataSet();
        
        for (int i = 0; i < Global_Stats_X.Count; i++)
        {
            lineSet.AddEntry(new LineEntry(Global_Stats_X[i], Global_Stats_Y[i]));
        }

        lineSet.LineColor = LineColor;
        lineSet.FillColor = FillColor;
        lineSet.LineThickness = 4;
        lineSet.UseBezier = false;

        chart.GetChartData().DataSets.Add(lineSet);
        chart.SetDirty();
    }


    /// <summary>
    /// Conversion d'une date au format string "YYYY-MM-DD" en float
    /// </summary>
    /// <param name="Date">Date à convertir</param>
    /// <returns>Date convertie</returns>
    private float Date2Float(string Date)
    {
        // Approximate day count using 30-day months and 360-day years. Only the last two year
        // digits are read and 2020 is taken from them, so every value is negative; e.g.
        // "2023-03-15" gives 15+90+360*(23-2020)=-718815. Dates from 2000 to 2099 keep their order.
        return float.Parse(Date.Substring(8,2))+30*float.Parse(Date.Substring(5,2))+360*(float.Parse(Date.Substring(2,2))-2020);
    }

    /// <summary>
    /// Récupèrer le mois suivant une date en string YYYY-MM => Utilisé pour les dates sur l'axe X des statistiques
    /// </summary>
    /// <param name="Date"></param>
    /// <returns></returns>
    private string GetNextMonth(string Date)
    {
        // Anything not shaped "YYYY-MM" is returned unchanged rather than parsed.
        if (Date.Length != 7)
        {
            return Date;
        }

        int Month = int.Parse(Date.Substring(5, 2));
        int Year = int.Parse(Date.Substring(0, 4));
        // December rolls over to January of the next year; e.g. "2023-12" becomes "2024-01".
        if (Month == 12)
        {
            Month = 1;
            Year++;
        }
        else
        {
            Month++;
        }
        // Pads to two digits so the result keeps the 7-character "YYYY-MM" form used by the labels
        // and the "-01" suffix.
        if (Month < 10)
            return Year.ToString() + "-0" + Month.ToString();
        else
            return Year.ToString() + "-" + Month.ToString();
    }

    /// <summary>
    /// Fonction d'affiche du message d'alerte aucune stats
    /// </summary>
    private void No_Stats_Datas()
    {
        //Init parameters
        Dialog_Box_Details Details = new Dialog_Box_Details
        {
            title = Localisation.txt["Dialog_Empty_Stats_Title"],
            question = Localisation.txt["Dialog_Empty_Stats_Desc"],
        };

        // Add details for buttons
        Details.button1Details = new EventButtonDetails
        {
            buttonTitle = Localisation.txt["Bouton_Ok"],
            action = () =>
            {
                // The OK button only closes the dialog; no other action is attached.
                print("CancelQuit");
            }
        };

        // Create the quit dialog box
        Dialog_Box_UI.Instance().NewChoice(Details);
    }

    /// <summary>
    /// Fonction d'export CSV : Récupère toutes les stats
    /// et les sauvegarde dans un fichier au choix de l'utilisateur
    /// </summary>
    public void SaveCSV()
    {
        // rowData is a field, so it is cleared here to stop rows from an earlier export being
        // repeated.
        rowData.Clear();

        string[] RowDataTemp = new string[4];
        // Header row; every data row below must keep the same four-column order.
        RowDataTemp[0] = "Profile";
        RowDataTemp[1] = "Module";
        RowDataTemp[2] = "Date";
        RowDataTemp[3] = "Speed";
        rowData.Add(RowDataTemp);

        for (int i = 0; i < My_Profil.Module1_Date_Records.Count; i++)
        {
            RowDataTemp = new string[4];
            RowDataTemp[0] = My_Profil.Name;
            RowDataTemp[1] = Localisation.txt["Module_LettresFlash_Titre_LABEL"];
            RowDataTemp[2] = My_Profil.Module1_Date_Records[i].ToString();
            // Speeds are rounded to whole numbers in the file, unlike the chart which plots raw
            // values.
            RowDataTemp[3] = Mathf.Round((My_Profil.Module1_Speed_Records[i])).ToString();

            rowData.Add(RowDataTemp);
        }

        for (int i = 0; i < My_Profil.Module2_Date_Records.Count; i++)
        {
            RowDataTemp = new string[4];
            RowDataTemp[0] = My_Profil.Name;
            RowDataTemp[1] = Localisation.txt["Module_MotsFlash_Titre_LABEL"];
            RowDataTemp[2] = My_Profil.Module2_Date_Records[i].ToString();
            RowDataTemp[3] = Mathf.Round((My_Profil.Module2_Speed_Records[i])).ToString();

            rowData.Add(RowDataTemp);
        }

        for (int i = 0; i < My_Profil.Module3_Date_Records.Count; i++)
        {
            RowDataTemp = new string[4];
            RowDataTemp[0] = My_Profil.Name;
            RowDataTemp[1] = Localisation.txt["Module_Evaluation_Titre_LABEL"];
            RowDataTemp[2] = My_Profil.Module3_Date_Records[i].ToString();
            RowDataTemp[3] = Mathf.Round((My_Profil.Module3_Speed_Records[i])).ToString();

            rowData.Add(RowDataTemp);
        }

        for (int i = 0; i < My_Profil.Module4_Date_Records.Count; i++)
        {
            RowDataTemp = new string[4];
            RowDataTemp[0] = My_Profil.Name;
            RowDataTemp[1] = Localisation.txt["Module_PluiedeLettres_Titre_LABEL"];
            RowDataTemp[2] = My_Profil.Module4_Date_Records[i].ToString();
            RowDataTemp[3] = Mathf.Round((My_Profil.Module4_Speed_Records[i])).ToString();

            rowData.Add(RowDataTemp);
        }

        for (int i = 0; i < My_Profil.Module5_Date_Records.Count; i++)
        {
            RowDataTemp = new string[4];
            RowDataTemp[0] = My_Profil.Name;
            RowDataTemp[1] = Localisation.txt["Module_RepetitiondeMots_Titre_LABEL"];
            RowDataTemp[2] = My_Profil.Module5_Date_Records[i].ToString();
            RowDataTemp[3] = Mathf.Round((My_Profil.Module5_Speed_Records[i])).ToString();

            rowData.Add(RowDataTemp);
        }


        // Joining with "," assumes no field contains a comma; a profile name or localised module
        // label with a comma would add columns.
        string[][] output = new string[rowData.Count][];
        for (int i = 0; i < output.Length; i++)
        {
            output[i] = rowData[i];
        }

        int length = output.GetLength(0);
        string delimiter = ",";

        StringBuilder sb = new StringBuilder();

        for (int index = 0; index < length; index++)
            sb.AppendLine(string.Join(delimiter, output[index]));

        // Default file name is the profile name; a cancelled dialog returns an empty path and
        // nothing is written.
        string path = StandaloneFileBrowser.SaveFilePanel(Localisation.txt["Statistiques_Save_File_Dialog_Title"], "", My_Profil.Name, "csv");
        if (string.IsNullOrEmpty(path))
            return;
        // File.CreateText overwrites an existing file at the chosen path.
        StreamWriter outStream = File.CreateText(path);
        // WriteLine adds one more newline after the last AppendLine, so the file ends with a blank
        // line.
        outStream.WriteLine(sb);
        outStream.Close();

        // The confirmation is shown only after the file has been written and closed.
        var TempPanel = Instantiate(Panel_Message_Prefab, transform.parent).GetComponent<Panel_Message_UI>();
        TempPanel.Message_Text.text = Localisation.txt["Statistiques_Save_File_Dialog_Message"];
    }
}
