using UnityEngine;

public class AdvancedInventoryMenuController : MonoBehaviour
{
    public AdvancedItemMenu menuItems;
    public KeyCode tecla;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(tecla))
        {
            if (!menuItems.gameObject.activeSelf)
            {
                menuItems.Open();
            }
            else
            {
                menuItems.Close();
            }
        }
    }
}
