/*
 * Drives the NPC's Animator by setting named bool parameters for one chosen animation at a time.
 * PlayAnimation records the choice in currAnimState, sets that animation's bool true and sets a
 * case-specific list of other bools false. Bools outside that list keep whatever value they had,
 * so the Animator can see more than one true at once. NPCController calls PlayAnimation and adds
 * speed, sound and cleaver changes around it. The Animator is fetched in Start, so PlayAnimation
 * needs Start to have run first.
 */
using UnityEngine;

public class NPCAnimationController : MonoBehaviour {

    /// <summary>
    /// There are twenty animations, and each has a matching case in PlayAnimation and a parameter
    /// name in NPCAnimationParameters.
    /// </summary>
    public enum NPCANIMATION { IDLE, WALK, RUN, CLEAN_CLEAVER, SITANDGETUP, SITDOWN, SITWATCHINGTV, TAKEBATH, READKNEELCRY, CRY, YELL, SLEEP, ANGRY,REPAIRTV, EAT,FALLDOWN, DIGGINGCLOSET, ATTACK, LYING, HEADSHAKE};

    private Animator NPC_Animator;

    /// <summary>
    /// Public, so the last requested animation can be read by other code or seen in the Inspector.
    /// It is written before the Animator is touched.
    /// </summary>
    public NPCAnimationController.NPCANIMATION currAnimState;

    /// <summary>
    /// These are the bool parameter names. Each string must exactly match a bool parameter in this
    /// NPC's Animator controller for SetBool to change it.
    /// </summary>
    private class NPCAnimationParameters
    {
        public const string Idle            = "Idle";
        public const string Walk            = "Walk";
        public const string Run             = "Run";
        public const string SitAndGetup     = "SitAndGetup";
        public const string SitDown         = "SitDown";
        public const string CleanCleaver    = "CleanCleaver";
        public const string SitWatchingTV   = "SitWatchingTV";
        public const string TakeBath        = "TakeBath";
        public const string ReadKneelCry    = "ReadKneelCry";
        public const string Cry             = "Cry";
        public const string Yell            = "Yell";
        public const string Sleep           = "Sleep";
        public const string Angry           = "Angry";
        public const string RepairTV        = "RepairTV";
        public const string FallDown        = "FallDown";
        public const string Eat             = "Eat";
        public const string DiggingCloset   = "DiggingCloset";
        public const string Attack          = "Attack";
        public const string Lying           = "Lying";
        public const string Headshake       = "Headshake";
    }

    // Use this for initialization
    void Start () {

        // Needs an Animator on this same object; without one, every PlayAnimation call fails on a
        // null reference.
        NPC_Animator = GetComponent<Animator>();

    }

    public void PlayAnimation(NPCAnimationController.NPCANIMATION anim)
    {
        currAnimState = anim;
        // Every case except IDLE sets Idle false, and every case except WALK sets Walk false.
        // SITANDGETUP, SITDOWN, SITWATCHINGTV, TAKEBATH and READKNEELCRY leave Run untouched, so a
        // running NPC keeps its Run bool through those five.
        switch (anim)
        {
            // IDLE clears the widest set, twelve bools, but leaves Cry, ReadKneelCry, Yell, Angry,
            // Attack, Lying and Headshake unchanged.
            case NPCAnimationController.NPCANIMATION.IDLE:
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Run, false);
                NPC_Animator.SetBool(NPCAnimationParameters.SitDown, false);
                NPC_Animator.SetBool(NPCAnimationParameters.SitAndGetup, false);
                NPC_Animator.SetBool(NPCAnimationParameters.TakeBath, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Sleep, false);
                NPC_Animator.SetBool(NPCAnimationParameters.RepairTV, false);
                NPC_Animator.SetBool(NPCAnimationParameters.FallDown, false);
                NPC_Animator.SetBool(NPCAnimationParameters.SitWatchingTV, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Eat, false);
                NPC_Animator.SetBool(NPCAnimationParameters.CleanCleaver, false);
                NPC_Animator.SetBool(NPCAnimationParameters.DiggingCloset, false);
                break;
            // WALK clears Sleep, TakeBath, SitWatchingTV, Eat and DiggingCloset but not SitDown.
            // After SITDOWN, a WALK leaves SitDown true until IDLE, RUN or YELL clears it.
            case NPCAnimationController.NPCANIMATION.WALK:
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Run, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
                NPC_Animator.SetBool(NPCAnimationParameters.SitWatchingTV, false);
                NPC_Animator.SetBool(NPCAnimationParameters.TakeBath, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Sleep, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Eat, false);
                NPC_Animator.SetBool(NPCAnimationParameters.DiggingCloset, false);
                break;
            // RUN is the only case that clears Cry and ReadKneelCry. RUN and IDLE are the only
            // cases that clear SitAndGetup.
            case NPCAnimationController.NPCANIMATION.RUN:
                NPC_Animator.SetBool(NPCAnimationParameters.Run, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
                NPC_Animator.SetBool(NPCAnimationParameters.SitAndGetup, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Cry, false);
                NPC_Animator.SetBool(NPCAnimationParameters.ReadKneelCry, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Sleep, false);
                NPC_Animator.SetBool(NPCAnimationParameters.SitDown, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Eat, false);
                NPC_Animator.SetBool(NPCAnimationParameters.DiggingCloset, false);
                break;

            // CleanCleaver is cleared only by IDLE, so it stays true through any other animation
            // that follows.
            case NPCAnimationController.NPCANIMATION.CLEAN_CLEAVER:
                NPC_Animator.SetBool(NPCAnimationParameters.CleanCleaver, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Run, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
               
                break;

            // Only Walk and Idle are cleared here, so a Run bool that is already true stays true.
            case NPCAnimationController.NPCANIMATION.SITANDGETUP:
                NPC_Animator.SetBool(NPCAnimationParameters.SitAndGetup, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
                break;

            // Also clears Eat, which IDLE, WALK and RUN clear too.
            case NPCAnimationController.NPCANIMATION.SITDOWN:
                NPC_Animator.SetBool(NPCAnimationParameters.SitDown, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Eat, false);
                break;

            // SitWatchingTV is cleared only by IDLE and WALK.
            case NPCAnimationController.NPCANIMATION.SITWATCHINGTV:
                NPC_Animator.SetBool(NPCAnimationParameters.SitWatchingTV, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
                break;

            // Like SITWATCHINGTV, this clears only Walk and Idle, and TakeBath itself is reset
            // only by IDLE and WALK.
            case NPCAnimationController.NPCANIMATION.TAKEBATH:

                NPC_Animator.SetBool(NPCAnimationParameters.TakeBath, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
                break;

            // ReadKneelCry, like Cry, is set back to false only by RUN.
            case NPCAnimationController.NPCANIMATION.READKNEELCRY:

                NPC_Animator.SetBool(NPCAnimationParameters.ReadKneelCry, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
                break;

            case NPCAnimationController.NPCANIMATION.CRY:

                NPC_Animator.SetBool(NPCAnimationParameters.Cry, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Run, false);
                break;
            // Yell is set true here and no case sets it false. Besides the locomotion bools, this
            // case also clears SitDown and DiggingCloset.
            case NPCAnimationController.NPCANIMATION.YELL:

                NPC_Animator.SetBool(NPCAnimationParameters.Yell, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Run, false);
                NPC_Animator.SetBool(NPCAnimationParameters.SitDown, false);
                NPC_Animator.SetBool(NPCAnimationParameters.DiggingCloset, false);
                break;

            // Sleep is cleared by IDLE, WALK and RUN. The snooze sound for it is started by
            // NPCController, not here.
            case NPCAnimationController.NPCANIMATION.SLEEP:

                NPC_Animator.SetBool(NPCAnimationParameters.Sleep, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Run, false);
                break;

            // Angry, like Yell, Attack and Headshake, is never set back to false by this method.
            case NPCAnimationController.NPCANIMATION.ANGRY:

                NPC_Animator.SetBool(NPCAnimationParameters.Angry, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Run, false);
                break;

            // RepairTV is cleared only by IDLE.
            case NPCAnimationController.NPCANIMATION.REPAIRTV:

                NPC_Animator.SetBool(NPCAnimationParameters.RepairTV, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Run, false);
                break;

            // FallDown is cleared only by IDLE, so it stays true through later non-idle
            // animations.
            case NPCAnimationController.NPCANIMATION.FALLDOWN:

                NPC_Animator.SetBool(NPCAnimationParameters.FallDown, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Run, false);
                break;

            // Eat is cleared by IDLE, WALK, RUN and SITDOWN.
            case NPCAnimationController.NPCANIMATION.EAT:

                NPC_Animator.SetBool(NPCAnimationParameters.Eat, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Run, false);
                break;

            // DiggingCloset is cleared by IDLE, WALK, RUN and YELL.
            case NPCAnimationController.NPCANIMATION.DIGGINGCLOSET:

                NPC_Animator.SetBool(NPCAnimationParameters.DiggingCloset, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Run, false);
                break;
            // LevelManager.LevelFail requests ATTACK through NPCController when the player is
            // caught.
            case NPCAnimationController.NPCANIMATION.ATTACK:

                NPC_Animator.SetBool(NPCAnimationParameters.Attack, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Run, false);
                break;

            // Lying is cleared only by HEADSHAKE.
            case NPCAnimationController.NPCANIMATION.LYING:

                NPC_Animator.SetBool(NPCAnimationParameters.Lying, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Run, false);
                break;

            // HEADSHAKE is the one case that also sets Lying to false.
            case NPCAnimationController.NPCANIMATION.HEADSHAKE:

                NPC_Animator.SetBool(NPCAnimationParameters.Headshake, true);
                NPC_Animator.SetBool(NPCAnimationParameters.Lying, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Walk, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Idle, false);
                NPC_Animator.SetBool(NPCAnimationParameters.Run, false);
                break;
        }
    }
}
