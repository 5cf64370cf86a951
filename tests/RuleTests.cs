/*
 * Covers rules the job tests rely on but never reach: observer notification, the back key in each
 * state, unlock and rate-us conditions, single level endings, ad fallbacks, pause muting, tutorial
 * steps, chases, the storyboard and silenced analytics. Each fact boots its own prefs through
 * GameTest and sends the same host commands. Some call managers directly to reach paths that the
 * buttons do not. CompleteAtSpot finishes a level and waits a level-specific time for its ending.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, each on a path that no job test takes.
/// </summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Records each state passed to Notify, in order, so a fact can see which transitions reached
    /// this observer.
    /// </summary>
    class Listener : IObserver
    {
        public readonly List<GameState.State> heard = new List<GameState.State>();

        public void Notify(GameState.State state)
        {
            heard.Add(state);
        }
    }

    /// <summary>
    /// Completes the level at the player's activity spot and waits for the neighbour's own ending.
    /// </summary>
    static void CompleteAtSpot(float wait)
    {
        // The wait depends on the level: these facts use 6.5 seconds for levels 4 and 5 and 4.5
        // seconds for level 6.
        Run("move Player 10 0 0", "click Interact OnInteractBtnClick", "wait " + wait);
    }

    [Fact]
    public void GameManagerNotifiesOnlyObserversOfTheStateEnteredAndKeepsThePrevious()
    {
        Boot();
        Listener listener = new Listener();
        // Registered only for GAMEPLAY, the listener hears nothing on LEVELSELECTION and one entry
        // on GAMEPLAY. The previous state then reads LEVELSELECTION.
        GameManager.Instance.Register(listener, new[] { GameState.State.GAMEPLAY });
        GameManager.Instance.SetGameState(GameState.State.LEVELSELECTION);
        Assert.Empty(listener.heard);

        GameManager.Instance.SetGameState(GameState.State.GAMEPLAY);
        Assert.Equal(new[] { GameState.State.GAMEPLAY }, listener.heard);
        Assert.Equal(GameState.State.LEVELSELECTION, GameManager.Instance.GetPreviousState());
    }

    [Fact]
    public void BackKeyReturnsToThePreviousStateButNotWhileLoadingOrPlaying()
    {
        Boot("UnlockedLevels=3", "isTutorialFinished=1");
        // Escape steps back from level selection to the main menu. In LOADING and GAMEPLAY it
        // changes nothing and never quits.
        Run("click Play OnPlayBtnClick", "key Escape");
        Assert.Equal(GameState.State.MAINMENU, State);
        Assert.NotNull(Find("MainMenu"));

        Run("click Play OnPlayBtnClick", "click Level3 OnLevelBtnClick 3", "key Escape");
        Assert.Equal(GameState.State.LOADING, State);

        Run("click Play OnPlaybtnClick", "wait 0.2", "key Escape");
        Assert.Equal(GameState.State.GAMEPLAY, State);
        Assert.False(Application.quitRequested);
    }

    [Fact]
    public void ReplayingALowerLevelUnlocksNothing()
    {
        // With five levels unlocked, completing level 4 keeps the count at 5, both in memory and
        // in the file.
        Boot("UnlockedLevels=5", "isTutorialFinished=1");
        Run("wait 8");
        StartLevel(4);
        CompleteAtSpot(6.5f);
        Assert.NotNull(Find("LevelComplete"));
        Assert.Equal(5, UserPrefs.UnlockedLevels);
        Assert.Contains("UnlockedLevels=5", Saved());
    }

    [Fact]
    public void RateUsAsksOnEveryThirdLevelOnlyWhileNotRatedAndLaterContinues()
    {
        // Level 4 is not a multiple of three and asks nothing. Level 6 is, and asks while the game
        // is still unrated.
        Boot("UnlockedLevels=7", "isTutorialFinished=1");
        Run("wait 8");
        StartLevel(4);
        CompleteAtSpot(6.5f);
        Assert.Null(Find("RateUsConfirmation"));

        Run("click Home OnButtonClick Home", "wait 0.2");
        StartLevel(6);
        CompleteAtSpot(4.5f);
        Assert.NotNull(Find("RateUsConfirmation"));
        // Later closes the question without a rating, yet the level still counts as complete.
        Run("click RateUsLater OnButtonClick RateUsLater");
        Assert.Null(Find("RateUsConfirmation"));
        Assert.True(Variables.LevelComplete);
        Assert.False(UserPrefs.isRatesUS);

        // The flag is set in memory only and never saved. Replaying level 6 then skips the
        // question, so the in-memory value decides.
        UserPrefs.isRatesUS = true;
        Run("click CancelCategory CancelCategory", "click Restart OnButtonClick Restart", "wait 0.1", "click Play OnPlaybtnClick", "wait 0.2");
        CompleteAtSpot(4.5f);
        Assert.Null(Find("RateUsConfirmation"));
        Assert.True(Variables.LevelComplete);
    }

    [Fact]
    public void LevelEndRunsOnceAndNotWhileLoading()
    {
        Boot("UnlockedLevels=5", "isTutorialFinished=1");
        Run("wait 8");
        StartLevel(5);
        // Two direct LevelComplete calls still leave a single active Popup, so the ending runs
        // once. After Restart puts the game in LOADING, LevelFail changes nothing.
        LevelManager.Instance.LevelComplete();
        LevelManager.Instance.LevelComplete();
        Run("wait 0.1");
        Assert.Single(GameHost.ActiveObjects(), g => g.CompareTag("Popup"));

        Run("click Restart OnButtonClick Restart");
        LevelManager.Instance.LevelFail();
        Run("wait 0.1");
        Assert.False(Variables.LevelFail);
        Assert.Null(Find("LevelFail"));
    }

    [Fact]
    public void WithoutAVideoEvenLevelsPromoteTheCategoryAndOddLevelsTheOverallAd()
    {
        Boot("UnlockedLevels=5", "isTutorialFinished=1");
        // Nothing is waited for before the level starts. Completing even level 4 opens Category
        // with the category promotion, and odd level 5 after Next shows the overall one.
        StartLevel(4);
        LevelManager.Instance.LevelComplete();
        AdsManager ads = SingletonForScripts<AdsManager>.Instance;
        Assert.True(ads.Category.activeSelf);
        Assert.Equal("CrossPromotionCPCategory", ads.categoryImg.sprite.name);

        Run("click CancelCategory CancelCategory");
        Assert.False(ads.Category.activeSelf);
        Assert.NotNull(Find("LevelComplete"));
        Run("click Next OnButtonClick Next", "wait 0.1", "click Play OnPlaybtnClick", "wait 0.2");
        LevelManager.Instance.LevelComplete();
        Assert.Equal("CrossPromotionCPOverAll", ads.categoryImg.sprite.name);
    }

    [Fact]
    public void ARewardedVideoNotReadyLeadsToTheNoAdPopup()
    {
        Boot();
        // Without the wait, Video shows NoAdAvailable instead of the confirmation. Nothing unlocks
        // and the state stays MAINMENU.
        Run("click Explore OnExploreButtonClick", "click Video OnButtonClick Video");
        Assert.NotNull(Find("NoAdAvailable"));
        Assert.Null(Find("VideoAdConfirmation"));
        Assert.False(UserPrefs.isExploreModeUnlocked);
        Assert.Equal(GameState.State.MAINMENU, State);
    }

    [Fact]
    public void PauseMutesTheMusicForTheSessionAndResumeRestoresTheSavedSetting()
    {
        Boot("UnlockedLevels=3", "isTutorialFinished=1");
        StartLevel(3);
        AudioSource music = SoundManager.Instance.backgroundMusicAudioSource;
        // Pause mutes the music source without touching the saved flag. After MuteMusic(true,
        // true) the file holds isMusicMute=1, and Resume keeps the music muted.
        Run("click Pause PauseButton");
        Assert.True(music.mute);
        Assert.False(UserPrefs.isMusicMute);
        Assert.DoesNotContain("isMusicMute=1", Saved());

        SoundManager.Instance.MuteMusic(true, true);
        Run("click Resume OnButtonClick Resume");
        Assert.True(music.mute);
        Assert.Contains("isMusicMute=1", Saved());
    }

    [Fact]
    public void TutorialShowsEachStepOnceIgnoresOtherLevelsAndEndsAtLevelThree()
    {
        Boot("UnlockedLevels=3");
        StartLevel(1);
        TutorialManager tutorial = SingletonForScripts<TutorialManager>.Instance;
        HudView view = Find("Hud").GetComponent<HudView>();
        // Level 1's first step is already done at start. At (10, 0, 0) time freezes on the second
        // hint. The second argument is the level: a level 1 call resumes time, while a level 2
        // call leaves the hint text unchanged.
        Assert.True(tutorial._tutorialDescriptions[0].isThisStepDone[0]);

        Run("move Player 10 0 0");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(tutorial._tutorialDescriptions[0].descriptions[1], view.descriptionText.text);
        tutorial.ExecuteTutorial(TutorialManager.TutorialStates.StoneDistraction, 1);
        Assert.Equal(1f, Time.timeScale);
        tutorial.ExecuteTutorial(TutorialManager.TutorialStates.MoveCamera, 2);
        Assert.Equal(tutorial._tutorialDescriptions[0].descriptions[1], view.descriptionText.text);

        Run("click Pause PauseButton", "click Home OnButtonClick Home", "wait 0.2");
        // Starting level 3 marks the tutorial finished and saves it.
        StartLevel(3);
        Assert.True(UserPrefs.isTutorialFinished);
        Assert.Contains("isTutorialFinished=1", Saved());
    }

    [Fact]
    public void TheNeighbourDropsActivitiesWhileChasingAndCatchesOnce()
    {
        Boot("isTutorialFinished=1");
        StartLevel(1);
        NPCController npc = Find("Enemy").GetComponent<NPCController>();
        Animator animator = Find("Enemy").GetComponent<Animator>();
        // At (0, 0, 45.5) the neighbour chases, and an activity request then does not make him
        // sit.
        Run("move Player 0 0 45.5");
        Assert.Equal(NPCController.NPCSTATE.CHASE_PLAYER, npc.currState);
        npc.ProcessActivity(1, null);
        Assert.False(animator.GetBool("SitDown"));

        // Earlier output is discarded, so the count covers only the catch, which prints exactly
        // one cross-promotion line.
        Printed();
        Run("wait 2");
        Assert.True(Variables.LevelFail);
        Assert.Single(Regex.Matches(Printed(), "Ad: cross-promotion"));
    }

    [Fact]
    public void TheStoryboardShowsOnlyOnLevelOne()
    {
        // Level 2 goes to LOADING with no StoryBoard object, unlike level 1.
        Boot("UnlockedLevels=2");
        Run("click Play OnPlayBtnClick", "click Level2 OnLevelBtnClick 2");
        Assert.Equal(GameState.State.LOADING, State);
        Assert.Null(Find("StoryBoard"));
    }

    [Fact]
    public void AnalyticsStaysSilentInAnAmazonBuild()
    {
        Boot();
        // The flag is set after Boot, so only later events are affected: the design, business and
        // resource events then print no Analytics line.
        UserPrefs.isAmazonBuild = true;
        Run("click Play OnPlayBtnClick");
        SingletonForScripts<GAManager>.Instance.LogBusinessEvent(2, "coins", "pack", "receipt", "signature");
        SingletonForScripts<GAManager>.Instance.LogResourceEvent(false, "coins", 5f, "shop", "hint");
        Assert.DoesNotContain("Analytics:", Printed());
    }
}
