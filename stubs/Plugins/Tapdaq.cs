// Stand-in for the Tapdaq ad service: no ads are fetched or shown; loading an ad makes it ready at
// once, showing one prints what would be shown and uses it up.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum AdTypes { Video, Rewarded, CPOverAll, CPCategory }

public enum AdSizes { Large }

namespace Tapdaq
{
    public class TDVideoReward
    {
    }
}

public class TapdaqManager : MonoBehaviour
{
    readonly HashSet<AdTypes> loaded = new HashSet<AdTypes>();
    Action<AdTypes, AdSizes> adAvailable;

    public void InitTapdaq(Action<AdTypes, AdSizes> onAdAvailable, Action onReady)
    {
        adAvailable = onAdAvailable;
        onReady();
    }

    public void LoadAd(AdTypes type)
    {
        loaded.Add(type);
        adAvailable?.Invoke(type, AdSizes.Large);
    }

    public void LoadCrossPromotion(AdTypes type, AdSizes size)
    {
        loaded.Add(type);
        adAvailable?.Invoke(type, size);
    }

    public bool IsVideoAdLoaded
    {
        get { return loaded.Contains(AdTypes.Video); }
    }

    public bool IsRewardedAdLoaded
    {
        get { return loaded.Contains(AdTypes.Rewarded); }
    }

    public bool IsRewardedAdReady()
    {
        return IsRewardedAdLoaded;
    }

    public bool IsCPLoaded(AdTypes type, AdSizes size)
    {
        return loaded.Contains(type);
    }

    public void ShowVideo()
    {
        if (loaded.Remove(AdTypes.Video))
        {
            Console.WriteLine("Ad: video");
        }
    }

    public void ShowRewardedVideo(Action<Tapdaq.TDVideoReward> onReward)
    {
        if (loaded.Remove(AdTypes.Rewarded))
        {
            Console.WriteLine("Ad: rewarded video");
            // The reward callback runs inside ShowRewardedVideo, before it returns, whereas a real
            // ad service rewards only after the video has played. With no loaded rewarded ad,
            // nothing happens and onReward is never called.
            onReward(new Tapdaq.TDVideoReward());
        }
    }

    public void ShowCrosspromotionAd(Image image, AdTypes type, AdSizes size)
    {
        image.sprite = new Sprite("CrossPromotion" + type);
        Console.WriteLine("Ad: cross-promotion " + type);
    }

    public void CrosspromotionAction(string action, AdTypes type)
    {
        Console.WriteLine("Ad: cross-promotion " + type + " " + action);
    }
}
