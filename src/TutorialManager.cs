/*
 * Runs the level 1 and level 2 HUD tutorial as a set of states. Start either treats the tutorial
 * as finished (saved flag, or reaching level 3) and restores the HUD, or records the level and
 * runs its first step. Later states arrive through the public ExecuteTutorial with a state and the
 * level it belongs to. Each step shows one description from the level's entry and marks it done,
 * and several steps freeze or resume time.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : SingletonForScripts<TutorialManager>
{
    [Header("Size of This Array = Tutorial Levels")]
    public TutorialDescriptions[] _tutorialDescriptions;
    public TutorialStates _currentTutorialState;

    [System.Serializable]
    public class TutorialDescriptions
    {
        [Header("Size of Arrays Below = Number of Descriptions in Level")]
        [TextArea]
        public string[] descriptions;
        /// <summary>
        /// Parallel to descriptions: flag n is set when description n is shown, in memory only, not
        /// through UserPrefs.
        /// </summary>
        public bool[] isThisStepDone;
    }

    public enum TutorialStates
    {
        TutorialIdle, Joystick, StoneDistraction, MoveCamera, Completion1, InformationButton, CameraButton
    }

    HudView _hudView;
    int _currentTutorialLevel;

    void Awake()
    {
        _hudView = gameObject.GetComponent<HudView>();
    }

    // Use this for initialization
    void Start()
    {
        // Reaching level 3 saves the tutorial as finished before the check below, so later runs
        // skip it while the flag stays set.
        if (Variables.current_level.Equals(3))
        {
            UserPrefs.isTutorialFinished = true;
            UserPrefs.Save();
        }

        // A finished tutorial shows the description panel, hides the description button's first
        // child and shows the joystick straight away.
        if (UserPrefs.isTutorialFinished)
        {
            PlayForwardAnimation(_hudView.descriptionText.gameObject, true);
            _hudView.descriptionButtonImage.transform.GetChild(0).gameObject.SetActive(false);
            _hudView.ShowJoystick();
            return;
        }

        // Set only for an unfinished tutorial. ExecuteTutorial ignores calls whose level number
        // differs from it.
        _currentTutorialLevel = Variables.current_level;

        // Level 1 starts at Joystick with the description button, butcher camera and camera button
        // hidden. Level 2 starts at InformationButton with the joystick hidden.
        if (Variables.current_level.Equals(1))
        {
            ExecuteTutorial(TutorialStates.Joystick, 1);
            _hudView.descriptionButtonImage.gameObject.SetActive(false);
            _hudView.butcherCamera.gameObject.SetActive(false);
            _hudView.CameraButtonImage.gameObject.SetActive(false);

            return;
        }
        else if (Variables.current_level.Equals(2))
        {
            ExecuteTutorial(TutorialStates.InformationButton, 2);
            _hudView.HideJoystick();
            _hudView.CameraButtonImage.gameObject.SetActive(false);

            return;
        }
    }

    /// <summary>
    /// Calls for a finished tutorial or another level do nothing. For level 1 states an already
    /// shown step falls through to TutorialIdle, which unfreezes time and hides the text, while
    /// level 2 states just return.
    /// </summary>
    public void ExecuteTutorial(TutorialStates state, int LevelNumberToExecuteTutorial)
    {
        if (UserPrefs.isTutorialFinished)
        {
            return;
        }

        if (_currentTutorialLevel != LevelNumberToExecuteTutorial)
        {
            return;
        }

        _currentTutorialState = state;

        switch (state)
        {
            case TutorialStates.Joystick:
                // The step index is both description and done-flag index: Joystick 0,
                // StoneDistraction 1, MoveCamera 2, Completion1 3.
                if (ifThisStepIsAlreadyDone(0))
                {
                    ExecuteTutorial(TutorialStates.TutorialIdle, _currentTutorialLevel);
                }
                else
                {
                    PlayForwardAnimation(_hudView.descriptionText.gameObject, true);
                    ShowText(0);
                }
                break;
            case TutorialStates.StoneDistraction:
                if (ifThisStepIsAlreadyDone(1))
                {
                    ExecuteTutorial(TutorialStates.TutorialIdle, _currentTutorialLevel);
                }
                else
                {
                    PlayForwardAnimation(_hudView.descriptionText.gameObject, true);
                    ShowText(1);
                    FreezeGame(true);
                }
                break;
            case TutorialStates.MoveCamera:
                if (ifThisStepIsAlreadyDone(2))
                {
                    ExecuteTutorial(TutorialStates.TutorialIdle, _currentTutorialLevel);
                }
                else
                {
                    PlayForwardAnimation(_hudView.descriptionText.gameObject, true);
                    ShowText(2);
                    FreezeGame(false);
                }
                break;
            case TutorialStates.Completion1:
                if (ifThisStepIsAlreadyDone(3))
                {
                    ExecuteTutorial(TutorialStates.TutorialIdle, _currentTutorialLevel);
                }
                else
                {
                    PlayForwardAnimation(_hudView.descriptionText.gameObject, true);
                    ShowText(3);
                    FreezeGame(false);
                }
                break;

            case TutorialStates.InformationButton:
                if (ifThisStepIsAlreadyDone(0))
                {
                    return;
                }
                ShowText(0);
                PlayForwardAnimation(_hudView.descriptionText.gameObject, true);
                PlayForwardAnimation(_hudView.descriptionButtonImage.transform.GetChild(0).gameObject, true);
                // Time stays at 0 until a later state such as CameraButton or TutorialIdle sets it
                // back to 1.
                FreezeGame(true);
                break;
            case TutorialStates.CameraButton:
                if (ifThisStepIsAlreadyDone(1))
                {
                    return;
                }
                _hudView.CameraButtonImage.gameObject.SetActive(true);
                _hudView.CameraButtonImage.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlay();
                FreezeGame(false);
                ShowText(1);
                break;
            case TutorialStates.TutorialIdle:
                FreezeGame(false);
                PlayForwardAnimation(_hudView.descriptionText.gameObject, false);
                break;
        }
    }

    void FreezeGame(bool value)
    {
        Time.timeScale = (value) ? 0 : 1;
    }

    void ShowText(int index)
    {
        // Indexed by current_level - 1, so level 1 reads element 0 and level 2 element 1. Showing
        // a text also marks its step done.
        _hudView.descriptionText.text = _tutorialDescriptions[(Variables.current_level - 1)].descriptions[index];
        StepCompleted(index);
    }

    void PlayForwardAnimation(GameObject obj, bool value)
    {
        // The tween is looked up on the object or its parents, so the text's enclosing panel can
        // carry the animation.
        if (value)
            obj.GetComponentInParent<DG.Tweening.DOTweenAnimation>().DOPlayForward();
        else
            obj.GetComponentInParent<DG.Tweening.DOTweenAnimation>().DOPlayBackwards();
    }

    void StepCompleted(int index)
    {
        _tutorialDescriptions[(Variables.current_level - 1)].isThisStepDone[index] = true;
    }

    bool ifThisStepIsAlreadyDone(int index)
    {
        return _tutorialDescriptions[(Variables.current_level - 1)].isThisStepDone[index];
    }
}
