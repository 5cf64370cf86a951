/*
 * Drives the game's ads and cross-promotion panels through the TapdaqManager singleton. Start
 * registers two callbacks: readiness starts a timed loading sequence, and each available ad may
 * show the overall panel on the main menu. At level end it either shows a cross-promotion in the
 * Category panel or goes straight to the result popup, depending on whether a video ad is loaded.
 * Rewarded videos unlock explore mode and load the Gameplay scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class AdsManager : SingletonForScripts<AdsManager>
{

    /// <summary>
    /// Cached in Awake so that Start can register the callbacks with it.
    /// </summary>
    private TapdaqManager tapdaqManager;

    /// <summary>
    /// Panels that the cross-promotion images sit in; they are switched on and off with SetActive.
    /// </summary>
    public GameObject Overall,Category, CpLevelEnd;


    public Image overallImg,categoryImg, CpLevelEndImage;

   
    /// <summary>
    /// Setting this to false stops ShowOverAllMainMenu from ever showing the overall panel.
    /// </summary>
    public bool ShowOverallAd = true;
    public bool ShowCategoryAd = true;
    /// <summary>
    /// Stays true while the overall panel is hidden. OnAdAvailable and OverallStart check it to
    /// decide whether to show the panel again.
    /// </summary>
    public bool HiddenOverallMainMenu = true;
    /// <summary>
    /// Holds the level result so the Category panel buttons can later open the matching popup.
    /// </summary>
    public bool isLevelComplete = true;


    private void Awake()
    {
	Debug.Log("Tapdaq:Init");

	tapdaqManager = SingeltonBase<TapdaqManager>.Instance;
    }

    private void Start()
    {
	    // Tapdaq reports back through OnAdAvailable and OnTapdaqReady.
	    tapdaqManager.InitTapdaq(OnAdAvailable, OnTapdaqReady);

	    // Keeps the manager, with its panel references and flags, alive across scene loads.
	    DontDestroyOnLoad(gameObject);
    }

    
    public void OnAdAvailable(AdTypes type, AdSizes AdSize)
    {
	    Debug.Log("Tapdaq: Ad Is Available. [Type: " + type + ", Size: " + AdSize);
	    // Runs only while an object tagged MainMenu exists and the panel is hidden.
	    // ShowOverAllMainMenu still checks that the overall cross-promotion is loaded.
	    if (GameObject.FindWithTag("MainMenu") && HiddenOverallMainMenu) {
		    ShowOverAllMainMenu();
	    }
    }

    public void OnTapdaqReady()
    {
	    StartCoroutine(LoadCP());
    }
    public void onAdNotAvailable(AdTypes AdType)
    {
	    Debug.Log("Tapdaq: Ad Not Available. [Type: " + AdType + "]");
    }
    public void onTapdaqInitialized()
    {
	    Debug.Log("Tapdaq: Tapdaq Initialized");
    }


    /// <summary>
    /// Loads are staggered after Tapdaq is ready: overall banner at 2 s, rewarded and level-end
    /// videos at 7 s, category banner at 10 s.
    /// </summary>
    IEnumerator LoadCP()
    {
	    yield return new WaitForSeconds(2);
	    
	    SingeltonBase<TapdaqManager>.Instance.LoadCrossPromotion(AdTypes.CPOverAll, AdSizes.Large);

	    yield return new WaitForSeconds(5);
	    // The rewarded ad is requested whether or not ads are ignored. RequestForAd skips the
	    // video when ads are ignored.
	    RequestRewardedAd();
	    RequestForAd();
	    yield return new WaitForSeconds(3);

	    SingeltonBase<TapdaqManager>.Instance.LoadCrossPromotion(AdTypes.CPCategory, AdSizes.Large);
	    yield return new WaitForSeconds(3);
    }
    
    void RequestRewardedAd()
    {


	    SingeltonBase<TapdaqManager>.Instance.LoadAd(AdTypes.Rewarded);

    }

    #region Overall Ad
    public void ShowOverAllMainMenu()
    {
        if ( SingeltonBase<TapdaqManager>.Instance.IsCPLoaded(AdTypes.CPOverAll,AdSizes.Large) && ShowOverallAd)
        {
	        tapdaqManager.ShowCrosspromotionAd(overallImg,AdTypes.CPOverAll , AdSizes.Large);
	        Overall.SetActive(true);
	        // Clearing the flag means later availability callbacks do not show the panel again.
	        HiddenOverallMainMenu = false;
        }

    }
    public void HideOverAllMainMenu()
    {
        if (Overall.activeSelf)
        {
            Overall.SetActive(false);
            // Resetting the flag lets the next availability callback or OverallStart enable show
            // the panel again.
            HiddenOverallMainMenu = true;
        }
    }
    #endregion


    #region On Generals
    // Update is called once per frame
    void Update()
    {

    }


    public void RequestForAd()
    {
        if (UserPrefs.isIgnoreAds == false)
        {
            SingeltonBase<TapdaqManager>.Instance.LoadAd(AdTypes.Video);
        }
    }

    public void ShowAdOnLevelEnd()
    {
        // If a popup is open, the level-end cross-promotion is closed before the video plays.
        if (GameObject.FindWithTag("Popup")) { HideCpLevelEnd(); }
        if (UserPrefs.isIgnoreAds == false)
        {
            SingeltonBase<TapdaqManager>.Instance.ShowVideo();
        }
    }



    public void ShowAdorCpOnLevelEnd(bool levelCompleteStatus)
    {
        isLevelComplete = levelCompleteStatus;

        // The ad type alternates by level parity. Level 4 gets CPCategory and level 3 gets
        // CPOverAll. The same rule is repeated wherever the level-end ad type is needed.
        AdTypes adType = Variables.current_level%2==0? AdTypes.CPCategory : AdTypes.CPOverAll;
        // With no video loaded, the result popup waits until GetitNowCategory or CancelCategory
        // closes the Category panel.
        if ( !SingeltonBase<TapdaqManager>.Instance.IsVideoAdLoaded )
        {
            SingeltonBase<TapdaqManager>.Instance.ShowCrosspromotionAd(categoryImg, adType, AdSizes.Large);
            Category.SetActive(true);
        }
        else
        {
            if (isLevelComplete )
            {
                ShowLevelSuccess();
            }
            else
            {
                ShowLevelFail();
            }
        }
    }

    /// <summary>
    /// Opens the popup and also shows the level-end cross-promotion behind it.
    /// </summary>
    public void ShowLevelSuccess()
    {
        MenuManager.Instance.InstantiatePopup(MenuManager.PopupType.LevelComplete);
        ShowCpLevelEnd();
    }

    public void ShowLevelFail()
    {
	    MenuManager.Instance.InstantiatePopup(MenuManager.PopupType.LevelFail);
	    ShowCpLevelEnd();
    }

    public void ShowCpLevelEnd()
    {
	    AdTypes adType = Variables.current_level % 2 == 0 ? AdTypes.CPCategory : AdTypes.CPOverAll;
	    tapdaqManager.ShowCrosspromotionAd(CpLevelEndImage, adType, AdSizes.Large);
	    CpLevelEnd.SetActive(true);
    }

    public void HideCpLevelEnd()
    {
        CpLevelEnd.SetActive(false);
    }

    public void LoadRewardedVideo()
    {

        // Loads only if no rewarded ad is already ready, which avoids duplicate requests.
        if (UserPrefs.isIgnoreAds == false && SingeltonBase<TapdaqManager>.Instance.IsRewardedAdReady()==false )
        {
            Debug.Log("Load Rewarded Video");
			SingeltonBase<TapdaqManager>.Instance.LoadAd(AdTypes.Rewarded);
        }
    }

    public void ShowRewardedVideo()
    {
        if (UserPrefs.isIgnoreAds == false && SingeltonBase<TapdaqManager>.Instance.IsRewardedAdReady())
        {
	        // RewardUser runs as the reward callback.
	        SingeltonBase<TapdaqManager>.Instance.ShowRewardedVideo(RewardUser);
        }
    }
    public void RewardUser(Tapdaq.TDVideoReward videoReward)
    {
	    UserPrefs.isExploreModeUnlocked = true;
	    // Saves the unlock before the scene switch so it persists.
	    UserPrefs.Save();
	    SingletonForScripts<GAManager>.Instance.GALogs(GAManager.GAStates.ExploreMode);

	    MenuManager.Instance.currentGameMode = MenuManager.GameMode.Explore;
	    GameManager.Instance.SetGameState(GameState.State.LOADING);
	    SceneSwitcher.Instance.LoadScene("Gameplay");
    }

    public void GetitNowOverallMainMenu()
    {
        // The main menu always reports on CPOverAll and ignores level parity.
        tapdaqManager.CrosspromotionAction("GetItNow", AdTypes.CPOverAll);
       
    }

    public void GetitNowOverall()
    {
        AdTypes adType = Variables.current_level%2==0? AdTypes.CPCategory : AdTypes.CPOverAll;
        tapdaqManager.CrosspromotionAction("GetItNow", adType);
    }
    public void GetitNowCategory()
    {
	    AdTypes adType = Variables.current_level % 2 == 0 ? AdTypes.CPCategory : AdTypes.CPOverAll;
		tapdaqManager.CrosspromotionAction("GetItNow", adType);
		// The panel is hidden before the result popup opens, which matches the deferred path in
		// ShowAdorCpOnLevelEnd.
		Category.SetActive(false);
		if ( isLevelComplete )
        {
            ShowLevelSuccess();
        }
        else
        {
            ShowLevelFail();
        }
		
    }
    public void CancelCategory()
    {
	    AdTypes adType = Variables.current_level % 2 == 0 ? AdTypes.CPCategory : AdTypes.CPOverAll;
	    tapdaqManager.CrosspromotionAction("Cancel", adType);
		Category.SetActive(false);
		if (isLevelComplete)
        {
            ShowLevelSuccess();
        }
        else
        {
            ShowLevelFail();
        }
    }
    #endregion



}
