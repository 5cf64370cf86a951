using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets up the grid of 18 level buttons from the saved unlock count; the highest unlocked level,
/// at most 18, is marked as the current one.
/// </summary>
public class LevelSelectionListener : MonoBehaviour
{

    public Button[] level_buttons;
    public Sprite LockedLevelSprite;
    public Sprite UnLockedLevelSprite;
    public Sprite CurrentLevelSprite;

    // Use this for initialization
    void Start()
    {
        SetUnlockedLevels();
    }

    private void SetUnlockedLevels()
    {
        for(int i =0; i < System.Math.Min(UserPrefs.UnlockedLevels, 18);i++) // unlocking normal levels with 0 stars
        {
            level_buttons[i].interactable = true;
            level_buttons[i].GetComponent<Image>().sprite = UnLockedLevelSprite;
            level_buttons[i].transform.FindChild("Lock").gameObject.SetActive(false);
        }
        for (int i = UserPrefs.UnlockedLevels;i<18;i++)// locking remaining levels
        {
            level_buttons[i].interactable = false;
            level_buttons[i].transform.FindChild("Lock").gameObject.SetActive(true);
        }
        level_buttons[System.Math.Min(UserPrefs.UnlockedLevels, 18) - 1].GetComponent<Image>().sprite = CurrentLevelSprite;
    }

    /// <summary>
    /// level_num is 1-based. It is stored before the scene load because the loading screen and
    /// popups read it as an objective index.
    /// </summary>
    public void OnLevelBtnClick(int level_num)
    {
        SoundManager.Instance.PlaySound(SoundManager.SoundState.CLICK);
        Variables.current_level = level_num;
        SingletonForScripts<GAManager>.Instance.LogDesignEvent("LevelSelectionMenu:Level"+ Variables.current_level);
        GameManager.Instance.SetGameState(GameState.State.LOADING);
        SceneSwitcher.Instance.LoadScene("Gameplay");
        // The intro slideshow is spawned only when starting level 1, after the load has been
        // requested.
        if (Variables.current_level == 1)
        {
            Instantiate(Resources.Load("Menus/StoryBoard"));
        }
    }

    /// <summary>
    /// Returns to whichever state opened the level list rather than to a fixed menu.
    /// </summary>
    public void BackButton()
    {
        SoundManager.Instance.PlaySound(SoundManager.SoundState.CLICK);
        GameManager.Instance.SetGameState(GameManager.Instance.GetPreviousState());
    }
}
