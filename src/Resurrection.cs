/*
 * Revive prompt. Start records the Resurrection UI state and freezes game time with Time.timeScale
 * = 0, and Update flashes the revive sprite. Continue passes product index 6 to MMSDK.Buy, and
 * Return reloads scene 2. BuyChange grants a shield and a magnet, sets the player, game and UI
 * states back to running, re-enables skills, unfreezes time and destroys the prompt.
 */
using UnityEngine;
using System.Collections;
public class Resurrection : MonoBehaviour {
    //复活图片
    public UISprite ResurrectionSprite;
    //累计时间
    private float addTime;
    //图片是否放大
    private bool changeAdd;
    //按钮名字
    private string buttonName = string.Empty;
    // 异步加载结果
    private AsyncOperation async = null;

    // Use this for initialization
    void Start() {
        UIManager.uiState = UIManager.UIState.Resurrection;
        Time.timeScale = 0f;
    }

    // Update is called once per frame
    void Update() {
        //复活图片闪烁
        AddSpriteFlash();
    }

    /// <summary>
    /// 复活图片闪烁
    /// </summary>
    void AddSpriteFlash() {
        // Unscaled time is needed because Start set timeScale to 0, and scaled deltaTime would
        // stay at zero. Each time more than 0.3 s builds up, the sprite swaps.
        addTime += Time.unscaledDeltaTime;
        if (addTime > 0.3f) {
            addTime = 0;
            changeAdd = !changeAdd;
        }
        if (changeAdd) {
            ResurrectionSprite.spriteName = "Resurrection01";
        } else {
            ResurrectionSprite.spriteName = "Resurrection02";
        }
    }

    void BuyChange() {
        //复活给个护罩
        UIManager.shieldProp = 1f;
        PlayerManager.playerState = PlayerManager.PlayerState.Resurrection;
        UIManager.gameState = UIManager.GameState.run;
        UIManager.uiState = UIManager.UIState.run;
        UIManager.useSkill = true;
        //复活给个吸铁石
        UIManager.magnetProp = 1f;
        Time.timeScale = 1f;
        NGUITools.Destroy(gameObject);
    }

    /// <summary>
    /// 按钮回调
    /// </summary>
    /// <param name="obj"></param>
    void ButtonMessage(GameObject obj) {
        buttonName = obj.name;
        switch (buttonName) {
            case "Continue":
                MMSDK.Buy(6, gameObject);
                break;
            case "Return":
                 StartCoroutine(ReturnSelectLevel());
                break;
        }
    }
    // 异步加载场景委托
    IEnumerator ReturnSelectLevel() {
        // The menus below are built only after scene 2 has finished loading. The gift-box id is
        // then 4 if tank 2's flag is 0, otherwise 3 if tank 1's flag is 0, otherwise 1.
        async = Application.LoadLevelAsync(2);
        yield return async;
        UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.BG01);
        UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.SelectLevel);
        UIManager.giftBoxPushID = 1;
        if (UIManager.tank[2] == 0) {
            UIManager.giftBoxPushID = 4;
        } else if (UIManager.tank[1] == 0) {
            UIManager.giftBoxPushID = 3;
        }
        UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GiftBoxPush);
        NGUITools.Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.UIState.run].menu.gameObject);
        NGUITools.Destroy(gameObject);
        Time.timeScale = 1f;
    }
}
