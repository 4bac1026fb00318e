/*
 * Drives an enemy's look: it tints and shows the cycle sprite red, yellow or blue, or hides it. On
 * respawn it shows one random skin and hides the rest.
 */
using UnityEngine;

public class EnemyCharacterController : MonoBehaviour
{
    public SpriteRenderer cycle;
    public GameObject[] skins;

    //-------------------------------
    // Public methods
    //-------------------------------
    public void ShowCycleRed()
    {
        ShowCycle(Color.red);
    }

    public void ShowCycleYellow()
    {
        ShowCycle(Color.yellow);
    }

    public void ShowCycleBlue()
    {
        ShowCycle(Color.blue);
    }

    public void HideCycle()
    {
        cycle.gameObject.SetActive(false);
    }

    public void OnRespawn()
    {
        // With two skins this picks 0 or 1, so exactly one skin ends up active.
        int indexOfSkin = Random.Range(0, skins.Length);
        for (int i = 0; i < skins.Length; i++)
        {
            skins[i].SetActive(i == indexOfSkin);
        }
    }

    private void ShowCycle(Color color)
    {
        cycle.color = color;
        cycle.gameObject.SetActive(true);
    }
}
