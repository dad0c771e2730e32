/*
 * A pickable item. Interacting with it hands it to the interactor's AdvancedItemInventory, when
 * there is one, and that inventory decides where it goes. Equip shows the item and attaches it to
 * a hand object.
 */
using UnityEngine;

public class AdvancedItem : AdvancedInteractiveObject
{
    public string itemName = "Item";
    public Sprite icon;

    public override void Interact(GameObject interactor)
    {

        AdvancedItemInventory playerInventory = interactor.GetComponent<AdvancedItemInventory>();
        if (playerInventory != null)
        {
            pickUp(playerInventory);
        }
    }

    public void Equip(GameObject PlayerMano)
    {
        
        gameObject.SetActive(true);
        // Setting the parent keeps the item's world rotation, and the next line resets only its
        // position to the hand's pivot.
        gameObject.transform.parent = PlayerMano.transform;
        gameObject.transform.localPosition = Vector3.zero;

        
    }

    public void pickUp(AdvancedItemInventory player)
    {
        player.PickUpItem(this);


    }
}
