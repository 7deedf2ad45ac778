/*
 * Gold purchase panel. Start shows the player's current gold. The four buy buttons pass product
 * indices 0 to 3 and this object to MMSDK.Buy. Return plays the panel's tweens, and
 * AnimateFinished then rebuilds the menu stored in UIManager.uiState and destroys the panel. Only
 * the Return path sets isClickButton, so button presses are ignored while that animation plays;
 * buy presses never lock input.
 */
using UnityEngine;

/// <summary>
/// 付费界面
/// </summary>
public class Pay : MonoBehaviour {
    //tween动画面板
    public UITweener[] tweenTrans;
    //判断是否已经点击按钮
    private bool isClickButton;
    //保存按钮名称
    private string buttonName;
    //金额
    public UILabel goldLabel;

    // Use this for initialization
    void Start() {
        //刷新金币
        RefrushGold();
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    void PlayAnimate() {
        isClickButton = true;
        for (int i = 0; i < tweenTrans.Length; i++) {
            tweenTrans[i].Toggle();
        }
    }

    /// <summary>
    /// 动画播放完成回调
    /// </summary>
    public void AnimateFinished() {
        switch (buttonName) {
            case "Return":
                UIManager.UIManagerScript.UpdateMenu(UIManager.uiState);
                NGUITools.Destroy(gameObject);
                break;
        }

        // Clearing both fields lets ButtonMessage respond again. When buttonName holds a buy
        // button's name, this reset is all that happens, because only Return has a case above.
        buttonName = string.Empty;
        isClickButton = false;
    }

    /// <summary>
    /// 点击返回按钮
    /// </summary>
    /// <param name="obj"></param>
    void ButtonMessage(GameObject obj) {
        if (isClickButton) {
            return;
        }
        buttonName = obj.name;
        switch (obj.name) {
            case "Return":
                PlayAnimate();
                break;
            case "Buy01":
                MMSDK.Buy(0, gameObject);
                break;
            case "Buy02":
                MMSDK.Buy(1, gameObject);
                break;
            case "Buy03":
                MMSDK.Buy(2, gameObject);
                break;
            case "Buy04":
                MMSDK.Buy(3, gameObject);
                break;
        }
    }

    /// <summary>
    /// 刷新金币UI
    /// </summary>
    void RefrushGold() {
        if (goldLabel) {
            goldLabel.text = PlayerManager.playerGoldNum.ToString();
        }
    }
}
