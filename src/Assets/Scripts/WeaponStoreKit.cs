/*
 * One weapon slot in the sliding weapon store. On its first Initialize it takes its locked and
 * purchased flags from the shared game data, adding an entry for itself if none matches its name.
 * The store then drives it through Select and Deselect, which show the buy or equip button for its
 * state. Buying takes two taps while coins suffice: the first starts a pulsing confirmation, and
 * the second marks the entry purchased, spends the price, saves and flashes a fading white
 * highlight. With too few coins, the coin display blinks and the weapon store is swapped for the
 * coin store.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeaponStoreKit : MonoBehaviour, INTERFACE_SlidingStoreItem
{
    // Own vars
    public string weaponName;
    /// <summary>
    /// The price in coins; Purchase compares it with the player's coins, and Initialize shows it
    /// prefixed with "@".
    /// </summary>
    public int coinPrise;
    public Vector2 bounds;
    /// <summary>
    /// These start from inspector values and are replaced by the game data entry with a matching
    /// name, except for "kungfu", which never reads game data.
    /// </summary>
    public bool isLocked;
    public bool isPurchased;

    // own refs
    public TextMesh priseText;
    public SpriteRenderer screenHighlight;
    public GameObject lockSprite;
    public Animation animationComponent;
    public GameObject lockModel;
    public GameObject weaponModel;
    public GameObject buyButtonObject;
    public GameObject equipButtonObject;
    public Animation confirmationPulsingAnimationComponent;
    public GameObject buyingHighlight;

    private bool isSelected;
    /// <summary>
    /// Set by the first Purchase tap so the second tap completes the purchase; Deselect clears it,
    /// so moving away cancels a pending confirmation.
    /// </summary>
    private bool isConfirmationActive;

    /// <summary>
    /// Its alpha drives the fade: ShowHighlightScreen sets it to 1 and Update lowers it each frame.
    /// </summary>
    private Color screenHighlightColor;

    private int id;

    /// <summary>
    /// Makes the game data read in Initialize happen once, so later calls only refresh the visuals.
    /// </summary>
    private bool isGameDataLoaded;


    // Internal
    void Start()
    {
    }

    private void WriteNewWeapon()
    {
        Debug.Log(name);
    }

    /// <summary>
    /// Matches entries by weaponName without stopping early, so if names repeat, the last match
    /// sets the flags.
    /// </summary>
    private void ReadGameData()
    {
        bool gameDataWeaponFound = false;
        foreach (StoreWeapon entry in Collector.GameComponent.gameData.weapon)
        {
            if (weaponName == entry.name)
            {
                isLocked = entry.isLocked;
                isPurchased = entry.isPurchased;
                gameDataWeaponFound = true;
            }
        }

        // With no match, the array is rebuilt one slot longer, so 3 entries become 4 with the new
        // entry at index 3. The new entry records the current inspector flags, and it is written
        // to disk only when something later saves the game data.
        if (!gameDataWeaponFound)
        {
            Debug.Log(name + " not found in gamedata");

            int entryCount = Collector.GameComponent.gameData.weapon.Length + 1;
            StoreWeapon[] weapons = new StoreWeapon[entryCount];
            Debug.Log(Collector.GameComponent.gameData.weapon.Length);
            Debug.Log(weapons.Length);

            for (int i = 0; i < Collector.GameComponent.gameData.weapon.Length; i++)
            {
                weapons[i] = Collector.GameComponent.gameData.weapon[i];
            }

            weapons[entryCount - 1] = new StoreWeapon();
            weapons[entryCount - 1].isLocked = isLocked;
            weapons[entryCount - 1].isPurchased = isPurchased;
            weapons[entryCount - 1].name = weaponName;

            Collector.GameComponent.gameData.weapon = weapons;

            foreach (StoreWeapon entry in Collector.GameComponent.gameData.weapon)
            {
                if (entry != null)
                {
                    Debug.Log(entry.name);
                }
                else
                {
                    Debug.Log(entry);
                }
            }
        }
    }

    /// <summary>
    /// Marks the first entry named weaponName as purchased, both locally and in game data, and
    /// returns true. If no entry matches, it returns false and changes nothing.
    /// </summary>
    public bool WriteGameData()
    {
        Debug.Log("Write Game Data");
        foreach (StoreWeapon entry in Collector.GameComponent.gameData.weapon)
        {
            if (weaponName == entry.name)
            {
                Debug.Log("Weapon found in GameData");
                isPurchased = true;
                entry.isPurchased = isPurchased;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// When selected, a locked slot shows no button, a purchased slot shows Equip, and an unlocked,
    /// unpurchased slot shows Buy with the lock sprite. When not selected, both buttons hide and
    /// the lock sprite hides only for locked or purchased slots; otherwise it keeps its current
    /// state.
    /// </summary>
    private void ShowCurrentButtons()
    {
        if (isSelected)
        {
            if(isLocked)
            {
                buyButtonObject.SetActive(false);
                equipButtonObject.SetActive(false);
                lockSprite.SetActive(false);
            }
            else if (isPurchased)
            {
                buyButtonObject.SetActive(false);
                equipButtonObject.SetActive(true);
                lockSprite.SetActive(false);
            }
            else
            {
                buyButtonObject.SetActive(true);
                equipButtonObject.SetActive(false);
                lockSprite.SetActive(true);
            }
        }
        else
        {
            if (isLocked || isPurchased)
            {
                lockSprite.SetActive(false);
            }
            buyButtonObject.SetActive(false);
            equipButtonObject.SetActive(false);
        }
    }

    void Update()
    {
        ScreenHighlightFadeout();
    }


    private void ScreenHighlightFadeout()
    {
        // Alpha falls by 2 per second, so a fade from 1 takes about 0.5 s, roughly 30 frames at 60
        // fps. Once alpha is at or below 0 this branch stops running until ShowHighlightScreen
        // resets it.
        if (screenHighlightColor.a > 0)
        {
            screenHighlightColor.a -= Time.deltaTime * 2;
            screenHighlight.color = screenHighlightColor;

            if(screenHighlightColor.a <= 0)
            {
                screenHighlight.gameObject.SetActive(false);
            }
        }
    }

    //-------------------------------
    // Inteface INTERFACE_SlidingStoreItem
    //-------------------------------    
    public void Select()
    {
        Collector.soundComponent.Play_Swipe();
        animationComponent.Play("grow");
        isSelected = true;
        ShowCurrentButtons();
    }

    public void Deselect()
    {
        animationComponent.Play("shrink");
        isSelected = false;
        ShowCurrentButtons();
        isConfirmationActive = false;
        confirmationPulsingAnimationComponent.Stop();
        buyingHighlight.SetActive(false);
    }

    /// <summary>
    /// Locked slots show the lock model in place of the weapon and hide every buying control.
    /// isSelected is reset before ShowCurrentButtons so the idle layout is shown.
    /// </summary>
    public void Initialize()
    {
        if (!isGameDataLoaded)
        {
            if (weaponName != "kungfu")
            {
                ReadGameData();
            }
            isGameDataLoaded = true;
        }

        animationComponent.Play("shrink");
        if (isLocked)
        {
            buyingHighlight.SetActive(false);
            buyButtonObject.SetActive(false);
            equipButtonObject.SetActive(false);
            weaponModel.SetActive(false);
            lockModel.SetActive(true);
        }
        else
        {
            weaponModel.SetActive(true);
            lockModel.SetActive(false);
        }
        
        isSelected = false;
        screenHighlight.gameObject.SetActive(false);
        ShowCurrentButtons();
        priseText.text = "@" + coinPrise.ToString();
    }

    public void SetID(int id)
    {
        this.id = id;
    }

    public void Purchase()
    {
        Collector.soundComponent.Play_Button();
        // Coins are checked on both taps, so if coins drop below the price between them, the
        // second tap goes to the not-enough-coins path.
        if (Collector.GameComponent.gameData.coins >= coinPrise)
        {
            if (!isConfirmationActive)
            {
                Confirmation();
            }
            else
            {
                CompletePurchasing();
            }            
        }
        else
        {
            Debug.Log("Not Enought Coins");
            OnNotEnoughtCoins();
        }
    }

    public void Confirmation()
    {
        isConfirmationActive = true;
        confirmationPulsingAnimationComponent.Play("pulsing");
        buyingHighlight.SetActive(true);
    }

    private void OnNotEnoughtCoins()
    {
        Collector.soundComponent.Play_No_Coins();
        StartCoroutine(NotEnoughtCoins_Coroutine());
    }

    /// <summary>
    /// Six toggles 0.06 s apart blink the coin highlight for about 0.36 s. It is then forced off,
    /// and after 0.2 s the weapon store closes and the coin store opens.
    /// </summary>
    IEnumerator NotEnoughtCoins_Coroutine()
    {
        int count = 0;
        while (count < 6)
        {
            count++;
            Collector.StoreComponent.coinsHighlightObject.SetActive(!Collector.StoreComponent.coinsHighlightObject.activeInHierarchy);
            yield return new WaitForSeconds(0.06f);
        }

        Collector.StoreComponent.coinsHighlightObject.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        Collector.StoreComponent.Close_Weapon_Store();
        Collector.StoreComponent.Coins_Store_Open();

        yield return null;
    }

    public void CompletePurchasing()
    {
        Collector.soundComponent.Play_Purchasing();
        // Nothing below runs unless a game data entry was marked purchased. The save comes after
        // that mark and after spending, so it stores both. Because the slot is still selected,
        // ShowCurrentButtons now swaps Buy for Equip.
        if (WriteGameData())
        {
            MyAdsManager.Instance.ShowAds(eMyAdsTypes.INTERSTIAL);
            Collector.GameComponent.GameData_Spend_Coins(coinPrise);
            Collector.GameComponent.GameData_SaveGameData();
            isConfirmationActive = false;
            confirmationPulsingAnimationComponent.Stop();
            buyingHighlight.SetActive(false);
            ShowHighlightScreen();
            ShowCurrentButtons();
        }
    }

    public void Equip()
    {
        Collector.soundComponent.Play_Button();
        // Passes the slot index received through SetID along with the name.
        Collector.StoreComponent.EquipWeapon(weaponName, id);
    }
    //-------------------------------

    //-------------------------------
    // Public methods
    //-------------------------------
    public void ShowHighlightScreen()
    {
        screenHighlightColor = new Color(1, 1, 1, 1);
        screenHighlight.gameObject.SetActive(true);
        screenHighlight.color = screenHighlightColor;
    }
    //-------------------------------

    //-----------------------------------------
    // Gizmos 
    //-----------------------------------------    
    void OnDrawGizmos()
    {
        // Draws the slot's bounds as a wire box at z 0 in the editor.
        Gizmos.DrawWireCube(transform.position, new Vector3(bounds.x, bounds.y, 0));
    }
}
