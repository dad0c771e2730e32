/*
 * A pen that takes the interactor's equipped item when its tag matches animalTag. The item is
 * added to the list and removed from the equipped spot, and every stored item is parented to the
 * pen and hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class corral : AdvancedInteractiveObject
{
    [SerializeField] string animalTag;
    [SerializeField] List<AdvancedItem> animals = new List<AdvancedItem>();

    public override void Interact(GameObject interactor)
    {
        AdvancedItemInventory playerInventory = interactor.GetComponent<AdvancedItemInventory>();
        if(playerInventory != null && playerInventory.getEquiped() != null && playerInventory.getEquiped().tag == animalTag)
        {
            animals.Add(playerInventory.getEquiped());
            playerInventory.AddItemToPrincipal(null);
            
            foreach (AdvancedItem item in animals)
            {
                item.transform.parent = this.transform;
                item.gameObject.SetActive(false);
                
            }
            
        }
    }
    
}
