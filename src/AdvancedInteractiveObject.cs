/*
 * Base class for scene objects that respond when an interactor triggers them.
 */
using UnityEngine;

public abstract class AdvancedInteractiveObject : MonoBehaviour
{
    public abstract void Interact(GameObject interactor);
}
