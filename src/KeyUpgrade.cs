/*
 * Shows a panel for the current tank's five upgradable attributes, pausing the game while it is
 * open. Each frame it turns on one indicator per attribute that has reached level 10. Clicks
 * arrive through ButtonMessage, which records the clicked object's name. An upgrade button whose
 * attribute is below 10 stores a type number from 1 to 5 in UIManager.onceUpgradeMaxType and calls
 * MMSDK.Buy with this object. Return toggles the tweens, and when AnimateFinished runs it restores
 * the previous menu and destroys the panel.
 */
using UnityEngine;


public class KeyUpgrade : MonoBehaviour
{

    /// <summary>
    /// Every tween in this array is toggled together by PlayAnimate.
    /// </summary>
    public UITweener[] tweenTrans;
    bool isClickButton;
    string buttonName;
    /// <summary>
    /// Indices 0 to 4 match weapons, armor, move speed, attack speed and turret speed, so at least
    /// five entries are needed.
    /// </summary>
    public GameObject[] obj;

    void Start()
    {
        // A time scale of zero stops time-scaled play behind the panel, while Update itself still
        // runs every frame.
        Time.timeScale = 0.0f;
        // Calling Update here sets the indicators before the first frame is drawn.
        Update();
    }

    void Update()
    {
        if (PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel == 10)
        {
            obj[0].SetActive(true);
        }
        else
        {
            obj[0].SetActive(false);
        }

        if (PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel == 10)
        {
            obj[1].SetActive(true);
        }
        else
        {
            obj[1].SetActive(false);
        }

        if (PlayerManager.playerAttribute[PlayerManager.currentTank].moveSpeedLevel == 10)
        {
            obj[2].SetActive(true);
        }
        else
        {
            obj[2].SetActive(false);
        }

        if (PlayerManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel == 10)
        {
            obj[3].SetActive(true);
        }
        else
        {
            obj[3].SetActive(false);
        }

        if (PlayerManager.playerAttribute[PlayerManager.currentTank].turretSpeedLevel == 10)
        {
            obj[4].SetActive(true);
        }
        else
        {
            obj[4].SetActive(false);
        }
    }

    //Toggle Play Animate
    void PlayAnimate()
    {
        // Set before the tweens start so that any click during the animation is ignored until
        // AnimateFinished clears it.
        isClickButton = true;

        for (int i = 0; i < tweenTrans.Length; i++)
        {
            tweenTrans[i].Toggle();
        }
    }

    //Animate Finished
    void AnimateFinished()
    {
        switch (buttonName)
        {
            case "Return":

                //Return last State
                UIManager.UIManagerScript.UpdateMenu(UIManager.uiState);

                //DestroyObject
                NGUITools.Destroy(gameObject);
                break;
        }

        // Clearing both fields lets the next click through.
        buttonName = string.Empty;
        isClickButton = false;
    }

    //Main
    void ButtonMessage(GameObject obj)
    {
        if (isClickButton)
        {
            return;
        }

        //Name ButtonName
        buttonName = obj.name;

        //Switch ButtonName
        switch (buttonName)
        {
            //Return
            case "Return":
                PlayAnimate();
                break;
            case "Upgrade_BG01":
                // With weaponsLevel at 9, type 1 is stored and Buy is called; at 10 the click does
                // nothing.
                if (PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel < 10)
                {
                    UIManager.onceUpgradeMaxType = 1;
                    MMSDK.Buy(12, gameObject);
                }
                break;
            case "Upgrade_BG02":
                if (PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel < 10)
                {
                    UIManager.onceUpgradeMaxType = 2;
                    MMSDK.Buy(12, gameObject);
                }
                break;
            case "Upgrade_BG03":
                if (PlayerManager.playerAttribute[PlayerManager.currentTank].moveSpeedLevel < 10)
                {
                    UIManager.onceUpgradeMaxType = 3;
                    MMSDK.Buy(12, gameObject);
                }
                break;
            case "Upgrade_BG04":
                if (PlayerManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel < 10)
                {
                    UIManager.onceUpgradeMaxType = 4;
                    MMSDK.Buy(12, gameObject);
                }
                break;
            case "Upgrade_BG05":
                if (PlayerManager.playerAttribute[PlayerManager.currentTank].turretSpeedLevel < 10)
                {
                    UIManager.onceUpgradeMaxType = 5;
                    MMSDK.Buy(12, gameObject);
                }
                break;
        }
    }
}
