/*
 * Drives combat through the Play harness: input and wait lines advance the scene, then the tests
 * inspect the player, the enemies and the gameplay state. Enemies are placed by hand with Coming,
 * which wakes an idle enemy on one side and walks it a set number of moves. StartWithoutBeat
 * stretches the beat interval to 1000 so the fight stays as each test sets it up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : Play
{
    private void StartWithoutBeat()
    {
        Start();
        Collector.GameplayComponent.intervalOfBeat = 1000;
        Enter("wait 1");
    }

    [Fact]
    public void A_punch_on_the_side_of_a_swinging_enemy_lands_and_the_enemy_falls_then_sleeps()
    {
        Start();
        Enter("wait 3");
        // Single requires exactly one enemy to be swinging after three seconds; any other count
        // fails the test here.
        Enemies enemy = Collector.GameplayComponent.enemies.Single(e => e.GetSwingState());
        // A bonus of -1 selects no bonus, so the landed punch counts as a plain hit worth 1 point.
        enemy.bonus = -1;
        Collector.GameplayComponent.intervalOfBeat = 1000;

        // An enemy with Direction 1 is met with LeftArrow, any other direction with RightArrow.
        Enter(enemy.Direction == 1 ? "LeftArrow" : "RightArrow", "wait 0.1");
        Assert.Equal(1, Player.score);
        Assert.False(Player.isDead);
        Assert.StartsWith("fall", enemy.characterController.gameObject.GetComponent<Animation>().playing);

        Enter("wait 1");
        Assert.False(enemy.characterController.gameObject.activeSelf);
    }

    [Fact]
    public void A_punch_on_the_other_side_or_the_adrenalin_running_out_kills()
    {
        StartWithoutBeat();
        // The enemy wakes at x = 5 facing -1 and moves four times; punching left hits the wrong
        // side, so the player dies and the game moves to Rebriefing.
        Coming(1, 4);
        Enter("LeftArrow");
        Assert.True(Player.isDead);
        Assert.Equal("Fall", Player.animationManager.animationComponent.playing);
        Assert.Equal(GameState.Rebriefing, Collector.GameplayComponent.gameState);

        StartWithoutBeat();
        Coming(-1, 4);
        Enter("wait 1");
        Assert.False(Player.isDead);
        // Here no punch is thrown: emptying stamina alone kills the player within 0.1 seconds.
        Player.stamina = 0;
        Enter("wait 0.1");
        Assert.True(Player.isDead);
        Assert.Equal(GameState.Rebriefing, Collector.GameplayComponent.gameState);
    }

    [Fact]
    public void A_bonus_enemy_shows_its_colour_and_its_bonus_applies_when_punched()
    {
        StartWithoutBeat();
        Collector.BonusComponent.chance = 1;
        Enemies shown = Coming(-1, 0);
        Assert.True(shown.characterController.cycle.gameObject.activeSelf);
        // Bonus indices 0, 1 and 2 map to red, yellow and blue on the enemy's colour cycle.
        Assert.Equal(new[] { Color.red, Color.yellow, Color.blue }[shown.bonus], shown.characterController.cycle.color);

        // Stamina starts at half so each bonus punch can be seen restoring it to 1.
        Player.stamina = 0.5f;
        for (int bonus = 0; bonus < 3; bonus++)
        {
            Coming(-1, 4).bonus = bonus;
            Enter("LeftArrow");
            // The score accumulates over the loop: 1 after bonus 0, 3 after bonus 1, 5 after bonus
            // 2.
            Assert.Equal(new[] { 1, 3, 5 }[bonus], Player.score);
            Assert.Equal(1f, Player.stamina);
        }

        float stamina = Player.stamina;
        // After the bonus punches, stamina must not drop over the next two seconds.
        Enter("wait 2");
        Assert.Equal(stamina, Player.stamina);
    }

    [Fact]
    public void The_falling_player_knocks_a_near_enemy_down()
    {
        StartWithoutBeat();
        Coming(1, 4);
        Enemies walking = Coming(-1, 3);
        // The right-hand enemy kills the player on LeftArrow; the falling body slides past x = -2
        // and knocks down the left-hand enemy at three moves.
        Enter("wait 0.5", "LeftArrow", "wait 1");
        Assert.True(Player.transform.position.x < -2);
        Assert.StartsWith("fall", walking.characterController.gameObject.GetComponent<Animation>().playing);
    }

    [Fact]
    public void The_test_keys_drive_the_animation_manager()
    {
        Start();
        Player_Animation_Manager manager = Player.animationManager;
        // A, D and Space map to left punch, right punch and fall.
        string[] played = new[] { "A", "D", "Space" }.Select(key => { Enter(key); return manager.animationComponent.playing; }).ToArray();
        Assert.Equal(new[] { "KungFu_LeftPunch", "KungFu_RightPunch", "Fall" }, played);

        // Alpha1 to Alpha3 equip sword, stick and nunchaku, leaving the manager in KungFuAdvanced
        // mode.
        string[] held = new[] { "Alpha1", "Alpha2", "Alpha3" }.Select(key => { Enter(key); return manager.currentWeapon.GetComponent<Weapon>().name; }).ToArray();
        Assert.Equal(new[] { "sword", "stick", "nunchaku" }, held);
        Assert.Equal(FightMode.KungFuAdvanced, manager.fightMode);
    }

    [Fact]
    public void The_enemy_body_is_gone_after_200_frames()
    {
        Start();
        // The enemy body must still exist at 3.3 seconds and be gone 0.05 seconds later.
        Enter("wait 3.3");
        Assert.Contains(Engine.objects, go => go.name == "enemyBody");
        Enter("wait 0.05");
        Assert.DoesNotContain(Engine.objects, go => go.name == "enemyBody");
    }
}
