/*
 * Tests equipping items from an item database onto an attachment point, random equips, moving
 * items between bag and equipment by clicks, and swapping attachment models. Knight builds the
 * database and a hand scaled by 2 under a knight object. Each test can then check which model
 * clone the hand holds and at what scale.
 */
using UnityEngine;
using Xunit;
using Slot = InvBaseItem.Slot;

public class InventoryTests : TestBase
{
    // A knight with a hand (weapon point), and the item database 0: item i + 1 for slots[i], each
    // with its model prefab, levels 3 to 5.
    static InvDatabase Knight(out InvAttachmentPoint hand, params Slot[] slots)
    {
        var db = Add<InvDatabase>("Items");
        for (int i = 0; i < slots.Length; i++)
            db.items.Add(new InvBaseItem { id16 = i + 1, name = slots[i].ToString(), slot = slots[i], minItemLevel = 3, maxItemLevel = 5, attachment = Engine.Prefab(new GameObject(slots[i] + "Model")) });
        hand = Add<InvAttachmentPoint>("Hand");
        hand.slot = Slot.Weapon;
        hand.transform.parent = new GameObject("Knight").transform;
        hand.transform.localScale = new Vector3(2, 2, 2);
        return db;
    }

    [Fact]
    public void EquipItemsEquipsTheListedItemsOnStartAndRemovesItself()
    {
        Knight(out var hand, Slot.Weapon);
        var knight = hand.transform.parent.gameObject;
        // ID 1 is the weapon. ID 99 matches nothing, so it should only log a warning while ID 1
        // still equips.
        knight.AddComponent<EquipItems>().itemIDs = new[] { 1, 99 };
        Engine.Step(0.02f);

        var sword = knight.GetComponent<InvEquipment>().GetItem(Slot.Weapon);
        Assert.Equal("Weapon", sword.name);
        // The item level is rolled within the base item's range of 3 to 5.
        Assert.InRange(sword.itemLevel, 3, 5);
        Assert.Equal("WeaponModel(Clone)", hand.transform.GetChild(0).name);
        // The model keeps local scale one even though the hand is scaled by 2.
        Assert.Equal(Vector3.one, hand.transform.GetChild(0).localScale);
        Assert.Contains("Warning: Can't resolve the item ID of 99", Engine.Log);
        // The knight ends up with an InvEquipment, and the EquipItems component removes itself
        // after equipping.
        Assert.True(knight.GetComponent<EquipItems>() == null);
        NoExceptions();
    }

    [Fact]
    public void ClickEquipsARandomItemOfTheFirstDatabase()
    {
        var db = Knight(out var hand, Slot.Weapon);
        var button = Add<EquipRandomItem>("Random");
        button.equipment = hand.transform.parent.gameObject.AddComponent<InvEquipment>();
        button.gameObject.SendMessage("OnClick");
        // With a one-item database, the random pick can only be item 1.
        Assert.Same(db.items[0], button.equipment.GetItem(Slot.Weapon).baseItem);
        Assert.Equal(1, hand.transform.childCount);
        NoExceptions();
    }

    [Fact]
    public void SlotsMoveItemsBetweenStorageAndEquipment()
    {
        var db = Knight(out var hand, Slot.Weapon);
        var eq = hand.transform.parent.gameObject.AddComponent<InvEquipment>();
        var bag = Add<UIItemStorage>("Bag");
        var sword = new InvGameItem(1, db.items[0]);
        bag.Replace(2, sword);
        var bagSlot = Add<UIStorageSlot>("BagSlot");
        bagSlot.storage = bag;
        bagSlot.slot = 2;
        var weaponSlot = Add<UIEquipmentSlot>("WeaponSlot");
        weaponSlot.equipment = eq;
        weaponSlot.slot = Slot.Weapon;

        // The first click lifts the item out of the bag into the dragged item. A click on the
        // weapon slot drops it there, clears the drag and attaches its model.
        bagSlot.gameObject.SendMessage("OnClick");
        Assert.Null(bag.GetItem(2));
        weaponSlot.gameObject.SendMessage("OnClick");
        Assert.Same(sword, eq.GetItem(Slot.Weapon));
        Assert.Null(UIItemSlot.draggedItem);
        Assert.Equal(1, hand.transform.childCount);

        // The reverse order moves the item back into bag slot 2. The hand model disappears after a
        // step because destruction is deferred.
        weaponSlot.gameObject.SendMessage("OnClick");
        bagSlot.gameObject.SendMessage("OnClick");
        Engine.Step(0.02f);
        Assert.Same(sword, bag.GetItem(2));
        Assert.Null(eq.GetItem(Slot.Weapon));
        Assert.Equal(0, hand.transform.childCount);
        NoExceptions();
    }

    [Fact]
    public void AttachmentKeepsOneModelAndARandomItemNeedsEquipmentAndItems()
    {
        var db = Knight(out var hand, Slot.Weapon, Slot.Shield);
        var eq = hand.transform.parent.gameObject.AddComponent<InvEquipment>();
        var model = hand.Attach(db.items[0].attachment);
        // Attaching the same prefab again returns the existing model. A different prefab replaces
        // it, and null clears the hand.
        Assert.Same(model, hand.Attach(db.items[0].attachment));
        hand.Attach(db.items[1].attachment);
        Engine.Step(0.02f);
        Assert.True(model == null);
        Assert.Equal("ShieldModel(Clone)", hand.transform.GetChild(0).name);
        hand.Attach(null);
        Engine.Step(0.02f);
        Assert.Equal(0, hand.transform.childCount);

        var button = Add<EquipRandomItem>("Random");
        // A click with no equipment set does nothing. With equipment but an emptied database,
        // nothing gets equipped.
        button.gameObject.SendMessage("OnClick");
        button.equipment = eq;
        db.items.Clear();
        button.gameObject.SendMessage("OnClick");
        Assert.Null(eq.GetItem(Slot.Weapon));
        Assert.Null(eq.GetItem(Slot.Shield));
        NoExceptions();
    }
}
