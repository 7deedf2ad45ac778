/*
 * Popup that pauses time only in the menu state and closes by toggling its tweens on Return, then
 * destroys itself in AnimateFinished. BuyGoldPush starts a store purchase with item 1, and
 * RefrushGold closes the popup and asks the UI manager to refresh.
 */
using UnityEngine;

public class GoldPush : MonoBehaviour
{

    public UITweener[] tweenTrans;
    /// <summary>
    /// Blocks further button presses while the tweens play, until AnimateFinished clears it.
    /// </summary>
    bool isClickButton;
    string buttonName;

    void Start()
    {
        if (UIManager.gameState == UIManager.GameState.menu)
        {
            Time.timeScale = 0;
        }
    }

    void PlayAnimate()
    {
        isClickButton = true;
        for (int i = 0; i < tweenTrans.Length; i++)
        {
            tweenTrans[i].Toggle();
        }
    }

    public void AnimateFinished()
    {
        switch (buttonName)
        {
            case "Return":
                NGUITools.Destroy(gameObject);
                break;
        }
        buttonName = string.Empty;
        isClickButton = false;
    }

    void ButtonMessage(GameObject obj)
    {
        if (isClickButton)
        {
            return;
        }

        buttonName = obj.name;

        switch (obj.name)
        {
            case "Return":
                PlayAnimate();
                break;

            case "Buy":
                break;
        }
    }

    void BuyGoldPush()
    {
        MMSDK.Buy(1, gameObject);
    }

    void RefrushGold()
    {
        // Forcing Return makes AnimateFinished destroy the popup once the tweens complete.
        buttonName = "Return";
        PlayAnimate();
        UIManager.UIManagerScript.RefrushGoldPushCallback();
    }
}
