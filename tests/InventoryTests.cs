using UnityEngine;
using Xunit;
using static Example;

public class InventoryTests : SceneTest
{
    [Fact]
    public void PressingTheInteractionKeyInFrontOfAnItemEquipsIt()
    {
        AdvancedItemInventory inventory = Inventory();
        AdvancedItem ahead = Item("Azada", new Vector3(0, 1, 2));
        AdvancedItem behind = Item("Balde", new Vector3(0, 1, -2));

        Press(KeyCode.E);

        Assert.Same(ahead, inventory.getEquiped());
        Assert.Same(Get<GameObject>(inventory, "hand").transform, ahead.transform.parent);
        Assert.Equal(Vector3.zero, ahead.transform.localPosition);
        Assert.Equal(new Vector3(0, 1, -2), behind.transform.position);
    }
}
