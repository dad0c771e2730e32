/*
 * One clickable inventory slot that moves items in two clicks. The first click on a filled slot
 * becomes the menu's selection and its icon becomes the cursor. The second click exchanges the two
 * slots' contents through the inventory and then reopens the menu to redraw it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AdvancedItemMenuSlot : MonoBehaviour
{
    // Start is called before the first frame update
    public int slotIndex;
    public AdvancedItem item;
    public Button button;
    public Image imagen;
    public bool principal;
    public AdvancedItemMenu menu;


    void Start()
    {
        

    }


    public void iniciar() {

        button = gameObject.GetComponent<Button>();
        // Open calls iniciar on every redraw, so the old listeners are removed first to keep one
        // click from running OnClick several times.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(OnClick);
        imagen = gameObject.GetComponent<Image>();
        if (item != null)
        {

            imagen.sprite = item.icon;

        }

        else
        {
            imagen.sprite = null;
        }

    }

    public void OnClick()
    {
        if (menu.selectedItem == null)
        {
            if (item != null)
            {
                print("Seleccionado");
                menu.selectedItem = this;
                Cursor.SetCursor(item.icon.texture, Vector2.zero, CursorMode.Auto);
            }
        }
        else
        {
            if (!principal)
            {
                if (!menu.selectedItem.principal)
                {


                    // Swap between two stored slots: if selected slot 2 holds A and clicked slot 5
                    // holds B, the result is slot 2 = B and slot 5 = A.
                    menu.inventory.AddItemToInventory(menu.selectedItem.slotIndex, item);
                    menu.inventory.AddItemToInventory(slotIndex, menu.selectedItem.item);
                    menu.selectedItem = null;
                    
                }
                else
                {
                    menu.inventory.AddItemToInventory(slotIndex, menu.selectedItem.item);
                    // The equipped item moves into this slot, and this slot's item, which may be
                    // null, becomes the equipped one.
                    menu.inventory.AddItemToPrincipal(item);
                    menu.selectedItem = null;
                }
            }
            else
            {
                if (!menu.selectedItem.principal)
                {
                    // The equipped item goes back into the selected stored slot before the
                    // selected item is equipped.
                    menu.inventory.AddItemToInventory(menu.selectedItem.slotIndex, item);
                }
                menu.inventory.AddItemToPrincipal(menu.selectedItem.item);
                menu.selectedItem = null;
            }
            menu.Open();
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);


        }

    }
}
