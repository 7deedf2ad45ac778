/*
 * Holds the game's shared state (game and screen states, props, tanks, gifts) and opens the
 * screens: UpdateMenu makes a state's screen from the prefab the scene gave, under the UI root.
 * Dialogs open over the screen and leave uiState alone; other states push uiState to preUiState.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public enum GameState { MainMenu, Playing, Pause, GameOver, menu = MainMenu, run = Playing, StartGame = Playing, GameMode = Playing }

    public enum UIState { MainMenu, Shop02, SelectTank, SelectLevel, KeyUpgrade, Pay, GoldPush, BG01, run, GameFail, Resurrection, GamePointBuy, GiftBoxPush }

    public struct MenuItem
    {
        public Transform menu;
    }

    public static UIManager UIManagerScript;
    public static GameState gameState = GameState.MainMenu;
    public static UIState uiState = UIState.MainMenu;
    public static UIState preUiState = UIState.MainMenu;
    public static string Chinese = "Chinese";
    public static string currentLang = Chinese;
    public static int[] tank = new int[] { 1, 0, 0 };   // 1 unlocked
    public static int[] payOne = new int[2];            // [0] gift bag taken
    public static int BombNum, SkillNum, GodNum, CoinMagnetNum, doubleFireNum, superBombNum, thunderGodNum;
    public static int thunderGodGiftBox, redStormGiftBox, onceUpgradeMaxType, giftBoxPushID;
    public static int tankGamePoint = Global.gamePointMax;
    public static System.DateTime lastTankDateTime = System.DateTime.Now;
    public static float StopMove = 1f;                  // 1 free, 0 caught by a hook
    public static float firePowerProp, shieldProp, magnetProp;
    public static bool useSkill;
    public static int gameModeVal, gameQuality;
    public static GameObject SpecialEffect;             // parent of effects shown on the UI layer
    public static Camera mainCamera;

    // Wired by the scene.
    public GameObject[] menuPrefab;                     // screen prefab per (int)UIState
    public GameObject uiRoot;
    public GameObject effectRoot;
    public Camera gameCamera;
    public Camera uiCamera;
    public UIFont[] uiFont = new UIFont[2];             // [0] Chinese, [1] other languages

    public MenuItem[] currentMenu = new MenuItem[System.Enum.GetNames(typeof(UIState)).Length];

    void Awake()
    {
        UIManagerScript = this;
        SpecialEffect = effectRoot;
        mainCamera = gameCamera != null ? gameCamera : Camera.main;
    }

    public void UpdateMenu(UIState state)
    {
        bool dialog = state == UIState.Pay || state == UIState.KeyUpgrade || state == UIState.GoldPush
            || state == UIState.GamePointBuy || state == UIState.GiftBoxPush;
        if (!dialog && state != uiState)
        {
            preUiState = uiState;
            uiState = state;
        }
        int i = (int)state;
        if (currentMenu[i].menu == null && menuPrefab != null && i < menuPrefab.Length && menuPrefab[i] != null)
        {
            currentMenu[i].menu = NGUITools.AddChild(uiRoot, menuPrefab[i]).transform;
        }
    }

    public void ShowAddGold()
    {
        UpdateMenu(UIState.GoldPush);
    }

    public void RefrushGoldPushCallback()
    {
        SendToScreens("RefrushGold");
    }

    public void RefrushGamePointPushCallback()
    {
        SendToScreens("RefrushUI");
    }

    public void RefrushSceneGiftUI()
    {
        SendToScreens("ShowDisposableGiftBox");
        SendToScreens("SetSelectPropHighLight");
    }

    // Every open screen under the UI root, except the gold dialog that asks (its RefrushGold calls back).
    void SendToScreens(string message)
    {
        if (uiRoot == null)
        {
            return;
        }
        for (int i = uiRoot.transform.childCount - 1; i >= 0; i--)
        {
            Transform screen = uiRoot.transform.GetChild(i);
            if (screen.GetComponent<GoldPush>() == null)
            {
                screen.gameObject.BroadcastMessage(message, null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public static void SaveData()
    {
        // Only the Global that has loaded the save may write it.
        if (Global.self != null)
        {
            Global.self.SaveData();
        }
        else
        {
            Debug.LogWarning("SaveData: no Global yet");
        }
    }

    public static void PlayMusic(AudioClip clip)
    {
        NGUITools.PlaySound(clip);
    }
}
