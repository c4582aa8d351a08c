// The host's part: builds each scene's objects in code, as the Unity scenes hold them. A script's
// public field is filled with the scene's object of the same name, made on first use; art and
// sounds are blank named placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds each scene's objects when SceneManager loads it. Register maps scene names to builders,
/// and each builder makes objects through O, which keeps one object per name in named for the scene
/// being built. Body, Trigger, At, Alias and Off build on O, adding character components, trigger
/// colliders, positions, extra names and hidden states. After a builder, Wire fills each still-null
/// public field of those objects' scripts with what Value makes for the field's name, creating
/// missing objects on the way.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Maps a name to the object O made for it or that Alias points it at; cleared before each
    /// build, so names resolve only within the scene being built, and Wire sees only that scene's
    /// objects.
    /// </summary>
    static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
    /// <summary>
    /// Placeholder assets by field name; not cleared between scene loads, so a field name gets the
    /// same asset object on every load.
    /// </summary>
    static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
    static readonly string[] batiments = { "Animalerie", "Chalet", "MaisonPrincipale", "Cafe", "Refuge", "Epicerie" };

    public static void Register()
    {
        Add("SceneAccueil", Accueil);
        Add("SceneIntroduction", Introduction);
        Add("ScenePrincipale", Principale);
        Add("minigameAffiche", Affiche);
        Add("minijeuPorter12Affiches", Porter12Affiches);
        Add("poursuite", Poursuite);
        Add("infiltration", Infiltration);
        Add("BrasDeFer", BrasDeFer);
    }

    /// <summary>
    /// SceneManager.Load runs this with the new scene set as the one being built; Wire comes after
    /// the builder so every named object and alias exists first.
    /// </summary>
    static void Add(string scene, Action build) => Engine.Scenes[scene] = () =>
    {
        named.Clear();
        build();
        Wire();
    };

    static void Accueil()
    {
        O("infosJoueur", typeof(infosJoueur));
        O("GestionnaireScene", typeof(gererScene), typeof(AudioSource));
        Off("erreurText");
    }

    static void Introduction()
    {
        Body("deplacement_perso_10", typeof(intro_dialogue));
        for (int i = 1; i <= 3; i++) Trigger("SceneIntro" + i);
        O("GestionnaireScene", typeof(gererScene), typeof(AudioSource));
        DialogueBox();
    }

    static void Principale()
    {
        // The player and the main camera start at the same x and y; the camera sits 10 back on z.
        var joueur = At(Body("Joueur", typeof(deplacement), typeof(SpriteRenderer)), -138.12f, -43.91f);
        Alias("cible", "Joueur");
        At(O("cameraPrincipale", typeof(Camera), typeof(cameraSuivi)), -138.12f, -43.91f, -10).tag = "MainCamera";
        var interieur = O("cameraInterieur", typeof(Camera), typeof(cameraInterieur)).transform;
        // Parented at local position (0, 0, -5), the indoor camera moves with the player and stays
        // 5 back on z.
        interieur.SetParent(joueur.transform);
        interieur.localPosition = new Vector3(0, 0, -5);
        O("cameraMap", typeof(Camera));
        DialogueBox();
        O("fermerQuete", typeof(fermetureQuete));
        Alias("quete", "conteneurQuete");
        foreach (var n in new[] { "Quête1", "Jorge", "Axel", "George", "Becky", "Gontran", "Karl", "Gwen", "Kim", "Inconnu", "EnnemiChateau1", "EnnemiChateau2" })
            Trigger(n, "personnageSecondaire");
        Alias("inconnu", "Inconnu");
        for (int i = 1; i <= 2; i++)
        {
            // Two objects both named Garde, kept under the keys garde1 and garde2: O would name
            // each after its key, so they are made here, and Off("garde1", "garde2") later hides
            // them by key.
            named["garde" + i] = new GameObject("Garde") { tag = "personnageSecondaire" };
            named["garde" + i].AddComponent<BoxCollider2D>().isTrigger = true;
        }
        // Quest starts 2 to 4 stay active, but their trigger collider is disabled.
        for (int i = 2; i <= 4; i++) Trigger("débutQuête" + i, "personnageSecondaire", false);
        Trigger("débutQuête6", on: false);
        Alias("debutQuete6", "débutQuête6");
        foreach (var b in batiments)
        {
            // Each building gets an outside trigger and a Sortie trigger, told apart by tag.
            Trigger(b, "groupeExterieurBatiments");
            Trigger("Sortie" + b, "groupeInterieurBatiments");
        }
        Trigger("cape");
        Off("Inconnu", "garde1", "garde2", "cape", "cameraInterieur", "cameraMap", "etoileMap", "fermerMapIcone", "barreVisuelle",
            "flecheQuete2", "flecheQuete3", "flecheQuete4", "flecheQuete5", "flecheQuete6");
    }

    static void Affiche()
    {
        At(O("cameraAffiche", typeof(Camera)), 0, 0, -10).tag = "MainCamera";
        O("canevas", typeof(afficheGame));
        O("dessin", typeof(dessinScript));
        O("pointBase", typeof(SpriteRenderer)).tag = "ClonePoint";
        foreach (var n in new[] { "roko", "InputField" }) O(n, typeof(erase), typeof(UIDragger), typeof(BoxCollider2D));
        Alias("afficheImage", "roko");
        Alias("afficheTexte", "InputField");
        O("boiteDialoge", typeof(Image), typeof(Animator));
        Off("pointBase", "roko", "InputField", "boutonFermer");
    }

    static void Porter12Affiches()
    {
        Body("JoueurAffiches", typeof(minijeuPlacerAffiche));
        At(O("cameraPrincipale", typeof(Camera)), 0, 0, -10).tag = "MainCamera";
        for (int i = 1; i <= 12; i++)
        {
            // Each of the spots Affiche1 to Affiche12 holds a hidden AffichePosee child and a
            // shown AfficheVide child.
            var spot = Trigger("Affiche" + i, "groupeAffiches").transform;
            var posee = new GameObject("AffichePosee" + i);
            posee.transform.SetParent(spot);
            posee.SetActive(false);
            new GameObject("AfficheVide" + i).transform.SetParent(spot);
        }
        Trigger("dialogueDepart");
        Trigger("minijeu2Termine");
        DialogueBox();
        Off("minijeu2Termine", "toucheE");
    }

    static void Poursuite()
    {
        var joueur = At(Body("JoueurPoursuite", typeof(deplacementMiniGame3), typeof(collisionScript)), 0, -2735);
        // touchePlancher sits one unit under the player and moves with it; the 1000 by 2 floor box
        // centred at (200, -2737) has its top edge at y -2736, where touchePlancher lies.
        At(O("touchePlancher"), 0, -2736).transform.SetParent(joueur.transform);
        var plancher = At(O("plancher", typeof(BoxCollider2D)), 200, -2737);
        plancher.layer = 8;
        plancher.GetComponent<BoxCollider2D>().size = new Vector2(1000, 2);
        var jeu = joueur.GetComponent<deplacementMiniGame3>();
        jeu.radius = 0.2f;
        jeu.saut = 400;
        // The mask 1 << 8 = 256 picks only layer 8, the floor's layer.
        jeu.plancherLayer = 1 << 8;
        At(O("ennemi", typeof(deplacementEnnemi3), typeof(Animator)), 10, -2735);
        Alias("cibleJoueur", "JoueurPoursuite");
        Alias("cible", "JoueurPoursuite");
        At(O("cameraPoursuite", typeof(Camera), typeof(cameraMiniGame3)), 6, -2733, -10).tag = "MainCamera";
        O("boutonRecommencer", typeof(Recommencer));
        O("canvasFin", typeof(TexteFin));
        Off("canvasFin", "sonVictoire");
    }

    static void Infiltration()
    {
        At(Body("ProtagCape", typeof(deplacementCape)), 10090, 0);
        Alias("dude", "ProtagCape");
        Alias("protag", "ProtagCape");
        Alias("cible", "ProtagCape");
        At(O("cameraMain", typeof(Camera), typeof(CameraSuiviMansion)), 10090, 0, -20).tag = "MainCamera";
        Alias("mainCamera", "cameraMain");
        for (int i = 1; i <= 2; i++)
        {
            var garde = At(Body("Ennemi" + i, typeof(ennemi)), 10100 + 10 * i, 60);
            // Guard i stands at x 10100 + 10i, y 60, so guard 1 is at 10110 and guard 2 at 10120;
            // its view trigger starts at the guard's position and then moves with it.
            At(Trigger("vueEnnemi" + i), 10100 + 10 * i, 60).transform.SetParent(garde.transform);
            // Set before Wire, which fills only null fields, so ennemiDude is the guard's own body
            // and detect is its view object, not objects named after the fields.
            garde.GetComponent<ennemi>().ennemiDude = garde.GetComponent<Rigidbody2D>();
            garde.GetComponent<ennemi>().detect = O("vueEnnemi" + i);
        }
        foreach (var n in new[] { "colliderPlante", "porte", "escalier", "escalier2e", "Roko" }) Trigger(n);
        for (int i = 1; i <= 4; i++) Trigger("mur" + i, "wall");
        DialogueBox();
        Off("boutonRecommencer", "sonDetecter", "barreVisuelle");
        for (int i = 1; i <= 8; i++) Off("detection" + i);
    }

    static void BrasDeFer()
    {
        O("brasDeFer", typeof(JouerBrasDeFer), typeof(Animator));
        Part<Image>("jauge").fillAmount = 0.5f;
        O("boiteDialoge", typeof(Image), typeof(Animator));
        Part<Text>("nomDialogue").text = "Roko";
        O("controleTouche", typeof(gererLesTouches));
        O("retourAccueil", typeof(RetourAccueil));
        Off("choixReponses", "toucheE", "toucheA", "toucheW", "touche1", "touche5", "controleTouche", "perdantImg", "gagnantImg",
            "sonDefaite", "sonGagner", "choixDefaite", "choixVictoire");
    }

    /// <summary>The dialogue box: DialogueTrigger on textesDialogues, DialogueManager on gestionDialogue.</summary>
    static void DialogueBox()
    {
        O("textesDialogues", typeof(DialogueTrigger));
        O("gestionDialogue", typeof(DialogueManager));
        O("option1", typeof(Text));
        O("option2", typeof(Text));
        // A field named animator gets boiteDialogue, and Value adds an Animator to it if it has
        // none.
        Alias("animator", "boiteDialogue");
        Off("conteneurOptions");
    }

    /// <summary>The scene's object of that name, made on first use, with these components.</summary>
    static GameObject O(string name, params Type[] components)
    {
        // A name gives one object per scene build; later calls only add the components it lacks,
        // never a second one of the same type.
        if (!named.TryGetValue(name, out var g)) named[name] = g = new GameObject(name);
        foreach (var t in components)
            if (g.GetComponent(t) == null) g.AddComponent(t);
        return g;
    }

    static T Part<T>(string name) where T : Component => (T)O(name, typeof(T)).GetComponent(typeof(T));

    /// <summary>A character: its scripts, an animator, a sound source and a body that others touch.</summary>
    static GameObject Body(string name, params Type[] scripts) =>
        O(name, scripts.Concat(new[] { typeof(Animator), typeof(AudioSource), typeof(Rigidbody2D), typeof(BoxCollider2D) }).ToArray());

    /// <summary>An object that others walk into: a trigger collider, on or off, and a tag.</summary>
    static GameObject Trigger(string name, string tag = "Untagged", bool on = true)
    {
        // The object stays active even when on is false; only its collider is disabled, and each
        // call overwrites the tag.
        var g = O(name, typeof(BoxCollider2D));
        g.tag = tag;
        var c = g.GetComponent<BoxCollider2D>();
        c.isTrigger = true;
        c.enabled = on;
        return g;
    }

    static GameObject At(GameObject g, float x, float y, float z = 0)
    {
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static void Alias(string field, string name) => named[field] = O(name);

    static void Off(params string[] names)
    {
        // Hidden objects' scripts get no Awake or Start until shown, because the engine's frame
        // skips scripts whose object is not active in the hierarchy; an unknown name makes an
        // empty hidden object.
        foreach (var n in names) O(n).SetActive(false);
    }

    /// <summary>Fills each script's empty public fields with the scene's objects of their names.</summary>
    static void Wire()
    {
        // The objects are copied first because Value adds to named, and objects it makes are not
        // wired themselves. Value-type fields are never null, and fields the builder set are kept;
        // a null GameObject field joueur, for example, gets the object named joueur, made empty if
        // the scene had none.
        foreach (var s in named.Values.ToList().SelectMany(g => g.GetComponents<MonoBehaviour>()))
            foreach (var f in s.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(s) == null) f.SetValue(s, Value(f.Name, f.FieldType));
    }

    static object Value(string name, Type type)
    {
        if (type == typeof(GameObject)) return O(name);
        if (typeof(Component).IsAssignableFrom(type)) return O(name, type).GetComponent(type);
        if (type == typeof(Dialogue)) return new Dialogue { names = new string[0], sentences = new string[0] };
        // Strings, arrays and other non-Unity types stay null. A Unity object type gets a cached
        // placeholder: a 32 by 32 texture, or else an instance made by the parameterless
        // constructor.
        if (!typeof(Object).IsAssignableFrom(type)) return null;
        if (!assets.TryGetValue(name, out var asset))
            assets[name] = asset = type == typeof(Texture2D) ? new Texture2D(32, 32) : (Object)Activator.CreateInstance(type);
        asset.name = name;
        return asset;
    }
}
