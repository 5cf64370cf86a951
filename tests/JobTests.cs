/*
 * Drives the game through host commands the way a player would: clicks name an object, a handler
 * and an optional argument, and keys, waits in seconds and moves to x y z positions follow. Each
 * fact then checks the game state, scene objects, printed lines and the prefs file. Boot writes
 * the prefs lines and restarts on reset static state, so each fact starts from what a device would
 * hold. StartLevel walks the main menu, level selection and the loading screen in order. Printed
 * returns only the output since its last call, and the base class still fails a fact whose printed
 * text ever held an exception.
 */
using System;
using System.Globalization;
using System.Linq;
using JoyStickNew;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of the game (../shared/JOBS.md), played through host/ as a player would.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void BootOpensTheMainMenuWithItsMusicAndTheSavedMuteSettings()
    {
        // Only the sound flag is saved, so the two sources can be told apart: effects start muted,
        // while background music stays audible because Restart cleared isMusicMute and the file
        // does not set it.
        Boot("isSoundMute=1");

        Assert.Equal(GameState.State.MAINMENU, State);
        Assert.NotNull(Find("MainMenu"));
        Assert.Contains("Sound: MainMenu", Printed());
        Assert.True(SoundManager.Instance.effectAudioSource.mute);
        Assert.False(SoundManager.Instance.backgroundMusicAudioSource.mute);
    }

    [Fact]
    public void MainMenuOpensPagesTheSharePanelAndLevelSelection()
    {
        Boot();
        // The half-second wait comes before the panel's scale is read: after one Share click it is
        // fully open at scale one, and after the second click it is fully closed at zero, so Share
        // toggles the panel.
        Run("click Facebook OnFacebookBtnClick", "click Twitter OnTwitterBtnClick", "click Share OnShareBtnClick", "wait 0.5");
        string printed = Printed();
        Assert.Contains("Open URL: https://www.facebook.com/", printed);
        Assert.Contains("Open URL: https://twitter.com/", printed);
        Assert.Equal(Vector3.one, Find("SharePanel").transform.localScale);

        Run("click Share OnShareBtnClick", "wait 0.5");
        Assert.Equal(Vector3.zero, Find("SharePanel").transform.localScale);

        // Play enters Career mode and level selection, after which the MainMenu object can no
        // longer be found.
        Run("click Play OnPlayBtnClick");
        Assert.Equal(GameState.State.LEVELSELECTION, State);
        Assert.Equal(MenuManager.GameMode.Career, MenuManager.Instance.currentGameMode);
        Assert.NotNull(Find("LevelSelection"));
        Assert.Null(Find("MainMenu"));
    }

    [Fact]
    public void LevelSelectionUnlocksTheSavedLevelsAndMarksTheCurrentOne()
    {
        // Each pair gives a saved unlock count and the expected x position of the Levels
        // container. The loop boots again for each pair, so no case inherits another's progress.
        // With 19 unlocked, more than the 18 buttons, Math.Min puts the current-level sprite on
        // button 18.
        foreach ((int unlocked, float page) in new[] { (1, 927.0002f), (7, -70f), (19, 0f) })
        {
            Boot("UnlockedLevels=" + unlocked);
            Run("click Play OnPlayBtnClick");
            LevelSelectionListener listener = Find("LevelSelection").GetComponent<LevelSelectionListener>();
            for (int level = 1; level <= 18; level++)
            {
                Button button = listener.level_buttons[level - 1];
                // The current-level check comes first, so the highest unlocked level is never
                // drawn as merely unlocked. For unlocked = 7, button 7 gets CurrentLevelSprite,
                // buttons 1 to 6 get UnLockedLevelSprite and buttons 8 to 18 get
                // LockedLevelSprite.
                string sprite = level == Math.Min(unlocked, 18) ? "CurrentLevelSprite" : level <= unlocked ? "UnLockedLevelSprite" : "LockedLevelSprite";
                // A button is pressable exactly when its level is unlocked, and its Lock child
                // shows exactly when it is not, so these two checks always take opposite values.
                Assert.Equal(level <= unlocked, button.interactable);
                Assert.Equal(level > unlocked, button.transform.FindChild("Lock").gameObject.activeSelf);
                Assert.Equal(sprite, button.GetComponent<Image>().sprite.name);
            }
            Assert.Equal(page, Find("Levels").transform.localPosition.x);
        }

        // This runs after the last loop case, so Back leaves the level selection of the 19-level
        // boot.
        Run("click Back BackButton");
        Assert.Equal(GameState.State.MAINMENU, State);
    }

    [Fact]
    public void StartingLevelOneShowsItsObjectiveAndStoryboardThenSpawnsIt()
    {
        Boot();
        // Choosing a level goes to LOADING, not straight to gameplay. The objective shown is
        // MainObjective at index level minus one, here 0 for level 1; later facts use index 2 for
        // level 3 and 5 for level 6.
        Run("click Play OnPlayBtnClick", "click Level1 OnLevelBtnClick 1");
        Assert.Equal(GameState.State.LOADING, State);
        Assert.Equal(Constants.MainObjective[0], Find("Objective").GetComponent<Text>().text);
        Assert.True(Find("Loading").transform.FindChild("Play").gameObject.activeSelf);

        RectTransform story = (RectTransform)Find("Story").transform;
        // Six seconds later the Story rect's left offset has passed -100, so the storyboard moves
        // without input. Cancel then removes the StoryBoard object while the loading screen stays.
        Run("wait 6");
        Assert.True(story.offsetMin.x < -100f);
        Run("click Cancel OnCancelBtn");
        Assert.Null(Find("StoryBoard"));

        // The loading screen's Play handler is OnPlaybtnClick, a different name from the menu's
        // OnPlayBtnClick. The 0.2-second wait lets the level object appear before the state and
        // the Level 1 object are checked.
        Run("click Play OnPlaybtnClick", "wait 0.2");
        Assert.Equal(GameState.State.GAMEPLAY, State);
        Assert.NotNull(Find("Level 1"));
        Assert.Null(Find("Loading"));
    }

    [Fact]
    public void BackKeyClosesThePopupFirstThenQuitsFromTheMainMenu()
    {
        Boot();
        // The first Escape only closes the settings popup. Quitting takes a second Escape once no
        // popup is open, and Application.quitRequested records it.
        Run("click Settings OnSettingsBtnClick", "key Escape");
        Assert.Null(Find("Popup"));
        Assert.False(Application.quitRequested);

        Run("key Escape");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void SettingsSaveTheTogglesShowTheirIconsAndBringBackTheBanner()
    {
        Boot();
        // The Overall banner is read after a three-second wait. Opening settings leaves it hidden,
        // and Back must show it again.
        Run("wait 3", "click Settings OnSettingsBtnClick");
        GameObject banner = Find("Managers").transform.FindChild("Overall").gameObject;
        Assert.False(banner.activeSelf);

        // Each toggle swaps its button to the Off sprite and writes its flag to the prefs file at
        // once, which Saved reads back from disk. PrivacyPolicy only prints the page it opens.
        Run("click Sound OnButtonClick Sound", "click Music OnButtonClick Music", "click PrivacyPolicy OnButtonClick PrivacyPolicy");
        Transform settings = Find("Setting").transform;
        Assert.Equal("soundOff", settings.FindChild("Sound").GetComponent<Image>().sprite.name);
        Assert.Equal("musicOff", settings.FindChild("Music").GetComponent<Image>().sprite.name);
        Assert.Contains("isSoundMute=1", Saved());
        Assert.Contains("isMusicMute=1", Saved());
        Assert.Contains("Open URL: https://privacy.example/policy", Printed());

        Run("click Back OnButtonClick Back");
        Assert.Null(Find("Popup"));
        Assert.True(banner.activeSelf);
    }

    [Fact]
    public void ExploreModeUnlocksThroughARewardedVideoAndLoadsWithoutTheNeighbour()
    {
        Boot();
        // Without the eight-second wait the video is not ready, and Video leads to the
        // NoAdAvailable popup instead, as a rule test shows. Here explore mode is still locked
        // after Restart, so Explore asks for the video first.
        Run("wait 8", "click Explore OnExploreButtonClick");
        Assert.NotNull(Find("VideoAdConfirmation"));

        Run("click Video OnButtonClick Video");
        Assert.Contains("Ad: rewarded video", Printed());
        Assert.Contains("isExploreModeUnlocked=1", Saved());
        // Watching the video saves the unlock and goes straight to loading with objective index
        // 18, the entry after the eighteen level objectives at 0 to 17.
        Assert.Equal(Constants.MainObjective[18], Find("Objective").GetComponent<Text>().text);

        Run("click Play OnPlaybtnClick", "wait 0.3");
        Assert.NotNull(Find("Explore"));
        // The Explore scene is spawned with no Enemy object at all.
        Assert.Null(Find("Enemy"));

        // Once unlocked, Explore from the main menu skips the video and goes directly to LOADING
        // in Explore mode.
        Run("click Pause PauseButton", "click Home OnButtonClick Home", "wait 0.2", "click Explore OnExploreButtonClick");
        Assert.Equal(GameState.State.LOADING, State);
        Assert.Equal(MenuManager.GameMode.Explore, MenuManager.Instance.currentGameMode);
    }

    [Fact]
    public void TheNeighbourFollowsHisZonesSeesThePlayerChasesAndCatches()
    {
        // A finished tutorial keeps its hints, which set the time scale to zero on some levels,
        // out of this chase.
        Boot("isTutorialFinished=1");
        StartLevel(1);
        Animator animator = Find("Enemy").GetComponent<Animator>();
        Assert.True(animator.GetBool("SitDown"));

        // After the neighbour is placed at (20, 0, 50) and six seconds pass, the level 1 dialogue
        // has played and his animator has left SitDown for Idle.
        Run("move Enemy 20 0 50", "wait 6");
        Assert.Contains("Sound: Level1Dialogue", Printed());
        Assert.True(animator.GetBool("Idle"));

        Vector3 enemy = Find("Enemy").transform.position;
        // The player is put four units short of the enemy along z. The invariant culture writes
        // the coordinates with a dot whatever the machine's locale. One second later the neighbour
        // has detected and attacked him and the level has failed.
        Run(string.Format(CultureInfo.InvariantCulture, "move Player {0} 0 {1}", enemy.x, enemy.z - 4f), "wait 1");
        Assert.Contains("Sound: NeighbourDetection", Printed());
        Assert.True(animator.GetBool("Attack"));
        Assert.True(Variables.LevelFail);
        // A caught player also sees the Category object under Managers switched on.
        Assert.True(Find("Managers").transform.FindChild("Category").gameObject.activeSelf);
    }

    [Fact]
    public void CompletingTheHighestLevelShutsItDownUnlocksTheNextAndGoesOn()
    {
        // With five levels unlocked, level 5 is the highest, so completing it raises the saved
        // count to 6; completing a lower level leaves it unchanged.
        Boot("UnlockedLevels=5", "isTutorialFinished=1");
        Run("wait 8");
        StartLevel(5);
        // (10, 0, 0) is the activity spot where Interact completes the level. The 6.5-second wait
        // lets the ending run before anything is checked.
        Run("move Player 10 0 0", "click Interact OnInteractBtnClick", "wait 6.5");

        // Completion hides the HUD at zero alpha, disables both characters' audio, mutes the
        // music, stops the player and turns off the enemy's preview camera. The text is
        // LevelCompleteText[4], again indexed by level minus one.
        Assert.Equal(0f, Find("Hud").GetComponent<CanvasGroup>().alpha);
        Assert.False(Find("Player").GetComponent<AudioSource>().enabled);
        Assert.False(Find("Enemy").GetComponent<AudioSource>().enabled);
        Assert.True(SoundManager.Instance.backgroundMusicAudioSource.mute);
        Assert.Equal(0f, Find("Player").GetComponent<Controller3DExample>().movementSpeed);
        Assert.False(Find("Enemy").GetComponent<PreviewCamController>().preview_cam.enabled);
        Assert.Equal(Constants.LevelCompleteText[4], Find("LevelComplete").transform.FindChild("Text").GetComponent<Text>().text);
        Assert.Contains("UnlockedLevels=6", Saved());

        // Next moves current_level from 5 to 6 and loads with MainObjective[5].
        Run("click Next OnButtonClick Next", "wait 0.1");
        Assert.Equal(6, Variables.current_level);
        Assert.Equal(Constants.MainObjective[5], Find("Objective").GetComponent<Text>().text);
    }

    [Fact]
    public void RateUsOnTheThirdLevelSavesTheStarsOpensTheStoreAndContinues()
    {
        Boot("UnlockedLevels=3", "isTutorialFinished=1");
        StartLevel(3);
        // On level 3 the ending takes 9.5 seconds before the rate-us question appears, longer than
        // the 4.5 seconds of level 6 in the rule tests.
        Run("move Player 10 0 0", "click Interact OnInteractBtnClick", "wait 9.5");
        Assert.NotNull(Find("RateUsConfirmation"));

        // After RateUsYes, the fourth star leaves exactly four Image children in StarsPanel with
        // the StarImg sprite.
        Run("click RateUsYes OnButtonClick RateUsYes", "click Star4 OnStarsClicked 4");
        Assert.Equal(4, Find("StarsPanel").GetComponentsInChildren<Image>().Count(s => s.sprite.name == "StarImg"));

        // Half a second after the stars, the rating is saved, the store page is opened, RateUs is
        // gone and the level counts as complete.
        Run("wait 0.5");
        Assert.Contains("isRatesUS=1", Saved());
        Assert.Contains("Open URL: https://play.google.com/", Printed());
        Assert.Null(Find("RateUs"));
        Assert.True(Variables.LevelComplete);
    }

    [Fact]
    public void PauseFreezesAndSilencesTheGameUntilResumed()
    {
        Boot("UnlockedLevels=3", "isTutorialFinished=1");
        StartLevel(3);
        // Pause sets the time scale to zero, shows the current objective (index 2 for level 3),
        // mutes the music and hides the HUD. Resume undoes each of these and closes the popup.
        Run("click Pause PauseButton");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(Constants.MainObjective[2], Find("PauseMenu").transform.FindChild("Text").GetComponent<Text>().text);
        Assert.True(SoundManager.Instance.backgroundMusicAudioSource.mute);
        Assert.Equal(0f, Find("Hud").GetComponent<CanvasGroup>().alpha);

        Run("click Resume OnButtonClick Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(SoundManager.Instance.backgroundMusicAudioSource.mute);
        Assert.Equal(1f, Find("Hud").GetComponent<CanvasGroup>().alpha);
        Assert.Null(Find("Popup"));

        // Restart from the pause menu reloads into LOADING and must put the time scale back to 1,
        // or the reloaded level would stay frozen.
        Run("click Pause PauseButton", "click Restart OnButtonClick Restart");
        Assert.Equal(GameState.State.LOADING, State);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void HudOffersDoorsActivityHidingGogglesDescriptionsAndTheButcherCamera()
    {
        Boot("UnlockedLevels=3", "isTutorialFinished=1");
        StartLevel(3);
        // The HUD buttons are reached through HudView's fields. Along x the player stands near a
        // door at -10, an activity at -20, a hiding spot at -30 and the interact spot at 10.
        HudView view = Find("Hud").GetComponent<HudView>();
        Assert.True(view.gogglesBtn.activeSelf);

        Run("move Player -10 0 0");
        Assert.True(view.DoorOpenButton.gameObject.activeSelf);
        Run("click DoorOpen OnButtonClickDoorOpen");
        Assert.True(view.DoorCloseButton.gameObject.activeSelf);
        Assert.False(view.DoorOpenButton.gameObject.activeSelf);

        // Moving away from the door hides the close button too, so door buttons show only in
        // range.
        Run("move Player -20 0 0");
        Assert.False(view.DoorCloseButton.gameObject.activeSelf);
        Assert.True(view.ActivityBtn.gameObject.activeSelf);
        Run("click Activity OnActivityBtnClick");
        Assert.False(view.ActivityBtn.gameObject.activeSelf);

        Run("move Player -30 0 0");
        Assert.True(view.HideBtn.gameObject.activeSelf);
        // Hiding switches the player's collider off. The second Hide click comes out again before
        // the move to the interact spot.
        Run("click Hide OnHideBtnClick");
        Assert.False(Find("Player").GetComponent<Collider>().enabled);
        Run("click Hide OnHideBtnClick", "move Player 10 0 0");
        Assert.True(view.interactBtn.gameObject.activeSelf);

        // Goggles enables night vision on the player camera. DescriptionButton then entry 1 opens
        // the panel at full scale with _levelByLevelDescriptions[2].levelDescriptions[1]: level 3
        // gives index 2, and the argument is used as the entry index.
        Run("click Goggles OnNightVisionBtnClick", "click DescriptionButton DescriptionButton", "click Entry1 ShowCurrentDescription 1", "wait 0.5");
        Assert.True(view.PlayerCamera.GetComponent<AdvancedNightVision.AdvancedNightVision>().enabled);
        Assert.Equal(Vector3.one, view.descriptionText.transform.parent.localScale);
        Assert.Equal(view._levelByLevelDescriptions[2].levelDescriptions[1], view.descriptionText.text);
        Assert.True(view.DescriptionFocusImage.activeSelf);
        // The focus image shows with the description and is gone three seconds later.
        Run("wait 3");
        Assert.False(view.DescriptionFocusImage.activeSelf);

        // Each CameraButton click toggles the butcher camera. After the second click it is on
        // again, with a viewport wider than 0.3 of the screen.
        Run("click CameraButton CameraButton", "wait 1");
        Assert.False(view.butcherCamera.enabled);
        Run("click CameraButton CameraButton", "wait 1");
        Assert.True(view.butcherCamera.enabled);
        Assert.True(view.butcherCamera.rect.width > 0.3f);
    }

    [Fact]
    public void TutorialOnLevelTwoFreezesOnItsHintUntilTheInformationButton()
    {
        // With the tutorial unfinished, level 2 starts frozen on the first hint of the second
        // tutorial set, with the joystick hidden.
        Boot("UnlockedLevels=2");
        StartLevel(2);
        HudView view = Find("Hud").GetComponent<HudView>();
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(Find("Hud").GetComponent<TutorialManager>()._tutorialDescriptions[1].descriptions[0], view.descriptionText.text);
        Assert.False(view.Joystick.activeSelf);

        // Dismissing the hint lets time run again, shows the joystick and the camera button, and
        // saves the tutorial as finished.
        Run("click DescriptionButton DescriptionButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(view.Joystick.activeSelf);
        Assert.True(view.CameraButtonImage.gameObject.activeSelf);
        Assert.Contains("isTutorialFinished=1", Saved());
    }

    [Fact]
    public void SoundPlaysEffectsKeepsTheMusicGoingAndMutes()
    {
        Boot("UnlockedLevels=3", "isTutorialFinished=1");
        StartLevel(3);
        SoundManager sound = SoundManager.Instance;
        // DoorOpen still ends the output, so asking for GAMEPLAY music while it already plays from
        // the level start prints nothing. Exactly one GamePlay line appears.
        sound.PlaySound(SoundManager.SoundState.DOOROPEN);
        sound.PlaySound(SoundManager.SoundState.GAMEPLAY);
        string printed = Printed();
        Assert.EndsWith("Sound: DoorOpen", printed.Trim());
        Assert.Single(printed.Split('\n'), l => l.Contains("Sound: GamePlay"));
        Run("click Pause PauseButton", "click Home OnButtonClick Home", "wait 0.2");
        Assert.Contains("Sound: MainMenu", Printed());

        // With MuteSounds(true, false), a click prints no Sound line at all.
        sound.MuteSounds(true, false);
        sound.PlaySound(SoundManager.SoundState.CLICK);
        Assert.DoesNotContain("Sound:", Printed());
    }

    [Fact]
    public void AdsLoadTheBannerWithTheMainMenuAndAVideoAtLevelEnd()
    {
        // isIgnoreAds=1 is saved, yet the banner and the level-end video below are still expected.
        Boot("isTutorialFinished=1", "isIgnoreAds=1");
        // The banner is active three seconds after boot, hidden in level selection and active
        // again after Back.
        Run("wait 3");
        GameObject banner = Find("Managers").transform.FindChild("Overall").gameObject;
        Assert.True(banner.activeSelf);
        Run("click Play OnPlayBtnClick");
        Assert.False(banner.activeSelf);
        Run("click Back BackButton");
        Assert.True(banner.activeSelf);

        // After this further wait, Home from the completed level prints the video ad, and
        // completion also shows CpLevelEnd under Managers.
        Run("wait 5");
        StartLevel(1);
        Run("move Player 10 0 0", "click Interact OnInteractBtnClick");
        Assert.NotNull(Find("LevelComplete"));
        Assert.True(Find("Managers").transform.FindChild("CpLevelEnd").gameObject.activeSelf);
        Run("click Home OnButtonClick Home");
        Assert.Contains("Ad: video", Printed());
    }

    [Fact]
    public void AnalyticsSendsFlowBusinessAndResourceEvents()
    {
        Boot();
        Run("click Play OnPlayBtnClick");
        // Level selection logs the MainMenu:Play design event. The business line prints USD, the
        // amount 2, the currency and item, then Shop, but not the receipt or signature. A true
        // first argument to LogResourceEvent prints as Sink.
        SingletonForScripts<GAManager>.Instance.LogBusinessEvent(2, "coins", "pack", "receipt", "signature");
        SingletonForScripts<GAManager>.Instance.LogResourceEvent(true, "coins", 5f, "shop", "hint");
        string printed = Printed();
        Assert.Contains("Analytics: design MainMenu:Play", printed);
        Assert.Contains("Analytics: business USD 2 coins pack Shop", printed);
        Assert.Contains("Analytics: resource Sink coins 5 shop hint", printed);
    }

    [Fact]
    public void SavedProgressSurvivesARestart()
    {
        Boot();
        // The values are set in memory and saved. Restart resets every one of them to its default
        // before starting again, so reading them back afterwards shows they came from the file.
        UserPrefs.UnlockedLevels = 9;
        UserPrefs.isRatesUS = UserPrefs.isTutorialFinished = UserPrefs.isSoundMute = UserPrefs.isMusicMute = UserPrefs.isExploreModeUnlocked = true;
        UserPrefs.Save();

        Restart();
        Assert.Equal(9, UserPrefs.UnlockedLevels);
        Assert.True(UserPrefs.isRatesUS && UserPrefs.isTutorialFinished && UserPrefs.isSoundMute && UserPrefs.isMusicMute && UserPrefs.isExploreModeUnlocked);
    }

    [Fact]
    public void SharedInstancesFindTheLiveObjectOrMakeOne()
    {
        Boot();
        // SingletonForScripts returns the AdsManager component already on Managers. SingeltonBase
        // returns the same object on each call and marks it HideAndDontSave.
        Assert.Same(Find("Managers").GetComponent<AdsManager>(), SingletonForScripts<AdsManager>.Instance);
        TapdaqManager tapdaq = SingeltonBase<TapdaqManager>.Instance;
        Assert.Same(tapdaq, SingeltonBase<TapdaqManager>.Instance);
        Assert.Equal(HideFlags.HideAndDontSave, tapdaq.gameObject.hideFlags);
    }

    [Fact]
    public void NightVisionDemoFollowsItsCamera()
    {
        // No Boot here: on the reset engine, adding the demo component enables the disabled
        // effect, and deactivating the camera disables it again.
        GameObject camera = new GameObject("Camera", typeof(Camera));
        AdvancedNightVision.AdvancedNightVision effect = camera.AddComponent<AdvancedNightVision.AdvancedNightVision>();
        effect.enabled = false;
        camera.AddComponent<AdvancedNightVision.DemoAdvancedNightVision>();
        Assert.True(effect.enabled);

        camera.SetActive(false);
        Assert.False(effect.enabled);
    }
}
