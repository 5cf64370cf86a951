/*
 * Plays the NPC's run or snooze clip on its AudioSource. Both play calls do nothing while the
 * source is disabled, and LevelManager disables it when a level ends.
 */
using UnityEngine;

public class NPCAudioController : MonoBehaviour
{

    private AudioSource source;
    public AudioClip Run, Snooze;

    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    public void PlayRunSound()
    {
        if (source.enabled)
        {
            source.clip = Run;
            source.Play();
        }
    }

    public void StopSound()
    {
        source.Stop();
    }

    public void PlaySnoozeSound()
    {
        if (source.enabled)
        {
            source.clip = Snooze;
            source.Play();
        }
    }
}
