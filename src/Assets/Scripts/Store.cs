/*
 * Runs the weapon shop. Start gives each kit its index as id, initializes it, adjusts the store
 * copy of flagged weapons, then selects the current kit. Update slides the strip so the selected
 * kit comes to x 0. Slide moves the selection within the kit range. EquipWeapon hands the player
 * the named weapon from storage.
 */
using UnityEngine;

public class Store : MonoBehaviour
{
    public GameObject coinsHighlightObject;
    public WeaponStoreKit[] kits;
    public WeaponStore weaponStore;
    public GameObject coinsStoreObject;

    private int indexOfSelectedKit;

    //-----------------------------------------
    // Monobehaviour's Methods
    //-----------------------------------------
    void Awake()
    {
        Collector.StoreComponent = this;
    }

    void Start()
    {
        for (int i = 0; i < kits.Length; i++)
        {
            kits[i].SetID(i);
            kits[i].Initialize();

            Weapon weapon = kits[i].weaponModel.GetComponent<Weapon>();
            if (weapon != null && weapon.tweakInStore)
            {
                weapon.TweakForStore();
            }
        }

        kits[indexOfSelectedKit].Select();
    }

    void Update()
    {
        // With kit index 2 and a width of 3, the target is x -6, which brings kit 3, at local x 6,
        // to x 0.
        Vector3 target = new Vector3(-indexOfSelectedKit * kits[indexOfSelectedKit].bounds.x, 0, 0);
        weaponStore.PositionStore(Workman.chaseSmoothX(weaponStore.storeTransform.position, target));
    }

    //-------------------------------
    // Public methods
    //-------------------------------
    public void Slide(int direction)
    {
        int index = indexOfSelectedKit + direction;
        // Moving past either end is ignored, so at index 0 a direction of -1 does nothing.
        if (index < 0 || index >= kits.Length)
        {
            return;
        }

        kits[indexOfSelectedKit].Deselect();
        indexOfSelectedKit = index;
        kits[indexOfSelectedKit].Select();
    }

    public void EquipWeapon(string weaponName, int id)
    {
        Collector.playerComponent.animationManager.EquipWeapon(Collector.weaponStorage.GetWeaponByName(weaponName));
    }

    public void Close_Weapon_Store()
    {
        weaponStore.gameObject.SetActive(false);
    }

    public void Coins_Store_Open()
    {
        coinsStoreObject.SetActive(true);
    }
}
