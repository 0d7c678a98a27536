/*
 * A moving target whose speeds, sizes and accepted clicks come from Module_List2 of a preset
 * record. Setup loads the record, picks a random speed and size, and computes the screen bounds
 * from that size. While Module6_Manager.GameOn is true, Update moves the object along its random
 * direction and bounces it off those bounds. A click of an accepted kind reports success with the
 * size to My_Manager and destroys the object; other clicks are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

using System;

public class Module6_Sprite_Capsule_Script : MonoBehaviour
{
    /// <summary>
    /// Stays null until Setup runs; all list-building methods read it.
    /// </summary>
    GameDataEditor.GDEModule_PresetsData My_Module;
    public List<string> Clicks = new List<string>();
    public List<string> Sizes = new List<string>();
    public string My_Size = "";

    public List<float> Speeds = new List<float>();
    public float speed = 5f;
    Vector3 direction = Vector3.right;

    public Module6_Manager My_Manager;

    public GameObject Success_Game_Feedback;
    public GameObject Failure_Game_Feedback;

    public GameObject small_Gameobject;
    public GameObject middle_Gameobject;
    public GameObject big_Gameobject;

    Vector3 screenBounds;
    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
    void Start()
    {
        // The direction is not normalised, so its length ranges from 0 to about 1.41 and scales
        // the actual speed. A pair near (0, 0) barely moves.
        float x = UnityEngine.Random.Range(-1f, 1f);
        float y = UnityEngine.Random.Range(-1f, 1f);
        direction = new Vector3(x, y, 0);
    }

    public void Setup(string Ref_Module6, string size)
    {
        My_Module = new GameDataEditor.GDEModule_PresetsData(Ref_Module6);
        SetupSpeeds();
        SetupSizes(size);
        SetupClicks();

        speed = SetSpeed();
        SetSize();
    }

    public void SetupSpeeds()
    {
        // Maps the speed names to multipliers: immobile 0, lente 0.5, normale 1, rapide 2. An
        // empty selection falls back to 0.5.
        Speeds.Clear();
        if (My_Module.Module_List2.Contains("vitesse_immobile"))
            Speeds.Add(0);

        if (My_Module.Module_List2.Contains("vitesse_lente"))
            Speeds.Add(0.5f);

        if (My_Module.Module_List2.Contains("vitesse_normale"))
            Speeds.Add(1);

        if (My_Module.Module_List2.Contains("vitesse_rapide"))
            Speeds.Add(2);

        if (Speeds.Count == 0)
            Speeds.Add(0.5f);
    }
    public float SetSpeed()
    {
        // The upper bound of Random.Range is exclusive for ints, so each entry is equally likely.
        // With lente and rapide the result is 0.5 or 2.
        int rand = UnityEngine.Random.Range(0, Speeds.Count);
        return Speeds[rand];
    }
    public void SetupSizes(string size)
    {
        // All three visuals are hidden here; SetSize then turns on the one that matches the chosen
        // size.
        small_Gameobject.SetActive(false);
        middle_Gameobject.SetActive(false);
        big_Gameobject.SetActive(false);

        // si le paramètre size n'est pas donné, c'est choisi aléatoirement parmis les taille du module
        if (size == "")
        {
            if (My_Module.Module_List2.Contains("taille_petite"))
                Sizes.Add("taille_petite");

            if (My_Module.Module_List2.Contains("taille_moyenne"))
                Sizes.Add("taille_moyenne");

            if (My_Module.Module_List2.Contains("taille_grande"))
                Sizes.Add("taille_grande");

            if (Sizes.Count == 0)
                Sizes.Add("taille_grande");
        }
        else
        {
            Sizes.Add(size);
        }


    }
    public void SetSize()
    {
        int rand = UnityEngine.Random.Range(0, Sizes.Count);
        My_Size = Sizes[rand];
        if (Sizes[rand] == "taille_petite")
            small_Gameobject.SetActive(true);
        else if (Sizes[rand] == "taille_moyenne")
            middle_Gameobject.SetActive(true);
        else if (Sizes[rand] == "taille_grande")
            big_Gameobject.SetActive(true);

        SetupBounds(Sizes[rand]);
    }
    public void SetupBounds(string taille)
    {
        // Taille du sprite dans les bords de la caméra
        float reduce = 0;
        // This is a margin in pixels: a bigger sprite gets a bigger margin, so it turns back
        // before its edge leaves the screen. An unknown size gets 0.
        if (taille == "taille_petite")
            reduce = 30;
        else if (taille == "taille_moyenne")
            reduce = 50;
        else if (taille == "taille_grande")
            reduce = 80;

        // Converts the top-right screen corner, moved inward by the margin, into world units.
        // Update uses the negated values for the left and bottom edges, so the bounds are
        // symmetric around world x 0, y 0.
        screenBounds = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width - reduce, Screen.height - reduce, Camera.main.transform.position.z));
    }
    public void SetupClicks()
    {
        if (My_Module.Module_List2.Contains("click_gauche"))
            Clicks.Add("click_gauche");
        if (My_Module.Module_List2.Contains("click_double"))
            Clicks.Add("click_double");
        if (My_Module.Module_List2.Contains("click_droit"))
            Clicks.Add("click_droit");

        // With no click kind in the preset, only a left click is accepted.
        if (Clicks.Count == 0)
            Clicks.Add("click_gauche");
    }

    // Update is called once per frame
    void Update()
    {
        // Movement is frozen while the manager reports no game in progress.
        if (!Module6_Manager.Instance().GameOn)
        {
            return;
        }

        transform.position += direction * speed * Time.deltaTime;
        // Only the direction component is reversed; the position is not clamped, so the next frame
        // carries the object back inside.
        if (transform.position.x > screenBounds.x || transform.position.x < -screenBounds.x)
        {
            direction.x = -direction.x;
        }
        if (transform.position.y > screenBounds.y || transform.position.y < -screenBounds.y)
        {
            direction.y = -direction.y;
        }
    }

    /// <summary>
    /// Each click handler accepts only its own kind from Clicks. On a match it reports one success
    /// with My_Size and destroys the object.
    /// </summary>
    public void Left_Click()
    {
        if (!Clicks.Contains("click_gauche"))
            return;

        My_Manager.Reussite(1, My_Size);
        Destroy(gameObject);
    }
    public void Right_Click()
    {
        if (!Clicks.Contains("click_droit"))
            return;
            
        My_Manager.Reussite(1, My_Size);
        Destroy(gameObject);
    }
    public void Double_Click()
    {
        if (!Clicks.Contains("click_double"))
            return;
            
        My_Manager.Reussite(1, My_Size);
        Destroy(gameObject);
    }
}
