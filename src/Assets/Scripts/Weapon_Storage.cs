/*
 * Scene registry of weapon objects that publishes itself as Collector.weaponStorage in Start, so
 * lookups through Collector work only after that Start has run.
 */
using UnityEngine;

public class Weapon_Storage : MonoBehaviour 
{
    // Scene stuff
    public GameObject[] weapon;

    public Weapon_Storage()
    {
    }

    // Use this for initialization
    void Start ()
    {
        Collector.weaponStorage = this;
    }

    //-------------------------------
    // Public methods
    //-------------------------------
    public GameObject GetWeaponByName(string name)
    {
        foreach (GameObject entry in weapon)
        {
            if (entry != null) 
            {
                Weapon weaponComponent = entry.GetComponent<Weapon>();
                if (weaponComponent.name == name)
                {
                    return entry;
                }
            }
        }

        return null;
        }
}
