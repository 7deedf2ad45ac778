// Replacement for NGUI's inventory example InvEquipment: one item per slot, its prefab shown on the slot's attachment points.
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
    InvGameItem[] mItems;

    public InvGameItem Equip(InvGameItem item)
    {
        if (item == null || item.baseItem == null) return item;
        return Replace(item.baseItem.slot, item);
    }

    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        InvBaseItem bi = item != null ? item.baseItem : null;
        // This stub returns an item with no usable slot silently; NGUI's InvEquipment logs a
        // warning when an item names no slot.
        if (slot == InvBaseItem.Slot.None || slot >= InvBaseItem.Slot._LastDoNotUse || (item != null && (bi == null || bi.slot != slot)))
            return item;
        if (mItems == null) mItems = new InvGameItem[(int)InvBaseItem.Slot._LastDoNotUse];
        InvGameItem prev = mItems[(int)slot];
        mItems[(int)slot] = item;
        foreach (InvAttachmentPoint ap in GetComponentsInChildren<InvAttachmentPoint>())
            if (ap.slot == slot) ap.Attach(bi != null ? bi.attachment : null);
        return prev;
    }

    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        if (mItems == null || slot <= InvBaseItem.Slot.None || slot >= InvBaseItem.Slot._LastDoNotUse) return null;
        return mItems[(int)slot];
    }
}
