/*
 * Holds score and stamina. Update counts down the combo and freeze timers and drains stamina over
 * time unless freeze is running. Procedure_Of_Rules scores a hit and refills some stamina.
 * Initiate_Player_Death stops all that and slides the player toward a point beside where it fell.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public Player_Animation_Manager animationManager;
    public int score;
    public float stamina = 1f;
    public float staminaDrainPerSecond = 0.1f;
    public float staminaPerPunch = 0.1f;
    public float bonusDuration = 5f;
    public float slideDistance = 3f;
    public bool isDead;
    public int directionOfFall;

    private float timerOfCombo;
    private float timerOfFreeze;
    private Vector3 positionOfFall;

    //-----------------------------------------
    // Monobehaviour's Methods
    //-----------------------------------------
    void Awake()
    {
        Collector.playerComponent = this;
    }

    void Update()
    {
        if (isDead)
        {
            transform.position = Workman.chaseSmoothX(transform.position, positionOfFall);
            return;
        }

        // The timers may go below zero; only whether they are above zero matters.
        timerOfCombo -= Time.deltaTime;
        timerOfFreeze -= Time.deltaTime;
        if (timerOfFreeze <= 0)
        {
            // At 0.1 per second, full stamina empties after 10 s without hits, and it never drops
            // below 0.
            stamina = Mathf.Max(0, stamina - staminaDrainPerSecond * Time.deltaTime);
        }
    }

    //-------------------------------
    // Public methods
    //-------------------------------
    public void Procedure_Of_Rules()
    {
        // A hit scores 2 while the combo timer runs and 1 otherwise; the stamina added is capped
        // at 1.
        score += timerOfCombo > 0 ? 2 : 1;
        stamina = Mathf.Min(1f, stamina + staminaPerPunch);
    }

    public void Start_Bonus_StaminaAdd()
    {
        stamina = 1f;
    }

    public void Start_Bonus_StaminaFreeze()
    {
        timerOfFreeze = bonusDuration;
    }

    public void Start_Bonus_Combo()
    {
        timerOfCombo = bonusDuration;
    }

    public void Initiate_Player_Death(int direction)
    {
        isDead = true;
        directionOfFall = direction;
        animationManager.Fall();
        // From x 0 with direction -1, the target is x -3, which Update approaches each frame.
        positionOfFall = transform.position + new Vector3(direction * slideDistance, 0, 0);
    }
}
