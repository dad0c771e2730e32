using UnityEngine;
using Xunit;
using static Example;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its scene with the example's own builders, on the ground, and runs frames at 60 a second.
public abstract class SceneTest
{
    protected SceneTest() => NewScene();

    protected static void NewScene()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        Ground();
    }

    // The example's player, with these prefabs first in an inventory of the given size.
    protected static AdvancedItemInventory Inventory(AdvancedItem equipedItem = null, int size = 10, params AdvancedItem[] prefabs)
    {
        var itemList = new AdvancedItem[size];
        prefabs.CopyTo(itemList, 0);
        return Player(itemList, equipedItem, null).GetComponent<AdvancedItemInventory>();
    }
}
