/*
 * Central menu and popup controller for the game. It observes game state changes and loads the
 * matching menu prefab from Resources, then destroys the menu of the previous state. It handles
 * the Escape key by closing a popup first, and only when there is none does it quit from the main
 * menu or go back a state. Popups are prefab instances tagged "Popup" that it creates by type. The
 * static Instance property gives other scripts access to the shared singleton.
 */
using UnityEngine;
using Firebase.Analytics;

public class MenuManager : Singleton<MenuManager>,IObserver {
    /// <summary>
    /// Read by the HUD scripts to tell Career play apart from Explore play.
    /// </summary>
    public GameMode currentGameMode;
    public enum GameMode {
        None,
        Career,
        Explore
    }

    public enum PopupType {
        None,
        Setting,
        LevelUnlock,
        VideoAd,
        AdNotAvaliable,
        NoMoreCoins,
        Pause,
        LevelFail,
        LevelComplete,
        RateUsConfirmation,
        RateUs,
        VideoAdConfirmation,
    }

    #region Properties

    public static MenuManager Instance {
        get => mInstance;

        set => mInstance = value;
    }

    #endregion

    #region Unity Events

    private void Update() {
        // Unity maps the Android back button to Escape, so this one check handles both.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackBtnHandling();
        }
    }
    #endregion

    #region MainMethods

    /// <summary>
    /// Checks in order: close a popup, quit from the main menu, ignore input while loading, stay
    /// put during gameplay, and otherwise return to the previous state.
    /// </summary>
    void BackBtnHandling() {
        // If a popup was open it alone is closed, so the press does nothing else.
        if (DestroyPopup()) {
            return;
        }

        if (GameManager.Instance.GetCurrentGameState().Equals(GameState.State.MAINMENU)) {
            Application.Quit();
            return;
        }

        if (GameManager.Instance.GetCurrentGameState().Equals(GameState.State.LOADING)) {
            return;
        }

        if (!GameManager.Instance.GetCurrentGameState().Equals(GameState.State.GAMEPLAY)) {
            GameManager.Instance.SetGameState(GameManager.Instance.GetPreviousState());
        }
    }

    /// <summary>
    /// Removes the menu object left over from the previous state. When previous and current are
    /// equal, the new menu shares the old menu's tag, so finding by tag could return the new one.
    /// </summary>
    void DestroyPreviousMenu() {
        var previousmenu = GameManager.Instance.GetPreviousState();
        if (previousmenu.Equals(GameManager.Instance.GetCurrentGameState())) {
            return;
        }
        // Only the main menu and level selection have their objects removed here; other previous
        // states leave theirs in place.
        switch (previousmenu) {
            case GameState.State.MAINMENU:
                if (GameObject.FindGameObjectWithTag("MainMenu")) {
                    Destroy(GameObject.FindGameObjectWithTag("MainMenu"));
                }
                break;
            
            case GameState.State.LEVELSELECTION:
                if (GameObject.FindGameObjectWithTag("LevelSelection")) {
                    Destroy(GameObject.FindGameObjectWithTag("LevelSelection"));
                }

                break;

           
        }
    }

    #endregion

    public void Notify(GameState.State state)
    {
        switch(state)
        {
            case GameState.State.MAINMENU:
                // The new menu is created before the old one is destroyed. The equality check in
                // DestroyPreviousMenu keeps this call from removing the menu just added.
                Instantiate(Resources.Load("Menus/MainMenu"));
                DestroyPreviousMenu();
                break;
            case GameState.State.LEVELSELECTION:
                Instantiate(Resources.Load("Menus/LevelSelection"));
                DestroyPreviousMenu();
                break;
            case GameState.State.LOADING:
                Instantiate(Resources.Load("Menus/Loading"));
                DestroyPreviousMenu();
                break;
           
        }
    }

    /// <summary>
    /// Destroys one object tagged "Popup" and reports whether one existed. Unity's Destroy takes
    /// effect at the end of the frame.
    /// </summary>
    public bool DestroyPopup()
    {
        if (GameObject.FindWithTag("Popup"))
        {
            Destroy(GameObject.FindWithTag("Popup"));

            return true;
        }

        return false;
    }

    /// <summary>
    /// Loads the popup prefab for the given type from Resources/Menus and instantiates it. Types
    /// without a case here create nothing.
    /// </summary>
    public void InstantiatePopup(PopupType type)
    {
        switch (type)
        {
            case PopupType.Setting:

                Instantiate(Resources.Load("Menus/Setting"));
                break;
            case PopupType.LevelUnlock:

                break;
            case PopupType.VideoAd:

                break;
            case PopupType.AdNotAvaliable:
                Instantiate(Resources.Load("Menus/NoAdAvailable"));
                break;
            case PopupType.VideoAdConfirmation:
                Instantiate(Resources.Load("Menus/VideoAdConfirmation"));
                break;
            case PopupType.NoMoreCoins:


                break;
            case PopupType.Pause:
                Instantiate(Resources.Load("Menus/PauseMenu"));
                break;
            case PopupType.LevelFail:
                Instantiate(Resources.Load("Menus/LevelFail"));
                break;
            
            case PopupType.LevelComplete:
                Instantiate(Resources.Load("Menus/LevelComplete"));
                break;
            case PopupType.RateUsConfirmation:
                Instantiate(Resources.Load("Menus/RateUsConfirmation"));
                break;
                case PopupType.RateUs:
                Instantiate(Resources.Load("Menus/RateUs"));
                break;

        }
    }
}
