using UnityEngine;
using Xunit;
using static Example;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its scene with the example's own builders, on the ground, and runs frames at 60 a second.
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        Ground();
    }

    // The example's player with an empty inventory of the given size, or with these prefabs.
    protected static AdvancedItemInventory Inventory(AdvancedItem equipedItem = null, params AdvancedItem[] itemList) =>
        Player(itemList.Length > 0 ? itemList : new AdvancedItem[10], equipedItem, null).GetComponent<AdvancedItemInventory>();
}
