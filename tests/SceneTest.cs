using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds each test's scene as a scene load does: objects inactive, serialized fields set, then
// activated; frames run at 60 a second.
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(1);
    }

    protected static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        g.transform.parent = parent;
        g.transform.position = position;
        return g;
    }

    // fields: name, value, name, value...
    protected static T Add<T>(GameObject g, params object[] fields) where T : Component
    {
        T component = g.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) Field(typeof(T), (string)fields[i]).SetValue(component, fields[i + 1]);
        return component;
    }

    protected static V Get<V>(object component, string name) => (V)Field(component.GetType(), name).GetValue(component);

    static FieldInfo Field(Type type, string name) =>
        type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? Field(type.BaseType, name);

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step(1 / 60f);
    }

    protected static AdvancedItem Item(string name, Vector3 position, string tag = "Untagged")
    {
        GameObject g = Make(name, position);
        g.tag = tag;
        g.AddComponent<BoxCollider>().size = Vector3.one * 0.5f;
        var item = Add<AdvancedItem>(g, "itemName", name, "icon", Sprite.Create(new Texture2D(8, 8) { name = name }));
        g.SetActive(true);
        return item;
    }

    // A player at the origin facing +z: Interactor (E, range 3) and an inventory whose hand is a child.
    protected static AdvancedItemInventory Player(params object[] inventoryFields)
    {
        GameObject player = Make("Player", Vector3.zero);
        GameObject hand = Make("Hand", Vector3.zero, player.transform);
        hand.SetActive(true);
        Add<Interactor>(player, "range", 3f, "interactionKey", KeyCode.E);
        var inventory = Add<AdvancedItemInventory>(player, "hand", hand);
        for (int i = 0; i < inventoryFields.Length; i += 2) Field(typeof(AdvancedItemInventory), (string)inventoryFields[i]).SetValue(inventory, inventoryFields[i + 1]);
        player.SetActive(true);
        return inventory;
    }

    protected static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Frames(1);
        Input.SetKey(key, false);
    }
}
