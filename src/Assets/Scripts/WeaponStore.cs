/*
 * Holds the store and back button transforms; PositionStore sets the store's world position, while
 * PositionBackButton sets the button's position relative to its parent.
 */
using UnityEngine;

public class WeaponStore : MonoBehaviour
{
    public Transform storeTransform;
    public Transform backButtonTransform;
    public WeaponStore() 
    {
    }

    void Start()
    {
    }

    //-------------------------------
    // Public methods
    //-------------------------------
    public void PositionStore(Vector3 position)
    {
        storeTransform.position = position;
    }

    public void PositionBackButton(Vector3 position)
    {
        backButtonTransform.localPosition = position;
    }

    void Update()
    {

    }   
}
