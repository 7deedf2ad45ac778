// Replacement for NGUI's inventory example InvGameItem: one item made from a base item, with quality and level.
using UnityEngine;

[System.Serializable]
public class InvGameItem
{
    public enum Quality { Broken, Poor, Plain, Fine, Good, Sturdy, Superior, Rare, Exquisite, Heroic, Epic, Legendary }

    public Quality quality = Quality.Plain;
    public int itemLevel = 1;

    int mBaseItemID;
    InvBaseItem mBaseItem;

    public InvGameItem(int id, InvBaseItem bi) { mBaseItemID = id; mBaseItem = bi; }

    public InvBaseItem baseItem
    {
        get
        {
            if (mBaseItem == null) mBaseItem = InvDatabase.FindByID(mBaseItemID);
            return mBaseItem;
        }
    }

    public string name { get { return baseItem != null ? baseItem.name : null; } }
}
