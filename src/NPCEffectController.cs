/*
 * Toggles the NPC's sleep effect and cleaver objects on and off. NPCController hides the cleaver
 * at start and for the idle, walk and run animations.
 */
using UnityEngine;

public class NPCEffectController : MonoBehaviour {

    public GameObject SleepEffect;

    public GameObject cleaver;

    public void PlaySleepEffect()
    {
        SleepEffect.SetActive(true);
    }

    public void StopSleepEffect()
    {
        SleepEffect.SetActive(false);
    }

	public void ShowCleaver()
    {
        cleaver.SetActive(true);
    }

    public void HideCleaver()
    {
        cleaver.SetActive(false);
    }

}
