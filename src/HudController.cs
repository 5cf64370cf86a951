/*
 * Drives the in-game HUD. It reacts to button presses by opening and closing doors, toggling night
 * vision, sliding a secondary camera view in and out, showing the level description panel and
 * pausing the game. At Start it finds its HudView, the shed door's LockedDoorController and the
 * player's HidePlayer by tag, and every method after that goes through these cached references. It
 * also moves the tutorial forward: the interact press advances it, and the description button ends
 * it and saves that it is finished. Two bool fields record the open or closed state of the
 * description panel and the camera view across clicks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AdvancedNightVision;

public class HudController : MonoBehaviour
{
    HudView view;
    LockedDoorController _lockedDoorController;
    HidePlayer _hidePlayer;
    /// <summary>
    /// Flips on each description button press; it starts false, so the first press opens the panel.
    /// </summary>
    bool toggleDescriptionButton;
    /// <summary>
    /// Starts true, so the first camera button press runs the collapse animation, not the expand
    /// one.
    /// </summary>
    bool toggleCameraButton = true;
    // Use this for initialization
    void Start()
    {
        // All three lookups depend on objects with these tags existing in the scene when Start
        // runs; every handler below uses the cached components.
        view = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudView>();
        _lockedDoorController = GameObject.FindGameObjectWithTag("ShedDoor").GetComponent<LockedDoorController>();
        _hidePlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<HidePlayer>();
        // In Explore mode the text is set once here from the last level entry, and
        // ShowCurrentDescription leaves it unchanged in that mode.
        if (MenuManager.Instance.currentGameMode.Equals(MenuManager.GameMode.Explore)) {
           view.descriptionText.text = view._levelByLevelDescriptions[view._levelByLevelDescriptions.Length - 1].levelDescriptions[0];
        }

    }

    public void OnButtonClickDoorOpen(DoorController door)
    {
        SoundManager.Instance.PlaySound(SoundManager.SoundState.DOOROPEN);
        door.DoorOpen();
    }

    public void OnButtonClickDoorClose(DoorController door)
    {
        SoundManager.Instance.PlaySound(SoundManager.SoundState.DOORCLOSE);
        door.DoorClose();
    }

    public void OnInteractBtnClick()
    {
        // The button is hidden before the activity is processed, so a second press cannot reach
        // ProcessPlayerActivity while it handles the first one.
        view.HideInteractBtn();

        ActivityManager.Instance.ProcessPlayerActivity();
        SingletonForScripts<TutorialManager>.Instance.ExecuteTutorial(TutorialManager.TutorialStates.MoveCamera, 1);
    }

    public void OnActivityBtnClick()
    {
        
        _lockedDoorController.OpenDoor();
    }

    public void OnHideBtnClick()
    {
        _hidePlayer.Hide();
    }

    public void OnNightVisionBtnClick()
    {
        // Toggles the night vision component on the player camera by reading its enabled flag and
        // writing back the opposite value.
        if (view.PlayerCamera.GetComponent<AdvancedNightVision.AdvancedNightVision>().enabled is false)
        {
            view.PlayerCamera.GetComponent<AdvancedNightVision.AdvancedNightVision>().enabled = true;
        }
        else
        {
             view.PlayerCamera.GetComponent<AdvancedNightVision.AdvancedNightVision>().enabled = false;
        }
    }

    public void DescriptionButton()
    {
        // The toggle decides the direction: true plays the popup tween forward and shows the down
        // sprite, false plays it backwards and shows the info sprite.
        toggleDescriptionButton = !toggleDescriptionButton;
        if (toggleDescriptionButton)
        {
            PlayDescrptionPopupAnimation(true);
            view.descriptionButtonImage.sprite = view.descriptionButtonSpriteDown;
        }
        else
        {
            PlayDescrptionPopupAnimation(false);
            view.descriptionButtonImage.sprite = view.descriptionButtonSpriteInfo;
        } if (UserPrefs.isTutorialFinished)
        {
            return;
        }
        if (!SingletonForScripts<TutorialManager>.Instance._currentTutorialState.Equals(TutorialManager.TutorialStates.InformationButton))
        {
            return;
        }
        // Turns off the first child of the description button image, then shows the camera button
        // and joystick before the tutorial moves to its idle state.
        view.descriptionButtonImage.transform.GetChild(0).gameObject.SetActive(false);
        view.CameraButtonImage.gameObject.SetActive(true);
        view.ShowJoystick();
        SingletonForScripts<TutorialManager>.Instance.ExecuteTutorial(TutorialManager.TutorialStates.TutorialIdle,2);
        UserPrefs.isTutorialFinished = true;
        UserPrefs.Save();
        
    }

    public void CameraButton()
    {
        toggleCameraButton = !toggleCameraButton;
        if (toggleCameraButton)
        {
            // StopAllCoroutines ends any camera animation still running, so two animations never
            // change the rect at the same time. It does not cancel the Invoke queued by
            // ShowCurrentDescription.
            StopAllCoroutines();
            StartCoroutine(CameraAnimation(true));
        }
        else
        {
            StopAllCoroutines();
            StartCoroutine(CameraAnimation(false));
        }
    }

    IEnumerator CameraAnimation(bool isForward)
    {
        bool loop = true;
        // Each step changes the camera viewport width by 0.01 and moves the camera button by 0.01
        // × 1100 = 11 units in the same direction.
        float incrementFactor = isForward ? 0.01f : -0.01f;
        view.butcherCamera.enabled = true;
        
        while (loop)
        {
            if (isForward)
            {
                // The limit is checked before the step, so one more step is applied after it is
                // crossed. For example, at width 0.305 the loop is marked to end, and the width
                // grows to 0.315 before the coroutine exits.
                if (view.butcherCamera.rect.width > 0.3f)
                {
                 loop = false;
                }
            }
            else
            {
                if (view.butcherCamera.rect.width < 0f)
                {
                    loop = false;
                    // The camera is disabled only after the width has dropped below zero, once the
                    // collapse is done.
                    view.butcherCamera.enabled = false;
                }
            }
           
            // WaitForSeconds uses scaled time, so this animation stops while PauseButton has set
            // timeScale to 0.
            yield return new WaitForSeconds(0.00001f); 
            view.butcherCamera.rect = new Rect(view.butcherCamera.rect.x, view.butcherCamera.rect.y,
                view.butcherCamera.rect.width + incrementFactor, view.butcherCamera.rect.height);
            view.CameraButtonImage.rectTransform.anchoredPosition = new Vector2(view.CameraButtonImage.rectTransform.anchoredPosition.x + incrementFactor * 1100, view.CameraButtonImage.rectTransform.anchoredPosition.y);
        }
    }

    /// <summary>
    /// Does nothing until the tutorial is finished. After that, it shows the focus image and hides
    /// it again three seconds later.
    /// </summary>
    public void ShowCurrentDescription(int index)
    {
        if (!UserPrefs.isTutorialFinished)
        {
            return;
        }
        if (!MenuManager.Instance.currentGameMode.Equals(MenuManager.GameMode.Explore))
        {
            // Levels are 1-based, so level 1 reads entry 0. The index picks a line within that
            // level's descriptions.
            view.descriptionText.text = view._levelByLevelDescriptions[Variables.current_level-1].levelDescriptions[index];
        }
        view.ShowDescriptionFocusImage();
        // Invoke calls the method by its name, so HideFocusImage must keep that name. Each call
        // queues another hide.
        Invoke("HideFocusImage", 3f);
    }

    void PlayDescrptionPopupAnimation(bool value)
    {
        if (value)
        {
            // The tween sits on a parent of the description text, so the panel's tween component
            // must be on that parent hierarchy.
            view.descriptionText.GetComponentInParent<DG.Tweening.DOTweenAnimation>().DOPlayForward();
        }
        else
        {
            view.descriptionText.GetComponentInParent<DG.Tweening.DOTweenAnimation>().DOPlayBackwards();
        }
    }

    public void PauseButton()
    {
        MenuManager.Instance.InstantiatePopup(MenuManager.PopupType.Pause);
        // Setting the time scale to 0 freezes scaled-time gameplay. The pause popup is created
        // before the freeze.
        Time.timeScale = 0f;
    }
    public void HideFocusImage()
    {
        view.HideDescriptionFocusImage();
    }
}
