/*
 * Drives the loading screen. Start picks the objective text and hides the Play button. Once the
 * scene switcher reports the load has finished, OnSceneLoaded either shows Play so the player can
 * activate the scene, or, for the main menu, activates it at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingListener : MonoBehaviour
{
    public GameObject descriptionPanel;
    public Text descriptionText;

    public GameObject loading;
    public Button playBtn;
    public Scene currScene;
    void Start()
    {
        if (!SceneSwitcher.Instance.loadedScene.Equals("Gameplay"))
        {
            descriptionPanel.SetActive(false);
        }
        // Explore mode shows the last objective entry. Career uses current_level - 1, so level 1
        // reads index 0.
        if (MenuManager.Instance.currentGameMode.Equals(MenuManager.GameMode.Explore))
        {
            descriptionText.text = Constants.MainObjective[Constants.MainObjective.Length - 1];
        }
        else
        {
            descriptionText.text = Constants.MainObjective[Variables.current_level - 1];
        }
        DisablePlayBtn();
    }

    public void OnSceneLoaded()
    {
        // Only loads other than the main menu wait for a Play press. For those, the loading panel
        // is hidden and the button shown.
        if (SceneSwitcher.Instance.loadedScene.Equals("MainMenu") == false)
        {
            EnablePlayBtn();
            DisableLoadingPanel();
        }
        else
        {
            SceneSwitcher.Instance.ActivateScene(0);
        }
    }

    public void OnPlaybtnClick()
    {
        SoundManager.Instance.PlaySound(SoundManager.SoundState.CLICK);
        SceneSwitcher.Instance.ActivateScene(0);
    }

    public void EnablePlayBtn()
    {
        playBtn.gameObject.SetActive(true);
    }

    public void DisablePlayBtn()
    {
        playBtn.gameObject.SetActive(false);
    }

    public void EnableLoadingPanel()
    {
        loading.SetActive(true);
    }
    public void DisableLoadingPanel()
    {
        loading.SetActive(false);
    }
}
