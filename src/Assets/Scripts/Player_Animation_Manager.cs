/*
 * Plays clips named after the current fight mode, so KungFu plays "KungFu_LeftPunch". It swaps the
 * held weapon under weaponPivot and takes the fight mode from the new weapon.
 */
using UnityEngine;

public class Player_Animation_Manager : MonoBehaviour
{
    public Animation animationComponent;
    public Transform weaponPivot;
    public FightMode fightMode;
    public GameObject currentWeapon;

    //-------------------------------
    // Public methods
    //-------------------------------
    public void LeftPunch()
    {
        animationComponent.Play(fightMode + "_LeftPunch");
    }

    public void RightPunch()
    {
        animationComponent.Play(fightMode + "_RightPunch");
    }

    public void Fall()
    {
        animationComponent.Play("Fall");
    }

    public void EquipWeapon(GameObject weapon)
    {
        if (currentWeapon != null)
        {
            // The previous copy is destroyed first, so only one weapon hangs from the pivot.
            Destroy(currentWeapon);
        }

        // The copy is placed at the pivot and then parented to it, so it follows the pivot
        // afterwards.
        currentWeapon = Instantiate(weapon, weaponPivot.position, Quaternion.identity);
        currentWeapon.transform.SetParent(weaponPivot);
        fightMode = currentWeapon.GetComponent<Weapon>().fightMode;
    }
}
