using UnityEngine;

/// <summary>
/// The player's activity spot in a level: the Interact button appears in its trigger, and
/// interacting picks up its item, hands the neighbour its activity and ends the levels that the
/// neighbour's own activities never complete.
/// </summary>
public class ActivityManager : Singleton<ActivityManager>
{
    public int TargetNum;
    public Transform target;

    /// <summary>
    /// The item lying at the spot, if any (level 4's plate).
    /// </summary>
    public GameObject item;

    public static ActivityManager Instance
    {
        get { return mInstance; }
        set { mInstance = value; }
    }

    void OnTriggerEnter(Collider collide)
    {
        if (collide.CompareTag("Player"))
        {
            GameObject.FindGameObjectWithTag("Hud").GetComponent<HudView>().ShowInteractBtn();
            SingletonForScripts<TutorialManager>.Instance.ExecuteTutorial(TutorialManager.TutorialStates.StoneDistraction, 1);
        }
    }

    public void ProcessPlayerActivity()
    {
        if (item != null && item.activeSelf)
        {
            item.SetActive(false);
            Inventory.HasPlate = true;
            SoundManager.Instance.PlaySound(SoundManager.SoundState.COLLECT);
        }
        GameObject.FindWithTag("Enemy").GetComponent<NPCController>().ProcessActivity(TargetNum, target);
        int level = Variables.current_level;
        if (level == 1 || level == 2 || level == 12 || level == 13 || level == 18)
        {
            LevelManager.Instance.LevelComplete();
        }
    }
}
