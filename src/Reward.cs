/*
 * Grants and shows a wave reward, then saves. Gold is (currentWaveNum / 10 + 1) * 100 with integer
 * division, so wave 25 gives 300; one skill and one bomb are added as well.
 */
using UnityEngine;
public class Reward : MonoBehaviour {
    public UILabel[] numLabel;
    // Use this for initialization
    void Start() {
        numLabel[2].text = "x" + (NPCManager.currentWaveNum / 10 + 1) * 100;
        PlayerManager.AddGold((NPCManager.currentWaveNum / 10 + 1) * 100);
        numLabel[1].text = "x" + 1;
        UIManager.SkillNum++;
        numLabel[0].text = "x" + 1;
        UIManager.BombNum++;
        UIManager.SaveData();
    }

    void ButtonMessage(GameObject obj) {
        Destroy(gameObject);
    }
}
