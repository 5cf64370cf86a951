/*
 * Builds each menu and popup in code and registers it with Resources under a "Menus/" path.
 * Register passes each builder to Engine.BuildPrefab and stores the result under its path. The
 * builders share Build's helpers: Ui for roots, Label for texts, and Buttons for plain buttons.
 * They also fill the fields of the listener or Popup script on each root. Popup is the common
 * base: five popups are only a type, a message and button names, while Setting, LevelComplete and
 * RateUs call it and then add their own fields and buttons.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The menu and popup prefabs that the scripts load from Resources under Menus/.
/// </summary>
public static class Menus
{
    public static void Register()
    {
        // Each builder is passed as a delegate rather than called here, so Engine.BuildPrefab
        // decides when the object is made.
        Resources.Register("Menus/MainMenu", Engine.BuildPrefab(MainMenu));
        Resources.Register("Menus/LevelSelection", Engine.BuildPrefab(LevelSelection));
        Resources.Register("Menus/Loading", Engine.BuildPrefab(Loading));
        Resources.Register("Menus/StoryBoard", Engine.BuildPrefab(StoryBoard));
        Resources.Register("Menus/Setting", Engine.BuildPrefab(Setting));
        // Each button name is both the text the button shows and the name a click command looks
        // up, so renaming one changes what a player must type.
        Resources.Register("Menus/NoAdAvailable", Engine.BuildPrefab(() => Popup("NoAdAvailable", MenuManager.PopupType.AdNotAvaliable, "No video is available right now.", "Back")));
        Resources.Register("Menus/VideoAdConfirmation", Engine.BuildPrefab(() => Popup("VideoAdConfirmation", MenuManager.PopupType.VideoAdConfirmation, "Watch a video to unlock Explore mode?", "Video", "Back")));
        // The empty message still creates the Text label, so the Popup always has a
        // descriptionText, even when it shows nothing.
        Resources.Register("Menus/PauseMenu", Engine.BuildPrefab(() => Popup("PauseMenu", MenuManager.PopupType.Pause, "", "Resume", "Restart", "Home")));
        Resources.Register("Menus/LevelFail", Engine.BuildPrefab(() => Popup("LevelFail", MenuManager.PopupType.LevelFail, "The neighbour caught you!", "Restart", "Home")));
        Resources.Register("Menus/LevelComplete", Engine.BuildPrefab(LevelComplete));
        Resources.Register("Menus/RateUsConfirmation", Engine.BuildPrefab(() => Popup("RateUsConfirmation", MenuManager.PopupType.RateUsConfirmation, "Do you enjoy the game?", "RateUsYes", "RateUsLater", "RateUsNo")));
        Resources.Register("Menus/RateUs", Engine.BuildPrefab(RateUs));
    }

    static GameObject MainMenu()
    {
        GameObject root = Ui("MainMenu", null, "MainMenu");
        Label("Title", root, "Main Menu");
        // A click on any of these finds no script on the button itself, so it walks up to the root
        // and reaches MainMenuListener or OverallStart there.
        Buttons(root, "Play", "Explore", "Settings", "Share", "Facebook", "Twitter");
        GameObject sharePanel = Ui("SharePanel", root);
        // Scale zero keeps the share panel active but gives it no size, so show still lists it,
        // with a scale entry, and its buttons stay reachable.
        sharePanel.transform.localScale = Vector3.zero;
        sharePanel.AddComponent<DOTweenAnimation>();
        Label("Text", sharePanel, "Share the game with your friends");
        root.AddComponent<MainMenuListener>().sharePanel = sharePanel;
        root.AddComponent<OverallStart>();
        return root;
    }

    static GameObject LevelSelection()
    {
        GameObject root = Ui("LevelSelection", null, "LevelSelection");
        Label("Title", root, "Select a level");
        Buttons(root, "Back");
        GameObject container = Ui("Levels", root);
        LevelSelectionListener listener = root.AddComponent<LevelSelectionListener>();
        listener.LockedLevelSprite = new Sprite("LockedLevelSprite");
        listener.UnLockedLevelSprite = new Sprite("UnLockedLevelSprite");
        listener.CurrentLevelSprite = new Sprite("CurrentLevelSprite");
        // There are 18 buttons, one per level prefab that Scenes registers; index i holds "Level"
        // + (i + 1), so index 0 is Level1. Each starts with the locked sprite and a Lock image
        // child.
        listener.level_buttons = new Button[18];
        for (int i = 0; i < 18; i++)
        {
            listener.level_buttons[i] = Button("Level" + (i + 1), container);
            listener.level_buttons[i].gameObject.AddComponent<Image>().sprite = listener.LockedLevelSprite;
            Image("Lock", listener.level_buttons[i].gameObject, "Lock");
        }
        root.AddComponent<LevelSelectionFocus>().levelsContainer = container;
        return root;
    }

    static GameObject Loading()
    {
        GameObject root = Ui("Loading", null, "Loading");
        LoadingListener listener = root.AddComponent<LoadingListener>();
        listener.descriptionPanel = Ui("DescriptionPanel", root);
        listener.descriptionText = Label("Objective", listener.descriptionPanel, "");
        listener.loading = Ui("LoadingPanel", root);
        Label("Text", listener.loading, "Loading...");
        listener.playBtn = Button("Play", root);
        return root;
    }

    static GameObject StoryBoard()
    {
        GameObject root = Ui("StoryBoard");
        Buttons(root, "Cancel");
        // The cast holds because Image builds its object through Ui, which adds a RectTransform.
        RectTransform story = (RectTransform)Image("Story", root, "Story").transform;
        story.offsetMax = new Vector2(3058f, 0f);
        root.AddComponent<StoryBoard>().Story = story;
        return root;
    }

    /// <summary>
    /// A popup of the given type, tagged Popup, with its message and its buttons.
    /// </summary>
    static GameObject Popup(string name, MenuManager.PopupType type, string message, params string[] buttons)
    {
        // The Popup tag lets GameHost.Find("Popup") return the first active popup when no object
        // is named Popup.
        GameObject root = Ui(name, null, "Popup");
        Popup popup = root.AddComponent<Popup>();
        popup._popupType = type;
        popup.descriptionText = Label("Text", root, message);
        Buttons(root, buttons);
        return root;
    }

    static GameObject Setting()
    {
        // The message "Settings" and two plain buttons come from Popup. The Sound and Music
        // buttons are then added with Images, which are handed to the Popup together with both
        // on/off sprite pairs.
        GameObject root = Popup("Setting", MenuManager.PopupType.Setting, "Settings", "PrivacyPolicy", "Back");
        Popup popup = root.GetComponent<Popup>();
        popup.soundOn = new Sprite("soundOn");
        popup.soundOff = new Sprite("soundOff");
        popup.musicOn = new Sprite("musicOn");
        popup.musicOff = new Sprite("musicOff");
        popup.soundButtonImage = Button("Sound", root).gameObject.AddComponent<Image>();
        popup.musicButtonImage = Button("Music", root).gameObject.AddComponent<Image>();
        return root;
    }

    static GameObject LevelComplete()
    {
        // No plain buttons are passed, because these three need tags (NextBtn, RetryBtn, HomeBtn)
        // and Buttons cannot set a tag.
        GameObject root = Popup("LevelComplete", MenuManager.PopupType.LevelComplete, "");
        Button("Next", root, "NextBtn");
        Button("Restart", root, "RetryBtn");
        Button("Home", root, "HomeBtn");
        return root;
    }

    static GameObject RateUs()
    {
        GameObject root = Popup("RateUs", MenuManager.PopupType.RateUs, "Rate the game", "RateUsReview");
        Popup popup = root.GetComponent<Popup>();
        popup.StarImg = new Sprite("StarImg");
        popup.StarsPanel = Ui("StarsPanel", root);
        // Makes five buttons, Star1 to Star5, under StarsPanel, each starting with the EmptyStar
        // sprite.
        for (int i = 1; i <= 5; i++)
        {
            Button("Star" + i, popup.StarsPanel).gameObject.AddComponent<Image>().sprite = new Sprite("EmptyStar");
        }
        return root;
    }
}
