// The first scene as the engine would load it, and the screen prefabs it gives UIManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class GameScene
{
    /// <summary>
    /// Screen prefabs keyed by script type name (such as "LevelShop"). Screen fills this table and
    /// Open looks names up in it.
    /// </summary>
    static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    // How many widgets the screens index in each array or list (others: arrays 6, lists 5).
    static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
    {
        { "tweenTrans", 1 }, { "showInfo", 2 }, { "numLabel", 3 }, { "showTank", 3 }, { "showTankPrefab", 3 },
        { "selectTankList", 3 }, { "lockTankList", 3 }, { "unlockTankPayList", 3 }, { "tankNameList", 3 },
        { "renderTextureList", 3 }, { "levelStarBackGroundList", 3 }, { "levelStarForGroundList", 3 },
        { "cardRootList", 6 }, { "cardGoldLabelList", 6 }, { "cardBackList", 6 }, { "cardFrondList", 6 },
    };

    /// <summary>
    /// Builds every object inactive, wires its fields and the menuPrefab table, and only then
    /// activates the objects, so each Awake finds its references already set.
    /// </summary>
    public static UIManager Build()
    {
        // Emptied first, so after a second Build, Open finds only the screens that this Build
        // made.
        prefabs.Clear();
        Camera main = Make("Main Camera").AddComponent<Camera>();
        // The tag lets Camera.main find this camera.
        main.tag = "MainCamera";
        Camera ui = Make("UICamera").AddComponent<Camera>();
        ui.orthographic = true;
        GameObject uiRoot = Make("UI Root"), effects = Make("SpecialEffect");

        GameObject manager = Make("UIManager");
        UIManager m = manager.AddComponent<UIManager>();
        foreach (Type t in new[] { typeof(Global), typeof(DataManager), typeof(NPCAttribute), typeof(MMSDK), typeof(GameIAP) })
        {
            manager.AddComponent(t);
        }
        // These are set while the manager is still inactive. UIManager.Awake copies effectRoot
        // into SpecialEffect and takes gameCamera as mainCamera, so they must be in place before
        // the object wakes.
        m.uiRoot = uiRoot;
        m.effectRoot = effects;
        m.gameCamera = main;
        m.uiCamera = ui;
        // Index 0 is the Chinese font and index 1 the font for other languages, as UIManager reads
        // uiFont.
        m.uiFont = new[] { Asset(new GameObject("Font_Chinese")).AddComponent<UIFont>(), Asset(new GameObject("Font_Other")).AddComponent<UIFont>() };

        GameObject tank = Make("PlayerTank");
        tank.tag = "PC";
        PlayerManager player = tank.AddComponent<PlayerManager>();
        tank.AddComponent<Weapons>();
        // The shake moves the main camera, and the PlayerManager that holds it sits on the same
        // tank object.
        player.shake = tank.AddComponent<CameraShake>();
        player.shake.thisCamera = main;
        player.shake.enabled = false;   // shakes only when a hit turns it on

        // One slot per UIState name (13 of them). (int)state indexes the table directly because
        // the enum's members run from 0 without gaps.
        m.menuPrefab = new GameObject[Enum.GetNames(typeof(UIManager.UIState)).Length];
        m.menuPrefab[(int)UIManager.UIState.Shop02] = Screen(typeof(GameShop));
        foreach (Type t in new[] { typeof(KeyUpgrade), typeof(Pay), typeof(GoldPush), typeof(Resurrection), typeof(GamePointBuy), typeof(GiftBoxPush) })
        {
            // Each type's name must also be a UIState member name; for example "GoldPush" gives
            // index 6. A name that matches no member makes Enum.Parse throw.
            m.menuPrefab[(int)Enum.Parse(typeof(UIManager.UIState), t.Name)] = Screen(t);
        }
        m.menuPrefab[(int)UIManager.UIState.SelectLevel] = Screen(typeof(Levels));
        foreach (Type t in new[] { typeof(LevelShop), typeof(UpgradeTank), typeof(GiftBox), typeof(GiftBag), typeof(GamePoint), typeof(GamePointPush), typeof(FlopCard), typeof(Reward), typeof(Information) })
        {
            // These screens have no UIState slot. They are built only into prefabs, for Open to
            // place by name.
            Screen(t);
        }
        foreach (UIManager.UIState s in Enum.GetValues(typeof(UIManager.UIState)))
        {
            // Here MainMenu, SelectTank, BG01, run and GameFail are left over. Each gets an empty
            // object named after the state, so UpdateMenu always has a prefab to copy.
            if (m.menuPrefab[(int)s] == null) m.menuPrefab[(int)s] = Asset(new GameObject(s.ToString()));   // screen not in src/
        }

        foreach (GameObject go in new[] { main.gameObject, ui.gameObject, uiRoot, effects, manager, tank })
        {
            go.SetActive(true);   // wired first, then woken, as a scene loads
        }
        return m;
    }

    // A screen no UIState names, placed under the UI root as a scene holds it.
    public static GameObject Open(string screen)
    {
        GameObject prefab;
        // An unknown name gives null, which Program reports as "no screen".
        if (!prefabs.TryGetValue(screen, out prefab)) return null;
        // Each call places a new copy, even when the same screen is already open.
        GameObject placed = NGUITools.AddChild(UIManager.UIManagerScript.uiRoot, prefab);
        UIManager.MenuItem[] menus = UIManager.UIManagerScript.currentMenu;
        // Only the first of these three screens placed while no Shop02 screen is held fills that
        // slot. UpdateMenu(Shop02) then finds the slot set and places no second shop.
        if ((screen == "LevelShop" || screen == "UpgradeTank" || screen == "GiftBox") && menus[(int)UIManager.UIState.Shop02].menu == null)
        {
            menus[(int)UIManager.UIState.Shop02].menu = placed.transform;   // held as the game holds its shop screen
        }
        return placed;
    }

    /// <summary>
    /// Created inactive, so components added to it do not wake until Build or Screen activates it.
    /// </summary>
    static GameObject Make(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Hands the object to Engine.Prefab and returns the same object, so calls can be chained.
    /// </summary>
    static GameObject Asset(GameObject go)
    {
        Engine.Prefab(go);
        return go;
    }

    /// <summary>
    /// Builds one screen: an inactive root with the script and its widget fields wired, plus the
    /// FlopCard and Levels extras. The root is then registered, activated and stored under the type
    /// name.
    /// </summary>
    static GameObject Screen(Type type)
    {
        GameObject root = Make(type.Name);
        Wire(root.AddComponent(type), root);
        if (type == typeof(FlopCard))
        {
            // Wire has already filled cardRootList with six children, as lengths sets.
            foreach (GameObject card in ((FlopCard)root.GetComponent(type)).cardRootList)
            {
                TweenPosition move = card.AddComponent<TweenPosition>();
                move.enabled = false;   // the shuffle and the deal start it
                // Both handlers go on every card's tween, and both are sent to the FlopCard root.
                move.AddOnFinished(root, "ShuffleCardOver");
                move.AddOnFinished(root, "DealCardOver");
            }
            // Wire has given each of these GameObject fields a child, and the children start
            // hidden.
            foreach (string hidden in new[] { "rewardCardRoot", "showPushBuyRoot", "buyAllTipsRoot", "totalRewardInfo", "selectCardFlash" })
            {
                ((GameObject)type.GetField(hidden).GetValue(root.GetComponent(type))).SetActive(false);   // shown as the game goes on
            }
        }
        // The loop runs only for Levels and makes three children, LevelUnit1 to LevelUnit3.
        // Levels.Start later finds them and numbers their levels from 100001, or from 110001 in
        // hard mode.
        for (int i = 1; type == typeof(Levels) && i <= 3; i++)
        {
            GameObject tile = Child("LevelUnit" + i, root);
            Wire(tile.AddComponent<LevelUnit>(), tile);
        }
        Asset(root).SetActive(true);
        // The assignment's value is root, so the stored prefab is also the one returned.
        return prefabs[type.Name] = root;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        // The child is active itself but stays inactive in the hierarchy while its parent is
        // inactive.
        go.transform.parent = parent.transform;
        return go;
    }

    // Blank widgets for every public field the scene would have filled, named after the field.
    static void Wire(Component screen, GameObject root)
    {
        // Only public instance fields are seen; private and static fields stay as they are.
        foreach (FieldInfo f in screen.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // e is the element type: an array's element, a generic type's first argument
            // (List<UILabel> gives UILabel), or else the field type itself.
            Type t = f.FieldType, e = t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : t;
            object v = f.GetValue(screen);
            int n;
            // Fixed counts come from lengths; for example "numLabel" gives 3 children, numLabel0
            // to numLabel2. Other arrays get 6 and lists get 5.
            if (!lengths.TryGetValue(f.Name, out n)) n = t.IsArray ? 6 : 5;
            // Fields of any other type, such as ints, strings or a bare MonoBehaviour, are left
            // alone.
            if (!IsPart(e)) continue;
            // Only a null or empty array is replaced. An array that already has slots keeps them,
            // even if the slots are empty.
            if (t.IsArray && (v == null || ((Array)v).Length == 0))
            {
                Array a = Array.CreateInstance(e, n);
                for (int i = 0; i < n; i++) a.SetValue(Part(e, f.Name + i, root), i);
                f.SetValue(screen, a);
            }
            else if (v is IList && ((IList)v).Count == 0)
            {
                // A list the script created empty is filled in place; a list that already has
                // items is kept.
                for (int i = 0; i < n; i++) ((IList)v).Add(Part(e, f.Name + i, root));
            }
            else if (v == null)
            {
                // A single unset widget field gets one child named exactly after the field.
                f.SetValue(screen, Part(t, f.Name, root));
            }
        }
    }

    static bool IsPart(Type t)
    {
        // The three base classes are excluded because they say nothing about which component to
        // add.
        return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour));
    }

    // A child with the field's component; a tween calls the screen's AnimateFinished when done.
    static object Part(Type t, string name, GameObject root)
    {
        GameObject go = Child(name, root);
        if (t == typeof(GameObject)) return go;
        if (t == typeof(Transform)) return go.transform;
        // An abstract field type gets a TweenScale in its place.
        Component c = go.AddComponent(t.IsAbstract ? typeof(TweenScale) : t);
        // Each tween made here reports to the screen root's AnimateFinished. The FlopCard card
        // tweens are added in Screen and get other handlers.
        if (c is UITweener) ((UITweener)c).AddOnFinished(root, "AnimateFinished");
        return c;
    }
}
