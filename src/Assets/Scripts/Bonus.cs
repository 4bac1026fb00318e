/*
 * Rolls for a bonus: with probability chance, 0.2 by default, it returns 0, 1 or 2, otherwise -1.
 */
using UnityEngine;

public class Bonus : MonoBehaviour
{
    public float chance = 0.2f;

    //-----------------------------------------
    // Monobehaviour's Methods
    //-----------------------------------------
    void Awake()
    {
        Collector.BonusComponent = this;
    }

    //-------------------------------
    // Public methods
    //-------------------------------
    public int Evaluate()
    {
        if (Random.Range(0f, 1f) >= chance)
        {
            return -1;
        }

        // The integer Range excludes its upper bound, so this gives 0, 1 or 2.
        return Random.Range(0, 3);
    }
}
