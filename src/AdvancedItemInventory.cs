/*
 * Holds one equipped item attached to a hand object and a fixed array of stored items that are
 * kept hidden. Awake replaces the assigned items with clones attached to the hand. A pickup fills
 * the equipped spot first and then the lowest free slot. The menu rewrites slots and the equipped
 * item through AddItemToInventory and AddItemToPrincipal.
 */
using UnityEngine;

public class AdvancedItemInventory : MonoBehaviour
{
    [Header("Item config")]
    [SerializeField] AdvancedItem[] itemList = new AdvancedItem[10];
    [SerializeField] AdvancedItem equipedItem;
    [Header("Player Parameters")]
    [SerializeField] GameObject hand;

    private void Awake()
    {
        if(hand != null)
        {

            

            for (int i = 0; i < itemList.Length; i++)
            {
                if (itemList[i] != null)
                {

                    itemList[i] = Instantiate(itemList[i]);
                    itemList[i].Equip(hand);
                    // Equip made the clone active, so it is hidden after that and only the
                    // equipped item stays visible.
                    itemList[i].gameObject.SetActive(false);

                }
            }
            if (equipedItem != null)
            {
                equipedItem = Instantiate(equipedItem);
                equipedItem.Equip(hand);
            }
        }
        
    }

    public int FindEmptySlot()
    {
        for (int i = 0; i < itemList.Length; i++)
        {
            if (itemList[i] == null)
            {
                return i;
            }
        }
        // Returns the lowest null index, for example 1 for [A, null, B, ...], or -1 when no slot
        // is null.
        return -1;
    }

    public void PickUpItem(AdvancedItem itemToEquip)
    {
        if (equipedItem != null)
        {
            int emptySlot = FindEmptySlot();


            if (emptySlot == -1)
            {
                print("Inventario lleno");
                // When the inventory is full, the picked item is left where it was in the world.
                return;
            }

            itemList[emptySlot] = itemToEquip; //Guardando el item en un espacio del inventario

            itemToEquip.Equip(hand);

            // Equip made the new item visible, so this pass hides it along with every other stored
            // item.
            foreach (AdvancedItem item in itemList)
            {
                if (item != null)
                {
                    item.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            equipedItem = itemToEquip;
            itemToEquip.Equip(hand);
        }

    }

    public AdvancedItem getItem(int index)
    {
        return itemList[index];
    }

    public void AddItemToInventory(int casilla ,AdvancedItem itemToEquip)
    {
        // Only the reference changes here. Null clears a slot, and the index must lie inside the
        // array.
        itemList[casilla] = itemToEquip;
        
    }
    public void AddItemToPrincipal(AdvancedItem itemToEquip)
    {
        
        equipedItem = itemToEquip;
        if (hand != null && equipedItem != null)
        {

            equipedItem.Equip(hand);
        }
        foreach (AdvancedItem item in itemList)
        {
            if (item != null)
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    public AdvancedItem getEquiped()
    {
        return equipedItem;
    }
}
