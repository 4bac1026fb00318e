/*
 * Tests the weapon store through input lines such as "Kit2.Purchase", "Kit2.Equip" and
 * "Store.Slide 1", checking coins, kit state, the equipped weapon and the saved files. Purchases
 * need two presses: the first asks and the second confirms. The last test restarts the scene in
 * the same folder to check recovery from the main file, then the backup.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : Play
{
    [Fact]
    public void Buying_asks_first_then_spends_the_price_and_saves()
    {
        Start(100);
        // The first press only asks, so the coins stay at 100 and Kit2 is not yet owned.
        Enter("Kit2.Purchase");
        Assert.Equal(100, Collector.GameComponent.gameData.coins);
        Assert.False(Find<WeaponStoreKit>("Kit2").isPurchased);

        Enter("Kit2.Purchase");
        // The second press confirms: 40 coins are spent (100 to 60), the data is saved, and the
        // "sword" entry is marked purchased.
        Assert.Equal(60, Collector.GameComponent.gameData.coins);
        Assert.True(Find<WeaponStoreKit>("Kit2").isPurchased);
        Assert.Equal(60, Saved().coins);
        Assert.True(Saved().weapon.Single(weapon => weapon.name == "sword").isPurchased);
    }

    [Fact]
    public void Too_few_coins_buys_nothing_and_opens_the_coins_store_after_the_blink()
    {
        Start();
        // With zero coins both presses buy nothing; the weapon store stays up for one second, then
        // gives way to the coins store.
        Enter("Kit2.Purchase", "Kit2.Purchase");
        Assert.False(Find<WeaponStoreKit>("Kit2").isPurchased);
        Assert.True(Collector.StoreComponent.weaponStore.gameObject.activeSelf);

        Enter("wait 1");
        Assert.False(Collector.StoreComponent.weaponStore.gameObject.activeSelf);
        Assert.True(Collector.StoreComponent.coinsStoreObject.activeSelf);
        Assert.Equal(0, Collector.GameComponent.gameData.coins);
    }

    [Fact]
    public void Sliding_selects_the_next_kit_and_equipping_arms_the_player()
    {
        Start();
        Enter("Store.Slide 1", "Kit2.Equip", "wait 1", "LeftArrow");
        Assert.Equal("grow", Find<WeaponStoreKit>("Kit2").animationComponent.playing);
        Assert.Equal("shrink", Find<WeaponStoreKit>("Kit1").animationComponent.playing);
        // One slide selects Kit2, moving the store to about x = -3 (to one decimal place), growing
        // Kit2 and shrinking Kit1.
        Assert.Equal(-3f, Collector.StoreComponent.weaponStore.storeTransform.localPosition.x, 1);

        Player_Animation_Manager manager = Collector.playerComponent.animationManager;
        GameObject sword = manager.currentWeapon;
        Assert.Equal("sword", sword.GetComponent<Weapon>().name);
        // With the sword equipped, LeftArrow plays the sword punch instead of the kung fu one.
        Assert.Equal("Sword_LeftPunch", manager.animationComponent.playing);

        Enter("Store.Slide 1", "Kit3.Equip");
        Assert.Equal("stick", manager.currentWeapon.GetComponent<Weapon>().name);
        // Equipping the stick destroys the sword object, which Unity's == null reports as null.
        Assert.True(sword == null);
    }

    [Fact]
    public void The_game_data_survives_a_restart_from_the_save_or_else_the_backup()
    {
        Start(100);
        Enter("Kit2.Purchase", "Kit2.Purchase");
        // The purchase wrote only the main file, so the backup is written here for the later
        // restarts.
        Collector.GameComponent.GameData_BackupGameData();

        Start();
        Assert.Equal(60, Collector.GameComponent.gameData.coins);
        Assert.True(Find<WeaponStoreKit>("Kit2").isPurchased);

        // With the main file gone, Awake falls back to the backup, which holds the same 60 coins.
        File.Delete(Path.Combine(folder, "gamedata.xml"));
        Start();
        Assert.Equal(60, Collector.GameComponent.gameData.coins);
        Assert.True(Find<WeaponStoreKit>("Kit2").isPurchased);

        // A truncated main file fails to parse, so the backup's 60 wins over the 10 written here.
        File.WriteAllText(Path.Combine(folder, "gamedata.xml"), "<GameData><coins>10");
        Start();
        Assert.Equal(60, Collector.GameComponent.gameData.coins);
    }
}
