/*
 * Sends the game's analytics events to GameAnalytics through one shared instance reached via
 * SingletonForScripts. Callers such as LevelManager pass a GAStates value to GALogs. GALogs turns
 * it into a colon-separated design event id and hands it to LogDesignEvent. Purchase and
 * virtual-currency calls go straight to their own methods. Each method that sends to the SDK first
 * checks UserPrefs.isAmazonBuild and returns early when it is set. Level events read
 * Variables.current_level at the moment of the call, so it must already hold the level being
 * started, won or lost.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class GAManager : SingletonForScripts<GAManager>
{
    /// <summary>
    /// These are the UI and flow moments that GALogs can report, and each one has its own case
    /// there. The id sent need not match the member name: Setting sends MainMenu:Settings, MainMenu
    /// sends MainMenu:Play, and the Restart members send Retry.
    /// </summary>
    public enum GAStates
    {
        LevelComplete, LevelCompleteRestart,
        LevelCompleteHome, LevelCompleteNext,
        LevelFail, LevelFailRestart, LevelFailHome,
        LevelStart, Pause, PauseRestart, PauseHome,
        PauseResume, Splash, RateUsCancel, Setting, Facebook, Twitter,RateUs, MainMenu, ExploreMode, ExploreStart, ExploreEnd
    };

    /// <summary>
    /// Cart label passed with every Google Play business event.
    /// </summary>
    const string cartType = "Shop";

    public void GALogs(GAStates state)
    {
        // LevelStart, LevelComplete and LevelFail append the current level number, so with
        // Variables.current_level at 5, LevelStart sends LevelStart:5. Every other member sends a
        // fixed id, and a value without a case would send nothing.
        switch (state)
        {

            case GAStates.Splash:
                LogDesignEvent("GameLaunch:Splash");
                break;

            case GAStates.LevelComplete:
                LogDesignEvent("LevelComplete:" + Variables.current_level);
                break;

            case GAStates.LevelCompleteRestart:
                LogDesignEvent("LevelComplete:Retry");
                break;

            case GAStates.LevelCompleteHome:
                LogDesignEvent("LevelComplete:Home");
                break;

            case GAStates.LevelCompleteNext:
                LogDesignEvent("LevelComplete:Next");
                break;

            case GAStates.LevelFail:
                LogDesignEvent("LevelFail:" + Variables.current_level);
                break;

            case GAStates.LevelFailHome:
                LogDesignEvent("LevelFail:Home");
                break;

            case GAStates.LevelFailRestart:
                LogDesignEvent("LevelFail:Retry");
                break;

            case GAStates.LevelStart:
                LogDesignEvent("LevelStart:" + Variables.current_level);
                break;

            case GAStates.Pause:
                LogDesignEvent("Pause");
                break;

            case GAStates.PauseRestart:
                LogDesignEvent("Pause:Retry");
                break;

            case GAStates.PauseHome:
                LogDesignEvent("Pause:Home");
                break;

            case GAStates.PauseResume:
                LogDesignEvent("Pause:Resume");
                break;

            case GAStates.Setting:
                LogDesignEvent("MainMenu:Settings");
                break;

            case GAStates.Facebook:
                LogDesignEvent("MainMenu:Facebook");
                break;

            case GAStates.Twitter:
                LogDesignEvent("MainMenu:Twitter");
                break;
            case GAStates.RateUs:
                LogDesignEvent("RateUS:Rate");
                break;
            case GAStates.RateUsCancel:
                LogDesignEvent("RateUS:Cancel");
                break;
            case GAStates.MainMenu:
                LogDesignEvent("MainMenu:Play");
                break;
            case GAStates.ExploreMode:
                LogDesignEvent("MainMenu:ExploreMode");
                break;
            case GAStates.ExploreStart:
                LogDesignEvent("Gameplay:ExploreModeStart");
                break;
            case GAStates.ExploreEnd:
                LogDesignEvent("Gameplay:ExploreModeEnd");
                break;

        }

    }

    /// <summary>
    /// TO track in-app costs
    /// </summary>
    /// <param name="amount"></param>
    /// <param name="itemType"></param>
    /// <param name="itemId"></param>
    /// <param name="receipt"></param>
    /// <param name="signature"></param>
    public void LogBusinessEvent(int amount, string itemType, string itemId, string receipt, string signature)
    {
        // Amazon builds report no purchases. Other builds record a Google Play business event
        // priced in Constants.INAPP_CURRENCY, where GameAnalytics reads amount in cents, so a
        // price of 0.99 is passed as 99.
        if (UserPrefs.isAmazonBuild)
        {
            return;
        }
        else
        {
            GameAnalytics.NewBusinessEventGooglePlay(Constants.INAPP_CURRENCY, amount, itemType, itemId, cartType, receipt, signature);
        }
    }

    public void LogProgressionEvent(GAProgressionStatus status, string world, string point, string phase, int prize)
    {
        if (UserPrefs.isAmazonBuild)
        {
            return;
        }
    }

    /// <summary>
    /// To track source/sink of virtual currencies
    /// </summary>
    /// <param name="isSink">true = sink (consumes virtual currency), false = source (generates virtual currency)</param>
    /// <param name="currencyType"> name of virtual currency for e.g.: gold, coins, etc.</param>
    /// <param name="amount">amount of virtual currency gained or consumed</param>
    /// <param name="eventName">type of currency flow: e.g. in-app purchase, reward, etc.</param>
    /// <param name="itemId">id of the particular item using that currency.</param>
    public void LogResourceEvent(bool isSink, string currencyType, float amount, string eventName, string itemId)
    {
        if (UserPrefs.isAmazonBuild)
        {
            return;
        }
        else
        {
            // isSink only picks the flow type and both calls get the same remaining arguments, so
            // spending 10 coins and earning 10 coins differ only in Sink versus Source.
            if (isSink)
            {
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, currencyType, amount, eventName, itemId);
            }
            else
            {
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, currencyType, amount, eventName, itemId);
            }
        }
    }

    /// <summary>
    /// To keep track of how many features using within your game
    /// </summary>
    /// <param name="eventName">name of new dimension. test or content/progression/story/etc.</param>
    public void LogDesignEvent(string eventName)
    {
        // Every GALogs event passes through here, so this one Amazon check also silences all of
        // them.
        if (UserPrefs.isAmazonBuild)
        {
            return;
        }
        else
        {
            GameAnalytics.NewDesignEvent(eventName);
        }
    }

    public void LogErrorEvent(string error)
    {
        if (UserPrefs.isAmazonBuild)
        {
            return;
        }
    }

}
