/*
 * Plays all game audio through three sources. Music states swap the clip on the background source,
 * effects and dialogue play as one-shots on the effect source, and a third source is only ever
 * muted. It observes game state changes so menus and gameplay get their music, and it applies the
 * saved mute settings at Start. The mute methods can also write the setting back to UserPrefs and
 * save it.
 */
using UnityEngine;


public class SoundManager : Singleton<SoundManager>,IObserver {
    /// <summary>
    /// Names every sound callers can request. PlaySound maps each name to the AudioClip field with
    /// the matching name.
    /// </summary>
    public enum SoundState {
        YELL,
        MAINMENU,
        GAMEPLAY,
        ALARM,
        SHOVELHIT,
        LEVEL1DIALOGUE,
        LEVEL2_1DIALOGUE,
        LEVEL2_2DIALOGUE,
        LEVEL3DIALOGUE,
        LEVEL4_1DIALOGUE,
        LEVEL4_2DIALOGUE,
        LEVEL5DIALOGUE,
        LEVEL7DIALOGUE,
        LEVEL8DIALOGUE,
        LEVEL9DIALOGUE,
        LEVEL11DIALOGUE,
        LEVEL14DIALOGUE,
        LEVEL15DIALOGUE,
        LEVEL16DIALOGUE,
        LEVEL18DIALOGUE,
        LEVELCOMPLETE,
        LEVELFAIL,
        DOOROPEN,
        DOORCLOSE,
        COLLECT,
        STONEFALL,
        DOORHIT,
        CLICK,
        NEIGHBOURDETECTION,
        ROCKTHROW,
        KNOCK,
        GAMEPLAYEXTERIOR,
        GAMEPLAYINTERIOR,
        HITWOODENDOOR,
        ALARMTRIGGER,
        RADIO,
        CATSOUND,
        WINGSFLAP
    }

    /// <summary>
    /// Clips assigned in the Inspector; the music clips go to the background source and the rest
    /// play as one-shots.
    /// </summary>
    public AudioClip Yell,Alarm,ShovelHit,MainMenu,GamePlay,LevelComplete,LevelFail;
    public AudioClip Level1Dialogue;
    public AudioClip Level2_1Dialogue;
    public AudioClip Level2_2Dialogue;
    public AudioClip Level3Dialogue;
    public AudioClip Level4_1Dialogue;
    public AudioClip Level4_2Dialogue;
    public AudioClip Level5Dialogue;
    public AudioClip Level7Dialogue;
    public AudioClip Level8Dialogue;
    public AudioClip Level9Dialogue;
    public AudioClip Level11Dialogue;
    public AudioClip Level14Dialogue;
    public AudioClip Level15Dialogue;
    public AudioClip Level16Dialogue;
    public AudioClip Level18Dialogue;
    public AudioClip DoorOpen,DoorClose,Collect,StoneFalling,DoorHit,Click,NeighbourDetection,RockThrow,Knock,AlarmTrigger,HitWoodenDoor,Radio,WingsFlap,Catsound;
    public AudioClip GameplayExterior,GameplayInterior;
    /// <summary>
    /// Replaced at Start with the AudioSource on this GameObject, so any Inspector value for it is
    /// overwritten.
    /// </summary>
    public AudioSource effectAudioSource;
    public AudioSource backgroundMusicAudioSource;
    /// <summary>
    /// Only MuteLoopAbleSoundSource touches this source here.
    /// </summary>
    public AudioSource LoopableSoundsAudioSource;
    // Use this for initialization
    void Start () {
        // Must run before the mute calls below, which set mute on this source.
        effectAudioSource = GetComponent<AudioSource>();
        // Applies the stored setting without saving it again, since it came from UserPrefs.
        MuteSounds(UserPrefs.isSoundMute, false);
        MuteMusic(UserPrefs.isMusicMute, false);
    }

    #region Properties

    public static SoundManager Instance {
        get => mInstance;

        set => mInstance = value;
    }

    /// <summary>
    /// Music cases replace and restart the background clip; all other cases overlay a one-shot on
    /// the effect source.
    /// </summary>
    public void PlaySound(SoundState state) {
        switch (state) {
            case SoundState.MAINMENU:
                // Restarting only when the clip differs keeps the music playing without a restart
                // when the same state is requested again, such as moving from the main menu to
                // level selection.
                if (backgroundMusicAudioSource.clip != MainMenu) {
                    backgroundMusicAudioSource.clip = MainMenu;
                    backgroundMusicAudioSource.Play();
                }

                break;
            case SoundState.GAMEPLAY:
                if (backgroundMusicAudioSource.clip != GamePlay) {
                    backgroundMusicAudioSource.clip = GamePlay;
                    backgroundMusicAudioSource.Play();
                }
                break;
            case SoundState.GAMEPLAYEXTERIOR:
                if (backgroundMusicAudioSource.clip != GameplayExterior) {
                    backgroundMusicAudioSource.clip = GameplayExterior;
                    backgroundMusicAudioSource.Play();
                }
                break;
            case SoundState.GAMEPLAYINTERIOR:
                if (backgroundMusicAudioSource.clip != GameplayInterior) {
                    backgroundMusicAudioSource.clip = GameplayInterior;
                    backgroundMusicAudioSource.Play();
                }
                break;
            case SoundState.YELL:
                // PlayOneShot does not replace what is already playing, so repeated effects
                // overlap on the same source.
                effectAudioSource.PlayOneShot(Yell);
                break;
            case SoundState.ALARM:
                effectAudioSource.PlayOneShot(Alarm);
                
                break;
            case SoundState.LEVELCOMPLETE:
               
                // Level complete and fail sounds are one-shots, so they play over the current
                // background music, which keeps going.
                effectAudioSource.PlayOneShot(LevelComplete);
                
                break;
            case SoundState.LEVELFAIL:
                 
                   effectAudioSource.PlayOneShot(LevelFail);
               
                break;
            case SoundState.SHOVELHIT:
               
                    effectAudioSource.PlayOneShot(ShovelHit);
                

                break;
            case SoundState.LEVEL1DIALOGUE:
                
                // Dialogue clips go through the effect source too, so muting sounds also silences
                // dialogue.
                effectAudioSource.PlayOneShot(Level1Dialogue);
                break;
            case SoundState.LEVEL2_1DIALOGUE:
               
                 effectAudioSource.PlayOneShot(Level2_1Dialogue);
                break;
            case SoundState.LEVEL2_2DIALOGUE:
                
                effectAudioSource.PlayOneShot(Level2_2Dialogue);
                break;
                 case SoundState.LEVEL3DIALOGUE:
                    
                effectAudioSource.PlayOneShot(Level3Dialogue);
                break;
             case SoundState.LEVEL4_1DIALOGUE:
                
                effectAudioSource.PlayOneShot(Level4_1Dialogue);
                break;
            case SoundState.LEVEL4_2DIALOGUE:
                
                effectAudioSource.PlayOneShot(Level4_2Dialogue);
                break;
            case SoundState.LEVEL5DIALOGUE:
                
                effectAudioSource.PlayOneShot(Level5Dialogue);
                break;
            case SoundState.LEVEL14DIALOGUE:
               
                effectAudioSource.PlayOneShot(Level14Dialogue);
                break;
             case SoundState.LEVEL7DIALOGUE:
                
                effectAudioSource.PlayOneShot(Level7Dialogue);
                break;
             case SoundState.LEVEL8DIALOGUE:
                
                effectAudioSource.PlayOneShot(Level8Dialogue);
                break;
             case SoundState.LEVEL9DIALOGUE:
                
                effectAudioSource.PlayOneShot(Level9Dialogue);
                break;
              case SoundState.LEVEL15DIALOGUE:
               
                effectAudioSource.PlayOneShot(Level15Dialogue);
                break;
                  case SoundState.LEVEL11DIALOGUE:
                    
                    effectAudioSource.PlayOneShot(Level11Dialogue);
                    break;
                    case SoundState.LEVEL16DIALOGUE:
                    
                    effectAudioSource.PlayOneShot(Level16Dialogue);
                    break;
                    case SoundState.LEVEL18DIALOGUE:
                    
                    effectAudioSource.PlayOneShot(Level18Dialogue);
                    break;
                     case SoundState.DOOROPEN:
                    
                    // Door sounds are requested by HudController before it opens or closes the
                    // door.
                    effectAudioSource.PlayOneShot(DoorOpen);
                    break;
                     case SoundState.DOORCLOSE:
                    
                    effectAudioSource.PlayOneShot(DoorClose);
                    break;
                     case SoundState.COLLECT:
                    
                    effectAudioSource.PlayOneShot(Collect);
                    break;
                     case SoundState.STONEFALL:
                    
                    effectAudioSource.PlayOneShot(StoneFalling);
                    break;
                     case SoundState.DOORHIT:
                    
                    effectAudioSource.PlayOneShot(DoorHit);
                    break;
                     case SoundState.CLICK:
                     
                    // Each effect case works the same way: one clip field played once on the
                    // effect source.
                    effectAudioSource.PlayOneShot(Click);
                    break;
                     case SoundState.NEIGHBOURDETECTION:
                     
                    // Like the rest, this can overlap a dialogue or another effect still playing.
                    effectAudioSource.PlayOneShot(NeighbourDetection);
                    break;
                     case SoundState.KNOCK:
                     
                    effectAudioSource.PlayOneShot(Knock);
                    break;
                     case SoundState.ROCKTHROW:
                     
                    effectAudioSource.PlayOneShot(RockThrow);
                    break;
                     case SoundState.ALARMTRIGGER:
                     
                    // Kept apart from the ALARM case, which plays a different clip field.
                    effectAudioSource.PlayOneShot(AlarmTrigger);
                    break;
                    case SoundState.HITWOODENDOOR:
                    
                    effectAudioSource.PlayOneShot(HitWoodenDoor);
                    break;
                    case SoundState.RADIO:
                    
                    // Played as a one-shot, so it is not tied to the loopable source.
                    effectAudioSource.PlayOneShot(Radio);
                    break;
                    case SoundState.WINGSFLAP:
                    
                    effectAudioSource.PlayOneShot(WingsFlap);
                    break;
                     case SoundState.CATSOUND:
                    
                    // The last case; a state with no case here plays nothing.
                    effectAudioSource.PlayOneShot(Catsound);
                    break;
		}
	}

	/// <summary>
	/// Level selection reuses the main menu music, so going between the two menus keeps the track
	/// playing because of the clip check above.
	/// </summary>
	public void Notify(GameState.State state)
	{
		switch (state)
		{
			case GameState.State.MAINMENU:
				PlaySound(SoundState.MAINMENU);
				break;
			case GameState.State.LEVELSELECTION:
				PlaySound(SoundState.MAINMENU);
				break;
			case GameState.State.GAMEPLAY:
				// Only the general gameplay track is chosen here; the exterior and interior tracks
				// need a direct PlaySound call.
				PlaySound(SoundState.GAMEPLAY);
				break;
		}
	}

	/// <summary>
	/// True mutes the loopable source and false unmutes it. The setting is not saved.
	/// </summary>
	public void MuteLoopAbleSoundSource(bool status)
	{
		LoopableSoundsAudioSource.mute = status;
	}

	#endregion


	/// <summary>
	/// True mutes the effect source, which carries effects and dialogue. saveInPrefs controls
	/// whether the setting is stored and saved.
	/// </summary>
	public void MuteSounds(bool isSound,bool saveInPrefs)
	{
		effectAudioSource.mute = isSound;
		if(saveInPrefs) {
			UserPrefs.isSoundMute = isSound;
			UserPrefs.Save();
		}
			
	}

	public void MuteMusic(bool isMusic,bool saveInPrefs)
	{
		// Mutes only the background music source, so effects and dialogue still play.
		backgroundMusicAudioSource.mute = isMusic;
		if(saveInPrefs) {
			// Saved only when asked, so Start can apply stored values without writing them again.
			UserPrefs.isMusicMute = isMusic;
			UserPrefs.Save();
		}
			
	}
	
}
