/// <summary>
/// A static registry where scripts store themselves in Awake, so others can reach them directly; a
/// field stays null until its owner has woken.
/// </summary>
public class Collector
{
    public static Weapon_Storage weaponStorage;
    public static Game GameComponent;
    public static Store StoreComponent;
    public static Sound soundComponent;
    public static Gameplay GameplayComponent;
    public static Player playerComponent;
    public static AdsService adsServiceComponent;
    public static Bonus BonusComponent;
}
