/*
 * Shows the inventory menu and binds its slot buttons to the inventory. Each Open can freeze time,
 * frees the cursor and rebuilds the slot array from the children of mainInventoryPanel: child i
 * gets inventory slot i, and one extra slot holds the equipped item. Slots call Open again after a
 * swap so the menu redraws. Close undoes the cursor and time changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvancedItemMenu : MonoBehaviour
{
    public GameObject mainInventoryPanel;
    public AdvancedItemInventory inventory;
    private AdvancedItemMenuSlot[] generalSlots;
    public AdvancedItemMenuSlot equipedItem;
    public AdvancedItemMenuSlot selectedItem = new AdvancedItemMenuSlot();
    public bool cursorVisible;
    public bool pause;
    

    private void Awake()
    {


    }

    public void Open()
    {
        if (pause)
        {
            Time.timeScale = 0;
        }
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

        print("open");
        gameObject.SetActive(true);

        int slotCount = mainInventoryPanel.transform.childCount;
        generalSlots = new AdvancedItemMenuSlot[slotCount];

        int i = 0;

        for (i = 0; i < slotCount; i++ )
        {
            
            // Every child needs an AdvancedItemMenuSlot, and the child count must not exceed the
            // inventory array length, or getItem throws.
            generalSlots[i] = mainInventoryPanel.transform.GetChild(i).GetComponent<AdvancedItemMenuSlot>();
            generalSlots[i].slotIndex = i;
            generalSlots[i].item = inventory.getItem(i);
            generalSlots[i].menu = this;
            generalSlots[i].iniciar();
            



        }
        equipedItem.item = inventory.getEquiped();
        equipedItem.slotIndex = -1;
        equipedItem.menu = this;
        equipedItem.principal = true;
        equipedItem.iniciar();


    }

    public void Close()
    {
        gameObject.SetActive(false);
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        if (pause)
        {
            Time.timeScale = 1;
        }
        if (cursorVisible) {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }
    }


}
