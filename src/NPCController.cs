/*
 * Moves and animates the NPC: it watches for the player, chases on sight and fails the level on
 * contact. Start gathers the sibling components and the player's transforms, then schedules
 * SetPosition to place the NPC at the level's start point. FixedUpdate switches to CHASE_PLAYER
 * once the player is seen and steers the NavMeshAgent at the player every physics step.
 */
using UnityEngine;
using System;

public class NPCController : MonoBehaviour {

    public float WalkSpeed, RunSpeed;

    public enum NPCSTATE { CHASE_TARGET, CHASE_PLAYER}
    public NPCSTATE currState;

    public Transform centerPoint;

    /// <summary>
    /// Distance in world units from centerPoint to the player's center within which a sight check
    /// is made.
    /// </summary>
    public float DetectionDistance = 5;

    public NavMeshAgent NPCAgent;

    /// <summary>
    /// Set on the first catch and never cleared here, so this NPC triggers LevelFail only once.
    /// </summary>
    bool playerFound=false;

    NPCAnimationController anim_controller;

    NPCActivityController activity_controller;

    /// <summary>
    /// When false, FixedUpdate skips the sight check, but a chase already under way continues.
    /// </summary>
    private bool canDetect = true;

    public bool CanDetect
    {
        get
        {
            return canDetect;
        }

        set
        {
            canDetect = value;
        }
    }

    NPCEffectController effect_controller;

    public NPCEffectController Effect_controller
    {
        get
        {
            return effect_controller;
        }

    }

    NPCAudioController audio_controller;

    Transform Player, PlayerCenter;

    // Use this for initialization
    void Start () {

        anim_controller = GetComponent<NPCAnimationController>();

        activity_controller = GetComponent<NPCActivityController>();

        NPCAgent = GetComponent<NavMeshAgent>();

        effect_controller = GetComponent<NPCEffectController>();

        audio_controller = GetComponent<NPCAudioController>();

        effect_controller.HideCleaver();

        Player = GameObject.FindGameObjectWithTag("Player").transform;

        PlayerCenter = Player.GetComponent<JoyStickNew.Controller3DExample>().playerCenterTransform;

        // Invoke delays SetPosition by 0.1 s, so it runs after Start rather than inside it.
        Invoke("SetPosition", 0.1f);
    }

    void SetPosition()
    {
        transform.position = FindObjectOfType<Level>().enemyStartPosition.position;
        transform.rotation = FindObjectOfType<Level>().enemyStartPosition.rotation;

        if (MenuManager.Instance.currentGameMode.Equals(MenuManager.GameMode.Explore))
        {
            // In Explore mode the NPC is deactivated, which also stops its FixedUpdate.
            gameObject.SetActive(false);
        }
    }
    

    void FixedUpdate()
    {
        if (Vector3.Distance(centerPoint.position, PlayerCenter.position) < DetectionDistance && currState!= NPCSTATE.CHASE_PLAYER && canDetect)
        {
            RaycastHit hit;
            Vector3 direction = PlayerCenter.position - centerPoint.position;
            Debug.DrawRay(centerPoint.position, direction, Color.green);
            // The ray stops at the first collider it hits. With a wall in between, the wall is hit
            // and the player stays unseen, even at distance 4 with the default range of 5.
            if (Physics.Raycast(centerPoint.position, direction, out hit))
            {
                if (hit.collider.CompareTag("Player"))
                {
                    SoundManager.Instance.PlaySound(SoundManager.SoundState.NEIGHBOURDETECTION);
                    currState = NPCSTATE.CHASE_PLAYER;
                    PlayAnimation(NPCAnimationController.NPCANIMATION.RUN);
                }
            }
        }

        // Once LevelFail is set, the agent is no longer steered; until then the destination is
        // refreshed every step to follow the moving player.
        if(currState.Equals(NPCController.NPCSTATE.CHASE_PLAYER) && !Variables.LevelFail)
        {
           if(!NPCAgent.enabled)
            {
                NPCAgent.enabled = true;
            }
            NPCAgent.SetDestination(Player.position);
            // Within 2.5 units the chase ends. LevelFail requests ATTACK first and IDLE follows
            // right after, so the Animator ends with both Attack and Idle true.
            if(Vector3.Distance(transform.position,Player.position)<2.5f && !playerFound)
            {
                playerFound = true;
                LevelManager.Instance.LevelFail();
                NPCAgent.enabled = false;
                PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
            }
        }
    }

    public void ProcessActivity(int activity_num, Transform target)
    {
        activity_controller.ProcessActivity(activity_num, target);
    }

    public void SetNPCState(NPCController.NPCSTATE state)
    {
        currState = state;
    }

    public void SetTarget(Vector3 target)
    {
        NPCAgent.SetDestination(target);
    }

    /// <summary>
    /// Animator bools are set first. IDLE and WALK then stop the audio and hide the cleaver, and
    /// RUN starts the run sound. WALK and RUN also set the agent speed.
    /// </summary>
    public void PlayAnimation(NPCAnimationController.NPCANIMATION animState)
    {
        anim_controller.PlayAnimation(animState);

        switch (animState)
        {
            case NPCAnimationController.NPCANIMATION.IDLE:
                audio_controller.StopSound();
                effect_controller.HideCleaver();
                break;

            case NPCAnimationController.NPCANIMATION.WALK:
                audio_controller.StopSound();
                effect_controller.HideCleaver();
                NPCAgent.speed = WalkSpeed;
                break;

            case NPCAnimationController.NPCANIMATION.RUN:
                audio_controller.PlayRunSound();
                effect_controller.HideCleaver();
                NPCAgent.speed = RunSpeed;
                break;

            case NPCAnimationController.NPCANIMATION.CLEAN_CLEAVER:
                effect_controller.ShowCleaver();
                break;

            case NPCAnimationController.NPCANIMATION.SLEEP:
                audio_controller.PlaySnoozeSound();
                break;

        }
    }
}
