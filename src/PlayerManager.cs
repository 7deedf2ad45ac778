/*
 * The player's tank: gold, score, health and each tank's attribute levels. Damage lowers health,
 * and at 0 the game is lost (GameOver and the GameFail screen). A resurrection restores health.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public enum PlayerState { Normal, Resurrection }

    public class PlayerAttribute
    {
        public int weaponsLevel, ArmorLevel, moveSpeedLevel, attackSpeedLevel, turretSpeedLevel, propsAdsorptionLevel;
        // Plain increasing tables by level 0 to 10: the shot's damage, and what armour takes off a hit.
        public int[] weaponsPercentage = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
        /// <summary>
        /// Both tables are indexed by level, so levels run from 0 to 10. At level 3, for example,
        /// Weapons takes weaponsPercentage[3], which is 4.
        /// </summary>
        public int[] armorPercentage = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
    }

    /// <summary>
    /// One attribute set per tank, indexed by currentTank.
    /// </summary>
    public static PlayerAttribute[] playerAttribute = new PlayerAttribute[] { new PlayerAttribute(), new PlayerAttribute(), new PlayerAttribute() };
    public static int currentTank;
    public static Transform playerTransform;
    public static Transform playerTarget;
    public static float playerMaxHP = 100f;
    public static float playerHP = playerMaxHP;
    public static int playerGoldNum;
    public static int playerScore;
    public static PlayerState playerState = PlayerState.Normal;
    public static Weapons WeaponsScript;
    public static PlayerManager playerManagerScript;

    public CameraShake shake;

    /// <summary>
    /// Each PlayerManager that wakes becomes the one the statics point to, and starts at full
    /// health in the Normal state.
    /// </summary>
    void Awake()
    {
        playerManagerScript = this;
        playerTransform = transform;
        playerTarget = transform;
        playerHP = playerMaxHP;
        playerState = PlayerState.Normal;
    }

    void Update()
    {
        // The Resurrection state is set elsewhere; the next Update refills health and returns to
        // Normal.
        if (playerState == PlayerState.Resurrection)
        {
            playerHP = playerMaxHP;
            playerState = PlayerState.Normal;
        }
    }

    /// <summary>
    /// All or nothing. With 50 gold, a cost of 80 returns false and leaves 50, while a cost of 30
    /// leaves 20 and returns true.
    /// </summary>
    public static bool LessenGold(int num)
    {
        if (playerGoldNum < num)
        {
            return false;
        }
        playerGoldNum -= num;
        return true;
    }

    public static void AddGold(int num)
    {
        playerGoldNum += num;
    }

    public static void AddScore(int num)
    {
        playerScore += num;
    }

    public static void ApplyNPCDamage(int damage)
    {
        // At 0 health further hits are ignored, so the loss below fires once until health is
        // restored.
        if (playerHP <= 0f)
        {
            return;
        }
        // Health is clamped at 0; for example, 30 health and a 45 hit leave 0.
        playerHP = Mathf.Max(0f, playerHP - damage);
        if (playerHP <= 0f)
        {
            UIManager.gameState = UIManager.GameState.GameOver;
            // Without a UIManager, only the game state changes.
            if (UIManager.UIManagerScript != null)
            {
                UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GameFail);
            }
        }
    }
}
