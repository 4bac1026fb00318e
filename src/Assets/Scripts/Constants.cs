/*
 * Declares the service contracts the game codes against (ads, billing, cloud save, game services,
 * sliding store items) and the shared enums for game state, input state, language, products, coin
 * packs, weapons, aspect ratios and ad types.
 */
using UnityEngine;

/// <summary>
/// Ad readiness is polled through the Is_ methods, while completion reaches the game through the
/// two Callback_ methods an implementation calls.
/// </summary>
public interface IAds
{
    bool Is_Video_Loaded();
    bool Is_Interstitial_Ready();
    bool Is_Ads_Initialized();

    void Play_Video();
    void Show_Interstitial();

    // Callbacks

    void Callback_Video_Loading_Complete();
    void Callback_Video_Watched();

    void Init();
}

/// <summary>
/// Each purchasable content pack has its own purchase method, while coin packs share one purchase,
/// consume and price method keyed by CoinPack.
/// </summary>
public interface INTERFACE_Billing 
{
    void Activate();
    void Restore_Purchases();
    void Message_Deferred(string title, string message);
    void Message_Purchasing_Failed(string title, string message);

    void Purchase_WWII();
    void Purchase_Prison();
    void Purchase_SWAT();
    void Purchase_Zombies();

    void Purchase_Ads();

    void Purchase_Coins(CoinPack pack);
    void Consume_Coins(CoinPack pack);

    float Get_Price();

    float Get_NoAds_Price();

    float Get_CoinPack_Price(CoinPack pack);
}

/// <summary>
/// Every Save_ method has a matching Load_ method; the Load_ methods return nothing, so loaded
/// values reach the game outside these signatures.
/// </summary>
public interface INTERFACE_Cloud
{
    void Initialize();

    void Save_Higscore(int value);
    void Save_Coins(int value);

    void Save_Rank_Bridge(int value);
    void Save_Rank_WWII(int value);
    void Save_Rank_Prison(int value);
    void Save_Rank_SWAT(int value);
    void Save_Rank_Zombies(int value);
    void Save_Rank_Haloween(int value);
    void Save_Rank_PPAP(int value);
    void Save_Rank_Tramp(int value);
    void Save_Rank_China(int value);

    void Save_Unlocking_WWII(bool isUnlocked);
    void Save_Unlocking_Prison(bool isUnlocked);
    void Save_Unlocking_SWAT(bool isUnlocked);
    void Save_Unlocking_Zombies(bool isUnlocked);
    void Save_Unlocking_Haloween(bool isUnlocked);
    void Save_Unlocking_PPAP(bool isUnlocked);
    void Save_Unlocking_Tramp(bool isUnlocked);
    void Save_Unlocking_China(bool isUnlocked);
    void Save_Unlocking_Ads(bool isUnlocked);

    void Load_Highscore();
    void Load_Coins();

    void Load_Rank_Bridge();
    void Load_Rank_WWII();
    void Load_Rank_Prison();
    void Load_Rank_SWAT();
    void Load_Rank_Zombies();
    void Load_Rank_Haloween();
    void Load_Rank_PPAP();
    void Load_Rank_Tramp();
    void Load_Rank_China();

    void Load_Unlocking_WWII();
    void Load_Unlocking_Prison();
    void Load_Unlocking_SWAT();
    void Load_Unlocking_Zombies();
    void Load_Unlocking_Haloween();
    void Load_Unlocking_PPAP();
    void Load_Unlocking_Tramp();
    void Load_Unlocking_China();
    void Load_Unlocking_Ads();

    string Get_Cloud_Name();
}

/// <summary>
/// Achievement_Rank takes a world id and a level, while each special achievement has its own
/// parameterless method.
/// </summary>
public interface INTERFACE_GameService
{
    void Initialize();

    void Authentificate();

    void Share(Texture2D image);

    void Leaderboard();
    void Post_Score(int score);

    void Achievements();

    void Achievement_Rank(int world_id, int level);

    void Achievement_Special_Bicurious();
    void Achievement_Special_Collection();    
    void Achievement_Special_Publisher();
    void Achievement_Special_MilitaryReporter();
    void Achievement_Special_BigStart();
    void Achievement_Special_KarateKid();
    void Achievement_Special_SuperHero();
    void Achievement_Special_RushFighter();
    void Achievement_Special_AlphaMale();
    void Achievement_Special_NotAHuman();
    void Achievement_Special_Phenomenon();

    string Message_OnLoggingFailed();
    string GetServiceName();

    void RateUs_Dialog();
}

/// <summary>
/// WeaponStoreKit implements this contract: SetID gives the item its slot index, Initialize
/// prepares it, and Select and Deselect switch it between highlighted and idle.
/// </summary>
public interface INTERFACE_SlidingStoreItem
{
    // interface methods
    void Select();
    void Deselect();
    void Initialize();
    void SetID(int id);
}

/// <summary>
/// The values 0 to 4 match InputState member for member, so a GameState cast to InputState keeps
/// its meaning.
/// </summary>
public enum GameState
{
    Store = 0,
    Gameplay = 1,
    Rebriefing = 2,
    Pause = 3,
    NoAdsDialog = 4
}

public enum SelectedLanguage
{
    English = 0,
    ChineseTraditional,
    EasyChinese,
    Spain,
    Portugeese,
    Russian,
    Japanese,
    Korean,
    French,
    German
}

/// <summary>
/// Adds None as 5, a value that has no GameState counterpart.
/// </summary>
public enum InputState
{
    Store = 0,
    Gameplay = 1,
    Rebriefing = 2,
    Pause = 3,
    NoAdsDialog = 4,
    None = 5
}

/// <summary>
/// Used as the key for coin pack purchase, consumption and price lookups in INTERFACE_Billing.
/// </summary>
public enum CoinPack
{
    Smallest = 0,
    Small,
    Medium,
    Big,
    Large
}

public enum Product
{
    WWII = 0,
    Prison,
    SWAT,
    Zombies,
    Ads
}

public enum WeaponSound
{
    Standart = 0,
    LightSaber
}

public enum FightMode
{
    KungFu = 0,
    KungFuAdvanced,
    Sword,
    Stick
}

/// <summary>
/// Members run from the widest ratio their names spell (16:9, about 1.78) to the narrowest (5:4,
/// 1.25).
/// </summary>
public enum DeviceAspectRatio
{
    ratio_16x9 = 0,
    ratio_71x40 = 1,
    ratio_17x10 = 2,
    ratio_5x3 = 3,
    ratio_16x10 = 4,
    ratio_3x2 = 5,
    ratio_4x3 = 6,
    ratio_5x4 = 7
}

/// <summary>
/// MyAdsManager passes these values to Android as plain ints and parses them back from strings, so
/// reordering members changes what crosses that boundary.
/// </summary>
public enum eMyAdsTypes
{
    VIDEO = 0,
    INTERSTIAL,
    BANNER
}
