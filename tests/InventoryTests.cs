/*
 * Drives the example's inventory through key presses and slot clicks: picking up with E, the
 * starting prefabs, the pausing menu on I, swaps between slots and the hand, and a corral taking
 * animals. Results are read from the inventory's getters, parents and active flags, the cursor and
 * the time scale.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example;

public class InventoryTests : SceneTest
{
    [Fact]
    public void PressingTheInteractionKeyInFrontOfAnItemEquipsIt()
    {
        AdvancedItemInventory inventory = Inventory();
        // The item at z 2 lies ahead of the player and the one at z -2 behind it.
        AdvancedItem ahead = Item("Azada", new Vector3(0, 1, 2));
        AdvancedItem behind = Item("Balde", new Vector3(0, 1, -2));

        Press(KeyCode.E);

        Assert.Same(ahead, inventory.getEquiped());
        // The picked item hangs at the hand's own origin; the one behind is untouched.
        Assert.Same(Get<GameObject>(inventory, "hand").transform, ahead.transform.parent);
        Assert.Equal(Vector3.zero, ahead.transform.localPosition);
        Assert.Equal(new Vector3(0, 1, -2), behind.transform.position);
    }

    [Fact]
    public void WithAnItemEquippedPickUpsFillTheFirstFreeSlotHiddenUntilTheInventoryIsFull()
    {
        // One item equipped and only two slots, so the third pick-up finds the inventory full.
        AdvancedItemInventory inventory = Inventory(Item("Regadera", Vector3.zero, prefab: true), 2);
        AdvancedItem can = inventory.getEquiped();
        AdvancedItem[] picked = { Item("Azada", new Vector3(0, 1, 2)), null };
        Press(KeyCode.E);
        // Each item is made only after the previous press, so each press finds one new item at the
        // same spot.
        picked[1] = Item("Balde", new Vector3(0, 1, 2));
        Press(KeyCode.E);
        // Console output is captured only now, so the full message can come only from the last
        // press.
        var output = new StringWriter();
        Console.SetOut(output);
        AdvancedItem extra = Item("Pala", new Vector3(0, 1, 2));
        Press(KeyCode.E);

        // The equipped item stays, both stored items are hidden, and the one that found no room
        // keeps no parent.
        Assert.Same(can, inventory.getEquiped());
        Assert.Equal(picked, new[] { inventory.getItem(0), inventory.getItem(1) });
        Assert.All(picked, item => Assert.False(item.gameObject.activeSelf));
        Assert.Contains("Inventario lleno", output.ToString());
        Assert.Null(extra.transform.parent);
    }

    [Fact]
    public void NothingWithinRangeIsPickedUp()
    {
        AdvancedItemInventory inventory = Inventory();
        // At z 4 the item is out of reach, while z 2 is within it in the other tests.
        AdvancedItem far = Item("Azada", new Vector3(0, 1, 4));
        Press(KeyCode.E);

        Assert.Null(inventory.getEquiped());
        Assert.Null(far.transform.parent);
    }

    [Fact]
    public void TheStartingPrefabsGoIntoTheHandHiddenButTheEquippedOne()
    {
        AdvancedItem seeds = Item("Semillas", Vector3.zero, prefab: true);
        // The prefabs are null then seeds, so the seeds copy lands in slot 1 and slot 0 stays
        // empty.
        AdvancedItemInventory inventory = Inventory(Item("Regadera", Vector3.zero, prefab: true), 10, null, seeds);
        Transform hand = Get<GameObject>(inventory, "hand").transform;

        Assert.Equal("Semillas(Clone)", inventory.getItem(1).name);
        Assert.Same(hand, inventory.getItem(1).transform.parent);
        Assert.False(inventory.getItem(1).gameObject.activeSelf);
        Assert.Same(hand, inventory.getEquiped().transform.parent);
        Assert.True(inventory.getEquiped().gameObject.activeSelf);
        // The source prefab itself stays inactive.
        Assert.False(seeds.gameObject.activeSelf);
    }

    [Fact]
    public void KeyIOpensTheMenuPausedWithTheInventorysIconsAndClosesIt()
    {
        AdvancedItemInventory inventory = Inventory(Item("Regadera", Vector3.zero, prefab: true), 10, Item("Semillas", Vector3.zero, prefab: true));
        var (menu, slots) = Menu(inventory);
        Press(KeyCode.I);

        Assert.True(menu.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // Slots 0 to 9 show the inventory and slot 10 the equipped item; the empty slot 1 has no
        // sprite.
        Assert.Equal(new[] { "Semillas", null, "Regadera" }, slots.Take(2).Append(slots[10]).Select(s => s.GetComponent<Image>().sprite?.name));

        Press(KeyCode.I);
        Assert.False(menu.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void ClicksSwapSlotsAndTheEquippedItem()
    {
        AdvancedItem Prefab(string name) => Item(name, Vector3.zero, prefab: true);
        AdvancedItemInventory inventory = Inventory(Prefab("Regadera"), 10, Prefab("Semillas"), Prefab("Azada"));
        AdvancedItem can = inventory.getEquiped(), seeds = inventory.getItem(0), hoe = inventory.getItem(1);
        var (menu, slots) = Menu(inventory);
        Press(KeyCode.I);

        // Clicking an empty slot with nothing held selects nothing.
        Click(slots[2]);
        Assert.True(menu.selectedItem == null);
        // A first click picks an item up, shown as the cursor; a second on another slot swaps the
        // two and clears the cursor.
        Click(slots[0]);
        Assert.Equal("Semillas", Cursor.texture.name);
        Click(slots[1]);
        Assert.Equal(new[] { hoe, seeds }, new[] { inventory.getItem(0), inventory.getItem(1) });
        Assert.Null(Cursor.texture);

        // Slot 10 swaps with the equipped item: the one put in the hand is shown, the one put in
        // the slot hidden.
        Click(slots[1]);
        Click(slots[10]);
        Assert.Same(seeds, inventory.getEquiped());
        Assert.Same(can, inventory.getItem(1));
        Assert.False(can.gameObject.activeSelf);
        Assert.True(seeds.gameObject.activeSelf);

        Click(slots[10]);
        Click(slots[0]);
        Assert.Same(hoe, inventory.getEquiped());
        Assert.Same(seeds, inventory.getItem(0));
        Assert.False(seeds.gameObject.activeSelf);

        // Clicking the equipped slot twice picks up and puts back the same item, leaving the
        // selection empty.
        Click(slots[10]);
        Click(slots[10]);
        Assert.Same(hoe, inventory.getEquiped());
        Assert.True(menu.selectedItem == null);
    }

    [Fact]
    public void TheCorralStoresAnEquippedAnimalOfItsTagAndLeavesOtherItems()
    {
        AdvancedItemInventory inventory = Inventory(Item("Gallina", Vector3.zero, "Animal", prefab: true));
        AdvancedItem chicken = inventory.getEquiped();
        GameObject corral = Make("Corral", new Vector3(0, 1, 2.5f));
        corral.AddComponent<BoxCollider>().size = Vector3.one;
        Add<corral>(corral, "animalTag", "Animal");
        corral.SetActive(true);

        Press(KeyCode.E);
        Assert.Same(corral.transform, chicken.transform.parent);
        Assert.False(chicken.gameObject.activeSelf);
        Assert.Null(inventory.getEquiped());

        // The hoe lies far from the player and is handed straight to the inventory; the corral
        // then leaves this untagged item equipped.
        AdvancedItem hoe = Item("Azada", new Vector3(5, 1, 0));
        inventory.AddItemToPrincipal(hoe);
        Press(KeyCode.E);
        Assert.Same(hoe, inventory.getEquiped());
    }
}
