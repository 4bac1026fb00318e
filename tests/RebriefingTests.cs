/*
 * Covers the screen after the player's death: the video reward, the prize box, the replay button
 * waiting for an interstitial ad, record and rank icons, and the share and no-ads buttons. Die
 * sets a known score and then kills the player with an enemy on the right and a LeftArrow punch.
 * Which ad paths open depends on the static UnityPlayer.loaded set; removing a type from it before
 * Die makes that ad unavailable.
 */
using com.unity3d.player;
using UnityEngine;
using Xunit;

public class RebriefingTests : Play
{
    private static Rebriefing Rebriefing
    {
        get { return Collector.GameplayComponent.rebriefing; }
    }

    private static void Die(int score = 0)
    {
        // The stretched beat keeps the scene to the single enemy that Die places.
        Collector.GameplayComponent.intervalOfBeat = 1000;
        Player.score = score;
        Coming(1, 4);
        Enter("LeftArrow");
    }

    [Fact]
    public void The_video_pays_its_coins_one_by_one_then_the_prize_is_offered_instead()
    {
        Start();
        Die();
        // PROCEED shows the video; after half a second the coins have only partly arrived, between
        // 1 and 19.
        Enter("videoButton.OnMouseUpAsButton", "AndroidDialog.Answer PROCEED", "wait 0.5");
        Assert.InRange(Collector.GameComponent.gameData.coins, 1, 19);

        Enter("wait 1.5");
        // After two seconds all 20 coins, the default amountOfCoinsForVideo, are in memory and in
        // both the main and backup files.
        Assert.Equal(20, Collector.GameComponent.gameData.coins);
        Assert.Equal(20, Saved().coins);
        Assert.Equal(20, Saved("gamedata_backup.xml").coins);
        Assert.False(Rebriefing.videoButton.activeSelf);
        // showAds removes the type from loaded, so its presence here means the video was requested
        // again after it was shown.
        Assert.Contains((int)eMyAdsTypes.VIDEO, UnityPlayer.loaded);

        Enter("replayButton.OnMouseUpAsButton", "wait 0.1");
        Die();
        Assert.False(Rebriefing.videoButton.activeSelf);
        // On the next death the video is no longer offered and the prize button takes its place.
        Assert.True(Rebriefing.prizeButton.activeSelf);
    }

    [Fact]
    public void A_refused_video_offer_shows_no_video_and_pays_nothing()
    {
        Start();
        Die();
        Enter("videoButton.OnMouseUpAsButton", "AndroidDialog.Answer DECLINE", "wait 2");
        Assert.Equal(0, Collector.GameComponent.gameData.coins);
        // Declining shows nothing, so the video stays loaded and its button stays visible.
        Assert.Contains((int)eMyAdsTypes.VIDEO, UnityPlayer.loaded);
        Assert.True(Rebriefing.videoButton.activeSelf);
    }

    [Fact]
    public void The_prize_opens_after_its_touches_and_replay_keeps_its_coins()
    {
        Start();
        // Without a loaded video the video button stays hidden, leaving only the prize path.
        UnityPlayer.loaded.Remove((int)eMyAdsTypes.VIDEO);
        Die();
        Assert.False(Rebriefing.videoButton.activeSelf);
        Enter("prizeButton.OnMouseUpAsButton", "wait 1.5");
        // Five touches on the prize animation open the box and pay out 20 coins.
        for (int i = 0; i < 5; i++)
        {
            Enter("prizeAnimation.OnMouseUpAsButton");
        }
        Enter("wait 1");
        Assert.Equal(20, Collector.GameComponent.gameData.coins);
        Assert.True(Rebriefing.isPrizeOpened);
        Assert.False(Rebriefing.coinsInBox.activeSelf);
        Assert.False(Rebriefing.prizeButton.activeSelf);

        Gameplay before = Collector.GameplayComponent;
        Enter("replayButton.OnMouseUpAsButton", "wait 0.1");
        // Replay creates a new Gameplay component, while the coins carry over.
        Assert.NotSame(before, Collector.GameplayComponent);
        Assert.Equal(GameState.Gameplay, Collector.GameplayComponent.gameState);
        Assert.Equal(20, Collector.GameComponent.gameData.coins);
    }

    [Fact]
    public void The_replay_button_waits_for_a_shown_interstitial_and_not_for_a_missing_one()
    {
        Start();
        Die();
        // The replay button is inactive at death and for 0.4 seconds after being pressed, while
        // the interstitial shows, then active by 0.7 seconds.
        Assert.True(Rebriefing.replayButton.isInactive);
        Enter("replayButton.OnMouseUpAsButton", "wait 0.4");
        Assert.True(Rebriefing.replayButton.isInactive);
        Enter("wait 0.3");
        Assert.False(Rebriefing.replayButton.isInactive);
        Assert.False(Rebriefing.ads_black_screen.gameObject.activeSelf);

        Start();
        // With no interstitial loaded, replay becomes active straight after death.
        UnityPlayer.loaded.Remove((int)eMyAdsTypes.INTERSTIAL);
        Die();
        Assert.False(Rebriefing.replayButton.isInactive);
    }

    [Fact]
    public void A_record_shows_the_cup_and_a_new_rank_the_star()
    {
        Start();
        Die(25);
        // A first score of 25 sets a record: KubokIcon and AchievementIcon show, and the saved
        // rank becomes 1.
        Assert.True(Rebriefing.KubokIcon.activeSelf);
        Assert.True(Rebriefing.AchievementIcon.activeSelf);
        Assert.Equal(25, Saved().highscore);
        Assert.Equal(1, Saved().rank);

        Enter("wait 2", "replayButton.OnMouseUpAsButton", "wait 0.1");
        // A score of 10 is below the highscore of 25, so neither icon shows.
        Die(10);
        Assert.False(Rebriefing.KubokIcon.activeSelf);
        Assert.False(Rebriefing.AchievementIcon.activeSelf);

        Enter("wait 2", "replayButton.OnMouseUpAsButton", "wait 0.1");
        // A score of 120 reaches saved rank 5 and shows BigAchievementIcon.
        Die(120);
        Assert.True(Rebriefing.BigAchievementIcon.activeSelf);
        Assert.Equal(5, Saved().rank);
    }

    [Fact]
    public void The_share_and_no_ads_buttons_play_their_parts()
    {
        Start();
        Die();
        // Share opens the twitter share object and hides its own button; minimize reverses that.
        Enter("shareButton.OnMouseUpAsButton", "wait 0.2");
        Assert.True(Rebriefing.android_share_twitter.gameObject.activeSelf);
        Assert.False(Rebriefing.shareButton.gameObject.activeSelf);

        Enter("shareMinimizeButton.OnMouseUpAsButton", "wait 0.2");
        Assert.False(Rebriefing.nativeShareButton.gameObject.activeSelf);
        Assert.True(Rebriefing.shareButton.gameObject.activeSelf);

        // After a further 0.3 seconds, the no-ads button plays its "popdown" animation.
        Enter("wait 0.3", "noAdsButtonPivot.OnMouseUpAsButton");
        Assert.Equal("popdown", Rebriefing.noAdsAnimationComponent.playing);
    }
}
