/*
 * One foe type's health and damage per wave (index = wave - 1), filled by NPCAttribute.
 */
public struct NPCID
{
    public int[] NpcBlood;
    public int[] NpcDamage;
}
