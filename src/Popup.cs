/*
 * Drives the game's popups: _popupType chooses what Start does when a popup appears and which
 * analytics events the shared buttons log. Start silences music, player and enemy audio and hides
 * the HUD for Pause and LevelFail, records progress for LevelComplete and shows the saved audio
 * settings for Setting. OnButtonClick routes each button by its string name. Home, Resume, Restart
 * and Next reset Time.timeScale, restore music from UserPrefs.isMusicMute and destroy the popup
 * through MenuManager, and all but Resume also load a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Popup : MonoBehaviour
{
    public MenuManager.PopupType _popupType;
    public Sprite soundOn;
    public Sprite soundOff;
    public Sprite musicOn;
    public Sprite musicOff;
    public Image soundButtonImage;
    public Image musicButtonImage;
    public GameObject StarsPanel;
    public Sprite StarImg;
    public Text descriptionText;

    void Start()
    {
        switch (_popupType)
        {
            case MenuManager.PopupType.Pause:
                // Same index rule as the loading screen: the last entry in Explore mode,
                // current_level - 1 in career.
                if (MenuManager.Instance.currentGameMode.Equals(MenuManager.GameMode.Explore))
                {
                    descriptionText.text = Constants.MainObjective[Constants.MainObjective.Length - 1];
                }
                else
                {
                    Debug.Log(Variables.current_level);
                    descriptionText.text = Constants.MainObjective[Variables.current_level - 1];
                }
                // Music is muted with false as the second argument, the same form the exit paths
                // use when restoring UserPrefs.isMusicMute, while the settings toggles pass true.
                SoundManager.Instance.MuteMusic(true, false);
                // In Explore mode the Enemy-tagged object is left alone. In career its child audio
                // sources are switched off and its preview camera disabled, and Resume re-enables
                // the camera under the same condition.
                if (MenuManager.Instance.currentGameMode.Equals(MenuManager.GameMode.Explore) == false)
                {
                    AudioSource[] _enemymusic = GameObject.FindWithTag("Enemy").GetComponentsInChildren<AudioSource>();
                    for (int i=0;i<_enemymusic.Length;i++)
                    {
                        _enemymusic[i].enabled = false;
                    }
                    GameObject.FindWithTag("Enemy").GetComponent<PreviewCamController>().DisableCamera();
                }
                
                GameObject.FindWithTag("Player").GetComponent<AudioSource>().enabled = false;
                SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.Pause);
                // Alpha 0 hides the HUD without deactivating it, so Resume brings it back just by
                // setting alpha to 1.
                GameObject.FindWithTag("Hud").GetComponent<CanvasGroup>().alpha = 0f;
                GameObject.FindWithTag("Hud").GetComponent<HudView>().HideJoystick();
                break;

            case MenuManager.PopupType.LevelFail:

                // Level fail looks up the Enemy object whatever the game mode, unlike Pause.
                AudioSource[] _music = GameObject.FindWithTag("Enemy").GetComponentsInChildren<AudioSource>();
                for (int i = 0; i < _music.Length; i++)
                {
                    _music[i].enabled = false;
                }
                GameObject.FindWithTag("Enemy").GetComponent<PreviewCamController>().DisableCamera();
                GameObject.FindWithTag("Player").GetComponent<AudioSource>().enabled = false;

                SoundManager.Instance.MuteMusic(true, false);
                SoundManager.Instance.PlaySound(SoundManager.SoundState.LEVELFAIL);
                SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.LevelFail);
                GameObject.FindWithTag("Hud").GetComponent<CanvasGroup>().alpha = 0f;
                // Zero movement speed stops the player moving while the fail popup is up.
                GameObject.FindWithTag("Player").GetComponent<JoyStickNew.Controller3DExample>().movementSpeed = 0f;
                GameObject.FindWithTag("Hud").GetComponent<HudView>().HideJoystick();
                break;

            case MenuManager.PopupType.LevelComplete:
                if (MenuManager.Instance.currentGameMode.Equals(MenuManager.GameMode.Explore))
                {
                    descriptionText.text = Constants.LevelCompleteText[Constants.MainObjective.Length - 1];
                }
                else
                {
                    descriptionText.text = Constants.LevelCompleteText[Variables.current_level - 1];
                }
                SoundManager.Instance.PlaySound(SoundManager.SoundState.LEVELCOMPLETE);
                SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.LevelComplete);
                // Progress only advances when the finished level is the newest unlocked one. With
                // UnlockedLevels at 5, finishing level 5 saves 6, while replaying level 3 leaves
                // it at 5.
                if (Variables.current_level.Equals(UserPrefs.UnlockedLevels))
                {
                    UserPrefs.UnlockedLevels++;
                    UserPrefs.Save();
                }
                // After level 18 there is no next level, so Next is hidden and Retry and Home get
                // new anchored positions.
                if(Variables.current_level == 18)
                {
                    GameObject.FindGameObjectWithTag("NextBtn").SetActive(false);
                    GameObject.FindGameObjectWithTag("RetryBtn").GetComponent<RectTransform>().anchoredPosition = new Vector2(137, 243);
                    GameObject.FindGameObjectWithTag("HomeBtn").GetComponent<RectTransform>().anchoredPosition = new Vector2(-109, 243);
                }
                break;

            case MenuManager.PopupType.Setting:
                SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.Setting);
                // The icons reflect the saved mute flags, not the audio sources.
                soundButtonImage.sprite = UserPrefs.isSoundMute ? soundOff : soundOn;
                musicButtonImage.sprite = UserPrefs.isMusicMute ? musicOff : musicOn;
                break;
        }

    }

    /// <summary>
    /// Each button passes its name as the argument, and a name matching no branch only plays the
    /// click sound.
    /// </summary>
    public void OnButtonClick(string name)
    {
        SoundManager.Instance.PlaySound(SoundManager.SoundState.CLICK);
        if (name.Equals("Sound"))
        {
            // The new mute state is the inverse of the effect source's current mute. The icon then
            // reads UserPrefs.isSoundMute, so it shows whatever MuteSounds stored.
            SoundManager.Instance.MuteSounds(!SoundManager.Instance.effectAudioSource.mute, true);
            soundButtonImage.sprite = UserPrefs.isSoundMute ? soundOff : soundOn;
        }
        else if (name.Equals("Music"))
        {
            SoundManager.Instance.MuteMusic(!SoundManager.Instance.backgroundMusicAudioSource.mute, true);
            musicButtonImage.sprite = UserPrefs.isMusicMute ? musicOff : musicOn;
        }
        else if (name.Equals("Home"))
        {
            // The analytics event depends on which popup Home is pressed on. A pause in Explore
            // mode logs the end of the explore session instead of a pause-home event.
            if (_popupType.Equals(MenuManager.PopupType.LevelFail))
            {
                SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.LevelFailHome);
            }
            if (_popupType.Equals(MenuManager.PopupType.LevelComplete))
            {
                SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.LevelCompleteHome);
            }
            if (_popupType.Equals(MenuManager.PopupType.Pause))
            {
                if (MenuManager.Instance.currentGameMode.Equals(MenuManager.GameMode.Career))
                {
                    SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.PauseHome);
                }
                else
                {
                    SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.ExploreEnd);

                }
            }
            ShowAd();
            // Time scale is global and survives scene loads, so it goes back to 1 before leaving;
            // the tutorial's FreezeGame can leave it at 0.
            Time.timeScale = 1f;
            MenuManager.Instance.DestroyPopup();
            SoundManager.Instance.MuteMusic(UserPrefs.isMusicMute, false);
            GameManager.Instance.SetGameState(GameState.State.LOADING);
            SceneSwitcher.Instance.LoadScene("MainMenu");
        }
        else if (name.Equals("Resume"))
        {
            // Joystick and enemy camera are restored only in the GAMEPLAY state, and the camera
            // only in career mode, matching what Pause turned off.
            if (GameManager.Instance.GetCurrentGameState().Equals(GameState.State.GAMEPLAY))
            {
                GameObject.FindWithTag("Hud").GetComponent<HudView>().ShowJoystick();
                if (MenuManager.Instance.currentGameMode.Equals(MenuManager.GameMode.Explore) == false)
                {
                    GameObject.FindWithTag("Enemy").GetComponent<PreviewCamController>().EnableCamera();
                }
            }
            SoundManager.Instance.MuteMusic(UserPrefs.isMusicMute, false);
            SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.PauseResume);
            Time.timeScale = 1f;
            GameObject.FindWithTag("Hud").GetComponent<CanvasGroup>().alpha = 1f;
            MenuManager.Instance.DestroyPopup();
        }
        else if (name.Equals("Restart"))
        {

            if (_popupType.Equals(MenuManager.PopupType.LevelFail))
            {
                SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.LevelFailRestart);
            }
            if (_popupType.Equals(MenuManager.PopupType.LevelComplete))
            {
                SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.LevelCompleteRestart);
            }
            if (_popupType.Equals(MenuManager.PopupType.Pause))
            {
                SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.PauseRestart);
            }
            // Restart reloads Gameplay with current_level unchanged, so the same level starts
            // again.
            ShowAd();
            Time.timeScale = 1f;
            SoundManager.Instance.MuteMusic(UserPrefs.isMusicMute, false);
            MenuManager.Instance.DestroyPopup();
            GameManager.Instance.SetGameState(GameState.State.LOADING);
            SceneSwitcher.Instance.LoadScene("Gameplay");
        }
        else if (name.Equals("Next"))
        {
            SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.LevelCompleteNext);
            ShowAd();
            // Next wraps after the last level: 18 goes back to 1, and any other level n becomes n
            // + 1.
            if (Variables.current_level == 18)
            {
                Variables.current_level = 1;

            }
            else
            {
                Variables.current_level++;
            }
            Time.timeScale = 1f;
            SoundManager.Instance.MuteMusic(UserPrefs.isMusicMute, false);
            MenuManager.Instance.DestroyPopup();
            GameManager.Instance.SetGameState(GameState.State.LOADING);
            SceneSwitcher.Instance.LoadScene("Gameplay");
        }
        else if (name.Equals("Video"))
        {
            // An already unlocked Explore mode is entered directly. Otherwise a loaded rewarded
            // video is shown; failing that, a video load is requested and this popup is replaced
            // by the ad-unavailable one.
            if (UserPrefs.isExploreModeUnlocked)
            {
                SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.ExploreMode);
                MenuManager.Instance.currentGameMode = MenuManager.GameMode.Explore;
                GameManager.Instance.SetGameState(GameState.State.LOADING);
                SceneSwitcher.Instance.LoadScene("Gameplay");
            }
            else if (SingeltonBase<TapdaqManager>.Instance.IsRewardedAdLoaded)
            {
                SingletonForScripts<AdsManager>.Instance.ShowRewardedVideo();
            }
            else
            {
                SingletonForScripts<AdsManager>.Instance.LoadRewardedVideo();
                MenuManager.Instance.DestroyPopup();
                MenuManager.Instance.InstantiatePopup(MenuManager.PopupType.AdNotAvaliable);
            }
        }
        else if (name.Equals("RateUsYes"))
        {
            // This popup is destroyed before the RateUs one is created.
            MenuManager.Instance.DestroyPopup();
            MenuManager.Instance.InstantiatePopup(MenuManager.PopupType.RateUs);
        }
        else if (name.Equals("RateUsReview"))
        {
            // Review saves the rated flag before opening the store page and then continues with
            // LevelManager.LevelComplete. Later and No instead call LevelCompleteProcessing
            // without saving anything.
            UserPrefs.isRatesUS = true;
            UserPrefs.Save();
            RateUs();
            LevelManager.Instance.LevelComplete();
        }
        else if (name.Equals("RateUsLater"))
        {
            SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.RateUsCancel);
            MenuManager.Instance.DestroyPopup();
            LevelManager.Instance.LevelCompleteProcessing();
        }
        else if (name.Equals("RateUsNo"))
        {
            SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.RateUsCancel);
            MenuManager.Instance.DestroyPopup();
            LevelManager.Instance.LevelCompleteProcessing();
        }
        else if (name.Equals("PrivacyPolicy"))
        {
            Application.OpenURL("https://privacy.example/policy");
        }
        else if (name.Equals("Back"))
        {
            if (GameManager.Instance.GetCurrentGameState().Equals(GameState.State.GAMEPLAY))
            {
                GameObject.FindWithTag("Hud").GetComponent<HudView>().ShowJoystick();
                if (MenuManager.Instance.currentGameMode.Equals(MenuManager.GameMode.Explore) == false)
                {
                    GameObject.FindWithTag("Enemy").GetComponent<PreviewCamController>().EnableCamera();
                }
            }
            // When a MainMenu-tagged object exists, the main-menu ad that the settings and explore
            // buttons hide is shown again.
            if (GameObject.FindGameObjectWithTag("MainMenu"))
            {
                FindObjectOfType<AdsManager>().ShowOverAllMainMenu();
            }
            MenuManager.Instance.DestroyPopup();

        }
    }

    /// <summary>
    /// Shared by Home, Restart and Next, so an end-of-level ad can be shown on each of those exits.
    /// </summary>
    public void ShowAd()
    {
        SingletonForScripts<AdsManager>.Instance.ShowAdOnLevelEnd();
    }

    /// <summary>
    /// Called directly by RateUsReview and through Invoke from OnStarsClicked, and it destroys the
    /// popup itself. The store page opens only when UserPrefs.isAmazonBuild is false.
    /// </summary>
    void RateUs()
    {
        SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.RateUs);
        if (UserPrefs.isAmazonBuild)
        {
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.scarybutcher.hellgame");
        }
        MenuManager.Instance.DestroyPopup();
    }

    /// <summary>
    /// Fills the first num star children with StarImg: num 3 sets children 0, 1 and 2. A num above
    /// the child count makes GetChild throw.
    /// </summary>
    public void OnStarsClicked(int num)
    {
        for (int i = 0; i < num; i++)
        {
            StarsPanel.transform.GetChild(i).GetComponent<Image>().sprite = StarImg;
        }
        UserPrefs.isRatesUS = true;
        UserPrefs.Save();
        // Invoke finds RateUs by name and counts scaled time, so the 0.1 s delay cannot elapse
        // while Time.timeScale is 0. LevelComplete below runs before it.
        Invoke("RateUs", 0.1f);
        LevelManager.Instance.LevelComplete();
    }
}
