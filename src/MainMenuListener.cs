/*
 * Handles main-menu button presses: each plays a click sound and logs an analytics event, then
 * opens a link, shows a popup or changes game state and loads a scene. Settings and Explore first
 * hide the main-menu ad through an AdsManager when one exists in the scene, and the popup's Back
 * button can show it again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuListener : MonoBehaviour
{
    public GameObject sharePanel;

    // Use this for initialization
    void Start()
    {
    }

    public void OnFacebookBtnClick()
    {
        SoundManager.Instance.PlaySound(SoundManager.SoundState.CLICK);
        SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.Facebook);
        Application.OpenURL("https://www.facebook.com/example-studio/");
    }

    public void OnTwitterBtnClick()
    {
        SoundManager.Instance.PlaySound(SoundManager.SoundState.CLICK);
        SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.Twitter);
        Application.OpenURL("https://twitter.com/examplestudio");
    }

    public void OnSettingsBtnClick()
    {
        // FindObjectOfType returns null when no AdsManager is present, so this check keeps the
        // hide call from throwing.
        if (FindObjectOfType<AdsManager>())
        {
            FindObjectOfType<AdsManager>().HideOverAllMainMenu();
        }

        SoundManager.Instance.PlaySound(SoundManager.SoundState.CLICK);
        MenuManager.Instance.InstantiatePopup(MenuManager.PopupType.Setting);
        SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.Setting);
    }

    public void OnPlayBtnClick()
    {
        SoundManager.Instance.PlaySound(SoundManager.SoundState.CLICK);
        SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.MainMenu);
        // The mode is set before level selection so the loading screen and popups later take
        // per-level objective text rather than the Explore entry.
        MenuManager.Instance.currentGameMode = MenuManager.GameMode.Career;
        GameManager.Instance.SetGameState(GameState.State.LEVELSELECTION);
    }

    public void OnExploreButtonClick()
    {
        if (FindObjectOfType<AdsManager>())
        {
            FindObjectOfType<AdsManager>().HideOverAllMainMenu();
        }

        SoundManager.Instance.PlaySound(SoundManager.SoundState.CLICK);
        if (UserPrefs.isExploreModeUnlocked)
        {
            SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.ExploreMode);
            MenuManager.Instance.currentGameMode = MenuManager.GameMode.Explore;
            GameManager.Instance.SetGameState(GameState.State.LOADING);
            SceneSwitcher.Instance.LoadScene("Gameplay");
        }
        else
        {
            // While Explore is locked, the ad confirmation popup opens instead, and its Video
            // button handles the rewarded-video path.
            MenuManager.Instance.InstantiatePopup(MenuManager.PopupType.VideoAdConfirmation);
        }
    }

    public void OnShareBtnClick()
    {
        SoundManager.Instance.PlaySound(SoundManager.SoundState.CLICK);
        // Equals compares the scale exactly, so only a fully collapsed panel counts as closed. A
        // panel caught mid-tween is played backwards.
        if (sharePanel.transform.lossyScale.Equals(Vector3.zero))
        {
            sharePanel.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlayForward();
        }
        else
        {
            sharePanel.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlayBackwards();
        }
    }
}
