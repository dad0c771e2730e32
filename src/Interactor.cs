/*
 * When the interaction key is pressed, casts a ray forward up to range. If the first collider hit
 * has an AdvancedInteractiveObject, calls its Interact with this GameObject, so anything nearer
 * blocks it.
 */
using UnityEngine;

public class Interactor : MonoBehaviour
{
    public float range;
    public KeyCode interactionKey;

    private void Update()
    {
        if (Input.GetKeyDown(interactionKey))
        {
            RaycastHit hit;
            if(Physics.Raycast(transform.position, transform.forward, out hit, range))
            {
                if (hit.collider.gameObject.GetComponent<AdvancedInteractiveObject>() != null)
                {
                    hit.collider.gameObject.GetComponent<AdvancedInteractiveObject>().Interact(this.gameObject);

                }
            }
        }
    }
}
