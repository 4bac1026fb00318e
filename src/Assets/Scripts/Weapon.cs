/*
 * Per-weapon settings read by other components: a display name, fight mode, sound, trail texture,
 * store flags and the model to show. In the editor a small black wire sphere marks the weapon's
 * position.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    /// <summary>
    /// Declaring this field hides the inherited object name, so code reading name through a Weapon
    /// reference, such as Weapon_Storage.GetWeaponByName, gets this inspector value rather than the
    /// GameObject's name.
    /// </summary>
    public string name;
    public FightMode fightMode;
    public WeaponSound weaponSound;
    public Texture2D trailTexture;
    public bool tweakInStore;
    public bool flipXscale;
    public bool flipYscale;
    public bool flipZscale;
    public GameObject model;

    //-----------------------------------------
    // Monobehaviour's Methods
    //-----------------------------------------
    void OnDrawGizmos()
    {
        Gizmos.color = Color.black;
        Gizmos.DrawWireSphere(transform.position, 0.1f);
    }

    //-------------------------------
    // Public methods
    //-------------------------------
    public void TweakForStore()
    {
        Debug.Log("tweak for store");
        int additionalScaleX;
        if (flipXscale)
        {
            additionalScaleX = -1;
        }
        else
        {
            additionalScaleX = 1;
        }

        int additionalScaleY;
        if (flipYscale)
        {
            additionalScaleY = -1;
        }
        else
        {
            additionalScaleY = 1;
        }

        int additionalScaleZ;
        if (flipZscale)
        {
            additionalScaleZ = -1;
        }
        else
        {
            additionalScaleZ = 1;
        }

        model.transform.localScale = new Vector3(model.transform.localScale.x * additionalScaleX,
            model.transform.localScale.y * additionalScaleY,
            model.transform.localScale.z * additionalScaleZ);
    }
}
