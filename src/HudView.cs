/*
 * Holds the HUD's scene references (buttons, images, cameras, joystick, description data) and
 * shows or hides them. It forwards every button press to the HudController on the same GameObject.
 * On Start it hides the interact button, hides the camera button image in Explore mode, and shows
 * the goggles button only above level 2. It also remembers which door the open or close buttons
 * last applied to, so a press acts on that door.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudView : MonoBehaviour {

    /// <summary>
    /// Found on this GameObject at Start; every click forwarder calls through it.
    /// </summary>
    HudController _hudController;
    public Button DoorOpenButton,DoorCloseButton;
    /// <summary>
    /// The door the open or close buttons act on. Whichever show method ran last sets it.
    /// </summary>
    public DoorController _Ref;
    public GameObject DescriptionFocusImage;
    public Button interactBtn;
    public Button ActivityBtn;
    public Button HideBtn;
    public Button CameraBtn;
    public Text descriptionText;
    public Image descriptionButtonImage;
    public Sprite descriptionButtonSpriteInfo;
    public Sprite descriptionButtonSpriteDown;
    public Camera butcherCamera;
    public Image CameraButtonImage;
    public CanvasGroup AlertImg;
    public GameObject PlayerCamera;
    public GameObject Joystick,gogglesBtn;

    [System.Serializable]
    public class LevelByLevelDescriptions {
        [TextArea]
        public string[] levelDescriptions;
    }
    public LevelByLevelDescriptions[] _levelByLevelDescriptions;
    // Use this for initialization
    void Start () {
        // HudController must be on this same GameObject, or every forwarded click would have no
        // target.
        _hudController = gameObject.GetComponent<HudController>();
        HideInteractBtn();
        if (MenuManager.Instance.currentGameMode.Equals(MenuManager.GameMode.Explore))
        {
            CameraButtonImage.enabled = false;
        }
        // The goggles button appears from level 3 upward and is hidden on levels 1 and 2.
        if (Variables.current_level > 2) {
            ShowGogglesBtn();
        }
		else {
            HideGogglesBtn();
        }
	}

    public void OnButtonClickDoorOpen()
    {
        // Passes the stored door rather than taking one as a parameter, so DoorOpenButtonShow must
        // have run first.
        _hudController.OnButtonClickDoorOpen(_Ref);
    }

    public void OnButtonClickDoorClose()
    {
        _hudController.OnButtonClickDoorClose(_Ref);
    }

    public void DoorOpenButtonShow(DoorController _doorController)
    {
        DoorOpenButton.gameObject.SetActive(true);
        // Overwrites the door reference, so a later show for another door redirects both the open
        // and close buttons.
        _Ref = _doorController;
    }

    public void DoorCloseButtonshow(DoorController _doorController)
    {
        DoorCloseButton.gameObject.SetActive(true);
        // Shares the same reference as the open button; the close button acts on the most recently
        // shown door.
        _Ref = _doorController;
    }

    public void DoorOpenButtonHide()
    {
        DoorOpenButton.gameObject.SetActive(false);
    }

    public void DoorCloseButtonHide()
    {
        DoorCloseButton.gameObject.SetActive(false);
    }

    public void OnInteractBtnClick()
    {
        _hudController.OnInteractBtnClick();
    }

    public void ShowInteractBtn()
    {
        interactBtn.gameObject.SetActive(true);
    }

    public void HideInteractBtn()
    {
        interactBtn.gameObject.SetActive(false);
    }
    public void ShowCameraBtn()
    {
        CameraBtn.gameObject.SetActive(true);
    }

    public void HideCameraBtn()
    {
        CameraBtn.gameObject.SetActive(false);
    }
    public void OnActivityBtnClick()
    {
        _hudController.OnActivityBtnClick();
    }

    public void ShowActivityBtn()
    {
        ActivityBtn.gameObject.SetActive(true);
    }

    public void HideActivityBtn()
    {
        ActivityBtn.gameObject.SetActive(false);
    }

    public void OnHideBtnClick()
    {
        _hudController.OnHideBtnClick();
    }

    public void ShowHideBtn()
    {
       HideBtn.gameObject.SetActive(true);
    }

    public void HideHideBtn()
    {
       HideBtn.gameObject.SetActive(false);
    }

    public void OnNightVisionBtnClick()
    {
        _hudController.OnNightVisionBtnClick();
    }

    public void ShowJoystick() {
        Joystick.SetActive(true);
    }
    public void HideJoystick() {
        Joystick.SetActive(false);
    }

    public void ShowGogglesBtn() {
        gogglesBtn.SetActive(true);
    }

    public void HideGogglesBtn() {
        gogglesBtn.SetActive(false);
    }

    public void ShowDescriptionFocusImage()
    {
        DescriptionFocusImage.SetActive(true);
    }

    public void HideDescriptionFocusImage()
    {
        DescriptionFocusImage.SetActive(false);
    }
	
}
