/*
 * A clickable area that, unless isInactive is set, sends its message by name to target when a
 * click is released over it.
 */
using UnityEngine;

public class Button2D : MonoBehaviour
{
    public bool isInactive;
    public GameObject target;
    public string message;

    //-----------------------------------------
    // Monobehaviour's Methods
    //-----------------------------------------
    void OnMouseUpAsButton()
    {
        if (!isInactive)
        {
            target.SendMessage(message);
        }
    }
}
