/*
 * Shows more smoke as a player, enemy or boss loses health. Start puts one inactive smoke instance
 * on each anchor transform. Once a second, Update asks GetSmokeNumber how many to show and turns
 * on that many, in list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmokeEffect : MonoBehaviour
{
    public GameObject prefabSmokeEffect;
    public List<Transform> smokeTransfromList = new List<Transform>();
    private List<GameObject> smokeList = new List<GameObject>();
    private float lapsedTime = 0.0f;
    private int smokeShowNum = 0;


    public SMOKE_TYPE smokeType = SMOKE_TYPE.SMOKET_PC;

    public enum SMOKE_TYPE
    {
        SMOKET_PC,
        SMOKET_ENEMY,
        SMOKET_BOSS,
    };
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < smokeTransfromList.Count; i++)
        {
            // A null prefab or anchor adds no entry, so smokeList can be shorter than the anchor
            // list and its indices then shift.
            if (prefabSmokeEffect && smokeTransfromList[i])
            {
                GameObject smoke = Instantiate(prefabSmokeEffect, smokeTransfromList[i].position, Quaternion.identity) as GameObject;
                smoke.SetActive(false);
                smoke.transform.parent = smokeTransfromList[i];
                smokeList.Add(smoke);
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        lapsedTime += Time.deltaTime;
        if (lapsedTime > 1.0f)
        {
            // Subtracting keeps the leftover time so checks stay about one second apart; nothing
            // shows during the first second.
            lapsedTime -= 1.0f;
            smokeShowNum = GetSmokeNumber();
            for (int i = 0; i < smokeList.Count; i++)
            {
                if (i < smokeShowNum)
                    smokeList[i].SetActive(true);
                else
                    smokeList[i].SetActive(false);
            }
        }

    }
    int GetSmokeNumber()
    {

        if (smokeType == SMOKE_TYPE.SMOKET_PC)
        {
            // For the player, health below 50% shows 3 smokes, below 80% shows 1, and otherwise
            // none; 40 of 100 gives 0.4, so 3 smokes.
            float bloodPercent = PlayerManager.playerHP / PlayerManager.playerMaxHP;
            if (bloodPercent < 0.5f)
                return 3;
            else if (bloodPercent < 0.8f)
                return 1;
        }
        else if (smokeType == SMOKE_TYPE.SMOKET_ENEMY)
        {
            if (GetComponent<NpcApplyDamage>())
            {
                // Multiplying by 1.0f makes the division use floats, so 30 of 100 gives 0.3 and
                // shows 1 smoke; enemies never show more than one.
                float bloodPercent = GetComponent<NpcApplyDamage>().curBlood * 1.0f / GetComponent<NpcApplyDamage>().maxBlood;
                if (bloodPercent < 0.5f)
                    return 1;
            }

        }
        else if (smokeType == SMOKE_TYPE.SMOKET_BOSS)
        {
            if (GetComponent<NpcApplyDamage>())
            {
                float bloodPercent = GetComponent<NpcApplyDamage>().curBlood * 1.0f / GetComponent<NpcApplyDamage>().maxBlood;
                if (bloodPercent < 0.5f)
                    return 3;
                else if (bloodPercent < 0.8f)
                    return 1;
            }

        }
        return 0;
    }
}
