/*
 * Grants a fixed bundle of items and 150000 gold while setting payOne[0] to 1, or closes on Close
 * without granting anything.
 */
using UnityEngine;

public class GiftBag : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    void BuyChange()
    {
        UIManager.payOne[0] = 1;
        UIManager.BombNum += 6;
        PlayerManager.playerGoldNum += 150000;//150000
        UIManager.SkillNum += 6;
        UIManager.GodNum += 6;
        UIManager.CoinMagnetNum += 6;
        // Destroy is deferred to the end of the frame, so SaveData below still runs.
        Destroy(this.gameObject);
        UIManager.SaveData();
    }

    void ButtonMessage(GameObject obj)
    {
        switch (obj.name)
        {
            case "Receive":   //接受
                break;
            case "Close":   //取消返回

                Destroy(this.gameObject);
                break;
        }
    }
}
