// Replacement for NGUI's inventory example UIItemSlot: a click swaps the slot's item with the one being carried.
using UnityEngine;

public abstract class UIItemSlot : MonoBehaviour
{
    public static InvGameItem draggedItem;

    protected abstract InvGameItem observedItem { get; }

    protected abstract InvGameItem Replace(InvGameItem item);

    void OnClick()
    {
        if (draggedItem != null) draggedItem = Replace(draggedItem);
        else if (observedItem != null) draggedItem = Replace(null);
    }
}
