/*
 * Registers itself and plays clips on request through one AudioSource. Each Play method fires a
 * single clip with PlayOneShot, so overlapping calls mix rather than cut each other off.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    /// <summary>
    /// Every clip goes through this one source, so its volume and position apply to all of them.
    /// </summary>
    public AudioSource audioSource;
    public AudioClip swipeSound;
    public AudioClip buttonSound;
    public AudioClip noCoinsSound;
    public AudioClip purchasingSound;
    public AudioClip coinGetSound;
    public AudioClip achievementSound;
    public AudioClip prizeFallingSound;
    public AudioClip coinCountingSound;
    public AudioClip bonusComboSound;
    public AudioClip bonusAdrenalinSound;
    public AudioClip bonusFreezeSound;

    //-----------------------------------------
    // Monobehaviour's Methods
    //-----------------------------------------
    void Awake()
    {
        Collector.soundComponent = this;
    }

    //-------------------------------
    // Public methods
    //-------------------------------
    public void Play_Swipe()
    {
        audioSource.PlayOneShot(swipeSound);
    }

    public void Play_Button()
    {
        audioSource.PlayOneShot(buttonSound);
    }

    public void Play_No_Coins()
    {
        audioSource.PlayOneShot(noCoinsSound);
    }

    public void Play_Purchasing()
    {
        audioSource.PlayOneShot(purchasingSound);
    }

    public void Play_Coin_Get()
    {
        audioSource.PlayOneShot(coinGetSound);
    }

    public void Play_Achievement()
    {
        audioSource.PlayOneShot(achievementSound);
    }

    public void Play_Prize_Falling()
    {
        audioSource.PlayOneShot(prizeFallingSound);
    }

    public void Play_Coin_Counting()
    {
        audioSource.PlayOneShot(coinCountingSound);
    }

    public void Play_Bonus_Combo()
    {
        audioSource.PlayOneShot(bonusComboSound);
    }

    public void Play_Bonus_Adrenalin()
    {
        audioSource.PlayOneShot(bonusAdrenalinSound);
    }

    public void Play_Bonus_Freeze()
    {
        audioSource.PlayOneShot(bonusFreezeSound);
    }
}
