/*
 * Runs a round. Start fills a fixed pool of enemies from the Enemy prefab and hides the banner.
 * While the state is Gameplay, Update moves enemies on a fixed beat and turns arrow presses into
 * punches; once the player is dead, enemies react to the fall instead. OnPlayerDeath switches to
 * Rebriefing, records highscore and rank, saves, shows ads and the end screen. The button methods
 * receive the rebriefing buttons' messages.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Gameplay : MonoBehaviour
{
    public Player playerComponent;
    public Rebriefing rebriefing;
    public GameState gameState;
    public Enemies[] enemies;
    public int amountOfEnemies = 6;
    public float intervalOfBeat = 0.7f;
    public float distanceOfAwake = 5f;
    public int pointsPerRank = 20;

    private GameObject enemyPrefab;
    /// <summary>
    /// Starts at 0, so the first Gameplay frame beats at once.
    /// </summary>
    private float timerOfBeat;

    //-----------------------------------------
    // Monobehaviour's Methods
    //-----------------------------------------
    void Awake()
    {
        Collector.GameplayComponent = this;
    }

    void Start()
    {
        Workman.loadPrefab(ref enemyPrefab, "Enemy");
        // The pool size is fixed here, and Beat reuses inactive enemies rather than creating new
        // ones.
        enemies = new Enemies[amountOfEnemies];
        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i] = new Enemies(enemyPrefab);
            enemies[i].CreateAnimatedMesh();
        }

        MyAdsManager.Instance.HideAds(eMyAdsTypes.BANNER);
        gameState = GameState.Gameplay;
    }

    void Update()
    {
        foreach (Enemies enemy in enemies)
        {
            enemy.Update();
        }

        if (gameState == GameState.Gameplay)
        {
            // With the 0.7 s interval at 60 frames per second, a beat comes about every 42 frames.
            // The timer is reset, not topped up, so overshoot is dropped.
            timerOfBeat -= Time.deltaTime;
            if (timerOfBeat <= 0)
            {
                timerOfBeat = intervalOfBeat;
                Beat();
            }

            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                playerComponent.animationManager.LeftPunch();
                Punch(-1);
            }

            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                playerComponent.animationManager.RightPunch();
                Punch(1);
            }

            if (playerComponent.stamina <= 0)
            {
                // With no stamina left, this runs every frame with direction 0 and the exhausted
                // flag, and each enemy's TryToPunch decides the outcome.
                Punch(0);
            }
        }
        else if (playerComponent.isDead)
        {
            // Outside Gameplay, enemies are only tested against the falling player, using its
            // position and fall direction.
            foreach (Enemies enemy in enemies)
            {
                enemy.CollisionsWithFallingPlayer(playerComponent.transform.position, playerComponent.directionOfFall);
            }
        }
    }

    void OnDrawGizmos()
    {
        foreach (Enemies enemy in enemies)
        {
            enemy.Draw();
        }
    }

    //-------------------------------
    // Public methods
    //-------------------------------
    public void OnPlayerDeath()
    {
        gameState = GameState.Rebriefing;
        GameData gameData = Collector.GameComponent.gameData;

        if (playerComponent.score > gameData.highscore)
        {
            gameData.highscore = playerComponent.score;
            StartCoroutine(rebriefing.ShowKubok_Coroutine());
        }

        // Rank is score divided by 20, capped at 5: a score of 47 gives rank 2, and 130 gives 6,
        // capped to 5.
        int rank = Mathf.Min(playerComponent.score / pointsPerRank, 5);
        if (rank > gameData.rank)
        {
            gameData.rank = rank;
            StartCoroutine(rebriefing.ShowAchievement_Coroutine(rank < 5));
        }

        Collector.GameComponent.GameData_SaveGameData();

        // The replay button stays inactive until the interstitial result reaches AdsService, which
        // starts the coroutine that releases it.
        rebriefing.replayButton.isInactive = true;
        rebriefing.isInterstitialVisible = true;
        rebriefing.ads_black_screen.gameObject.SetActive(true);
        MyAdsManager.Instance.ShowAds(eMyAdsTypes.INTERSTIAL);
        MyAdsManager.Instance.ShowAds(eMyAdsTypes.BANNER);

        rebriefing.isLineVisible = true;
        // When Line_Show returns false, the prize button is offered instead.
        if (!rebriefing.Line_Show())
        {
            rebriefing.prizeButton.SetActive(true);
        }

        StartCoroutine(rebriefing.Show_NoAds_Button_Coroutine());
    }

    public void Rebriefing_Present_Line_Hide()
    {
        rebriefing.Hide_Buttons();
    }

    //-------------------------------
    // Buttons
    //-------------------------------
    public void Video_Button()
    {
        if (rebriefing.isPrizeOrVideoEnabled)
        {
            MyAdsManager.Instance.ShowMessageBox("Watch a video to get " + Collector.GameComponent.amountOfCoinsForVideo + " coins?",
                () => MyAdsManager.Instance.ShowAds(eMyAdsTypes.VIDEO));
        }
    }

    public void Prize_Button()
    {
        if (rebriefing.isPrizeOrVideoEnabled)
        {
            StartCoroutine(rebriefing.Show_Prize_Coroutine());
        }
    }

    public void Prize_Touch()
    {
        if (rebriefing.isPrizeOpened)
        {
            return;
        }

        // Each tap spawns CoinsPerPrizeTouch coins and subtracts the same. With 10 left and 3 per
        // tap, taps leave 7, 4, 1 and -2, and the box opens on the fourth.
        for (int i = 0; i < rebriefing.CoinsPerPrizeTouch(); i++)
        {
            rebriefing.Create_Prize_Coin();
        }

        rebriefing.prizeCoinsLeft -= rebriefing.CoinsPerPrizeTouch();
        if (rebriefing.prizeCoinsLeft <= 0)
        {
            // Marking the box opened makes later taps return at the top.
            rebriefing.isPrizeOpened = true;
            rebriefing.coinsInBox.SetActive(false);
            Rebriefing_Present_Line_Hide();
        }
    }

    public void Share_Button()
    {
        StartCoroutine(rebriefing.Share_Buttons_Show_Coroutine());
    }

    public void Share_Minimize_Button()
    {
        StartCoroutine(rebriefing.Share_Buttons_Hide_Coroutine());
    }

    public void NoAds_Button()
    {
        rebriefing.NoAds_Button_Popdown();
    }

    public void Replay_Button()
    {
        // Saving before LoadScene(0) keeps this round's data through the reload.
        Collector.GameComponent.GameData_SaveGameData();
        SceneManager.LoadScene(0);
    }

    //-------------------------------
    // Internal
    //-------------------------------
    private void Beat()
    {
        foreach (Enemies enemy in enemies)
        {
            enemy.Move();
        }

        foreach (Enemies enemy in enemies)
        {
            if (!enemy.characterController.gameObject.activeSelf)
            {
                // Maps 0 to -1 and 1 to 1. The enemy wakes on the opposite side, so direction 1
                // places it at (-5, 0, 0).
                int direction = Random.Range(0, 2) * 2 - 1;
                enemy.Wakeup(new Vector3(-direction * distanceOfAwake, 0, 0), direction);
                // Returning after the first sleeping enemy wakes at most one enemy per beat.
                return;
            }
        }
    }

    private void Punch(int direction)
    {
        foreach (Enemies enemy in enemies)
        {
            // Checked per enemy, so once a punch leaves the player dead, the remaining enemies are
            // skipped.
            if (!playerComponent.isDead)
            {
                enemy.TryToPunch(direction, playerComponent.stamina <= 0);
            }
        }
    }
}
