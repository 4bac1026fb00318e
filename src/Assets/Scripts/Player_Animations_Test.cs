/*
 * Keyboard test harness for the player animation manager: A and D punch left and right, Space
 * triggers a fall, and keys 1 to 3 equip the three assigned weapon objects. Because GetKeyDown
 * fires only on the frame a key goes down, holding a key does not repeat its action. If several
 * keys go down in the same frame, they run in the order they are checked in Update.
 */
using UnityEngine;

public class Player_Animations_Test : MonoBehaviour 
{
    public Player_Animation_Manager playerAnimationManager;
    public GameObject weapon1;
    public GameObject weapon2;
    public GameObject weapon3;

    public Player_Animations_Test()
    {

    }

    // Use this for initialization
    void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(Input.GetKeyDown(KeyCode.A))
        {
            LeftPunch();
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            RightPunch();
        }

        if(Input.GetKeyDown(KeyCode.Space))
        {
            playerAnimationManager.Fall();
        }

        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            playerAnimationManager.EquipWeapon(weapon1);
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            playerAnimationManager.EquipWeapon(weapon2);
        }

        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            playerAnimationManager.EquipWeapon(weapon3);
        }
    }

    private void LeftPunch()
    {
        playerAnimationManager.LeftPunch();
    }

    private void RightPunch()
    {
        playerAnimationManager.RightPunch();
    }
}
