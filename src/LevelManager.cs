/*
 * Spawns the level prefab when GameManager enters GAMEPLAY and runs the win and loss sequences.
 * Notify is the observer callback, and SpawnLevel logs the start event and instantiates a prefab.
 * LevelComplete and LevelFail silence NPC and player audio, hide the HUD, stop the player and turn
 * off the preview camera before handing off to the processing methods. Variables.LevelComplete and
 * Variables.LevelFail, cleared in Start and ResetStatus, mark an end as already handled. The
 * LOADING check keeps either end from being processed during a load.
 */
using UnityEngine;

public class LevelManager : Singleton<LevelManager>, IObserver {

    public GameObject[] Levels;

    public static LevelManager Instance
    {
        get { return mInstance; }
        set { mInstance = value; }
    }

    // Use this for initialization
    void Start () {
        Variables.LevelComplete = false;
        Variables.LevelFail = false;
        Inventory.Reset();
    }

    public void Notify(GameState.State state)
    {
        switch (state)
        {
            case GameState.State.GAMEPLAY:
                SpawnLevel();
                break;
        }
    }

    void SpawnLevel()
    {

        if (!MenuManager.Instance.currentGameMode.Equals(MenuManager.GameMode.Explore))
        {
            SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.LevelStart);
            // Level numbers start at 1, so current_level 3 spawns Levels[2].
            Instantiate(Levels[Variables.current_level-1]);
        }
        else
        {
            SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.ExploreStart);
            // Explore mode always uses the last prefab in the array, whatever the current level.
            Instantiate(Levels[Levels.Length - 1]);
        }
    }

    public void ResetStatus()
    {
        Variables.LevelFail = false;
        Variables.LevelComplete = false;
    }

    public void LevelComplete()
    {
        if (!Variables.LevelComplete && !GameManager.Instance.GetCurrentGameState().Equals(GameState.State.LOADING))
        {
            // This lookup and the ones below need objects tagged Enemy, Player and Hud to be
            // present in the scene.
            AudioSource[] allSounds = GameObject.FindWithTag("Enemy").GetComponentsInChildren<AudioSource>();

            for (int i = 0; i < allSounds.Length; i++)
            {
                allSounds[i].enabled = false;
            }

            GameObject.FindWithTag("Player").GetComponent<AudioSource>().enabled = false;

            SoundManager.Instance.MuteMusic(true, false);

            GameObject.FindWithTag("Hud").GetComponent<CanvasGroup>().alpha = 0.0f;

            GameObject.FindWithTag("Player").GetComponent<JoyStickNew.Controller3DExample>().movementSpeed = 0;

            GameObject.FindWithTag("Hud").GetComponent<HudView>().HideJoystick();

            GameObject.FindWithTag("Enemy").GetComponent<PreviewCamController>().DisableCamera();

            // Until the player has rated, every third level (3, 6, 9) shows the rating popup
            // instead. On that path LevelCompleteProcessing is not called here, so LevelComplete
            // stays false. Level 4 gives 4 % 3 = 1 and goes straight to processing.
            if(!UserPrefs.isRatesUS && Variables.current_level%3==0)
            {
                MenuManager.Instance.InstantiatePopup(MenuManager.PopupType.RateUsConfirmation);
            }
            else
            {
                LevelCompleteProcessing();
            }
        }
    }

    NPCController npc_controller;

    public void LevelFail()
    {
        AudioSource[] allSounds = GameObject.FindWithTag("Enemy").GetComponentsInChildren<AudioSource>();

        for (int i = 0; i < allSounds.Length; i++)
        {
            allSounds[i].enabled = false;
        }

        GameObject.FindWithTag("Player").GetComponent<AudioSource>().enabled = false;

        SoundManager.Instance.MuteMusic(true, false);

        GameObject.FindWithTag("Hud").GetComponent<CanvasGroup>().alpha = 0.0f;

        GameObject.FindWithTag("Player").GetComponent<JoyStickNew.Controller3DExample>().movementSpeed = 0;

        GameObject.FindWithTag("Hud").GetComponent<HudView>().HideJoystick();

        GameObject.FindWithTag("Enemy").GetComponent<PreviewCamController>().DisableCamera();

        // The NPCController is looked up once and cached for later failures.
        if (npc_controller == null)
        {
            npc_controller = GameObject.FindWithTag("Enemy").GetComponent<NPCController>();
        }

        npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.ATTACK);

        // The shutdown steps and the attack animation above run on every call. Only the ad step is
        // guarded against repeats and against loading.
        if (!Variables.LevelFail && !GameManager.Instance.GetCurrentGameState().Equals(GameState.State.LOADING))
        {
            LevelFailProcessing();
        }
    }

    public void LevelCompleteProcessing()
    {
        Variables.LevelComplete = true;
        SingletonForScripts<AdsManager>.Instance.ShowAdorCpOnLevelEnd(true);
    }

    public void LevelFailProcessing()
    {
        Variables.LevelFail = true;
        SingletonForScripts<AdsManager>.Instance.ShowAdorCpOnLevelEnd(false);
    }
}
