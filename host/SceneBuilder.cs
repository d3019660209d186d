// The scene that Unity would load: built in code here, as the host does Unity's part.
// Art is missing: every empty serialized field of the UI gets a blank object (see Fill).
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class SceneBuilder
{
    /// <summary>
    /// Builds the whole tree under an inactive root and activates it last, so, as in Unity, no
    /// Awake runs before a component's fields are set.
    /// </summary>
    public static GameObject Build()
    {
        GameObject root = new GameObject("Scene");
        root.SetActive(false);
        GameObject prefabs = Child(root, "Prefabs");
        // Prefabs stays inactive after the root is switched on, so the scene and GIF objects under
        // it are never active in the hierarchy.
        prefabs.SetActive(false);

        Child(root, "TechMgr").AddComponent<TechMgr>();
        GameMgr gameMgr = Child(root, "GameMgr").AddComponent<GameMgr>();
        // Fill returns its argument, so a component is built, filled and assigned in one line.
        gameMgr.Audios = Fill(Child(gameMgr.gameObject, "Audios").AddComponent<Audios>());
        gameMgr.Scenes = Child(gameMgr.gameObject, "Scenes").AddComponent<Scenes>();

        Settings settings = Child(gameMgr.gameObject, "Settings").AddComponent<Settings>();
        // The panels are set before Fill(settings), which therefore keeps them. The list group and
        // background that Fill creates are hidden afterwards: the menu's closed state.
        settings.HowToPlayPanel = Child(settings.gameObject, "HowToPlayPanel");
        Fill(settings.HowToPlayPanel.AddComponent<HowToPlayInstruction>());
        settings.HowToPlayPanel.SetActive(false);
        settings.CreditPanel = Child(settings.gameObject, "CreditPanel");
        settings.CreditPanel.AddComponent<ScrollRect>();
        settings.CreditPanel.SetActive(false);
        gameMgr.Settings = Fill(settings);
        settings.SettingListGroup.SetActive(false);
        settings.BgImage.gameObject.SetActive(false);

        gameMgr.BannerGroup = Child(gameMgr.gameObject, "BannerGroup");
        gameMgr.BannerController = Fill(Child(gameMgr.gameObject, "BannerController").AddComponent<BannerController>());
        gameMgr.Tuner = Fill(Child(gameMgr.gameObject, "TimingTuning").AddComponent<TimingTuning>());
        FontUtils fontUtils = Child(root, "FontUtils").AddComponent<FontUtils>();
        // FontTmp is not an engine component and FontUtils is never filled, so its font is set by
        // hand.
        fontUtils.FontTmp = new FontUtils.CacheFont { theFont = new Font { name = "Font" }, size = 40, style = FontStyle.Normal };

        HomeScene home = Child(prefabs, "HomeScene").AddComponent<HomeScene>();
        home.m_canvas = Child(home.gameObject, "Canvas");
        home.m_canvas.SetActive(false);
        // Fill gives every blank component a child of its own, so the image and its Rigidbody2D,
        // which must share one object, are made by hand first.
        home.Home_BallImage = Child(home.m_canvas, "Home_BallImage").AddComponent<Image>();
        home.Home_BallRig2d = home.Home_BallImage.gameObject.AddComponent<Rigidbody2D>();
        // The second argument puts the scene's blanks under its canvas instead of the scene
        // object.
        Fill(home, home.m_canvas);
        home.GameAlertGroup.SetActive(false);

        RivalModeScene rival = Child(prefabs, "RivalModeScene").AddComponent<RivalModeScene>();
        rival.m_canvas = Child(rival.gameObject, "Canvas");
        rival.m_canvas.SetActive(false);
        rival.Tutorial = Fill(Child(rival.gameObject, "RivalModeTutorial").AddComponent<RivalModeTutorial>());
        Fill(Child(rival.gameObject, "Core").AddComponent<Core>());
        Fill(Child(rival.gameObject, "Revive").AddComponent<Revive>()).ReviveGroup.SetActive(false);
        ShareGIF shareGIF = Child(rival.gameObject, "ShareGIF").AddComponent<ShareGIF>();
        // Set before Fill, so Fill keeps these GIF prefabs, which live under the inactive Prefabs
        // folder.
        shareGIF.GIFPrefab001_BoxStep = GIFPrefab(prefabs, "GIFPrefab001_BoxStep");
        shareGIF.GIFPrefab002_TwistingBum = GIFPrefab(prefabs, "GIFPrefab002_TwistingBum");
        shareGIF.GIFPrefab003_HandUpDown = GIFPrefab(prefabs, "GIFPrefab003_HandUpDown");
        shareGIF.GIFPrefab004_A3Cut = GIFPrefab(prefabs, "GIFPrefab004_A3Cut");
        rival.ShareGIF = Fill(shareGIF);
        shareGIF.transform.localPosition = new Vector3(2000f, 0f, 0f);
        shareGIF.ShareImage.gameObject.SetActive(false);
        Fill(Child(rival.gameObject, "TouchTableNotification").AddComponent<TouchTableNotification>()).Reset();
        Fill(Child(rival.gameObject, "BallTrail").AddComponent<BallTrail>());
        Fill(rival, rival.m_canvas);
        rival.RuleAlertGroup.SetActive(false);
        rival.RetryGroup.SetActive(false);

        // The order gives the indices: home is 0, rival is 1.
        gameMgr.Scenes.ScenePrefabs = new BaseScene[] { home, rival };
        root.SetActive(true);
        return root;
    }

    static GameObject GIFPrefab(GameObject parent, string name)
    {
        GameObject gif = Child(parent, name);
        Fill(gif.AddComponent<GIFComponent>());
        return gif;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // Passing false keeps the child's local position, rotation and scale at their defaults.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    // Gives every empty public field of an engine type a blank object, made under `parent` (else the component's own object).
    static T Fill<T>(T component, GameObject parent = null) where T : Component
    {
        parent = parent ?? component.gameObject;
        // Only null public instance fields are filled. A field already holding a value, even an
        // empty array, is kept, and fields of non-engine types stay null.
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.GetValue(component) != null)
                continue;
            // An array of a blankable type gets three blanks named after the field: a Sprite[]
            // field Icons gets Icons0, Icons1 and Icons2. A List has no element type and stays
            // null.
            Type element = field.FieldType.GetElementType();
            if (element != null && IsBlankable(element))
            {
                Array array = Array.CreateInstance(element, 3);
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(Blank(element, parent, field.Name + i), i);
                field.SetValue(component, array);
            }
            else if (IsBlankable(field.FieldType))
                field.SetValue(component, Blank(field.FieldType, parent, field.Name));
        }
        return component;
    }

    static bool IsBlankable(Type type)
    {
        // Engine components count here. The game's own components do not, because they have fields
        // of their own; those are built and filled one by one in Build.
        return type == typeof(GameObject) || type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Font)
            || (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(GameObject).Assembly);
    }

    static object Blank(Type type, GameObject parent, string name)
    {
        if (type == typeof(GameObject))
            return Child(parent, name);
        if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Font))
        {
            Object art = (Object)Activator.CreateInstance(type);
            art.name = name;
            return art;
        }
        // A GameObject already has a Transform and Unity allows no second one. A Transform field
        // therefore takes the transform of a new child, and that child carries an Image.
        if (typeof(Transform).IsAssignableFrom(type))
        {
            GameObject child = Child(parent, name);
            child.AddComponent<Image>();
            return child.transform;
        }
        // Any other engine component goes on a new child of its own, so no two blanks share an
        // object.
        return Child(parent, name).AddComponent(type);
    }
}
