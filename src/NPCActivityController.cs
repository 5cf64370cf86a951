/*
 * Drives a scripted NPC through per-level story beats. ProcessActivity picks a reaction from the
 * current level number and an activity number, then acts through the sibling NPCController: it
 * plays an animation, switches the navigation agent on or off, aims the agent at a target and
 * triggers dialogue. Delayed actions are coroutines on this component. WaitAndChangePosition waits
 * and then walks or runs the NPC to a target, PlaySound waits and then plays a clip, and
 * ShowLevelComplete waits and then tells LevelManager the level is done. Start must cache the
 * NPCController before any beat runs, and a few beats call StopAllCoroutines, which cancels every
 * delay still pending here.
 */
using System;
using System.Collections;
using UnityEngine;

public class NPCActivityController : MonoBehaviour
{
    /// <summary>
    /// Cached sibling controller that every branch reads and writes through, so Start must set it
    /// before ProcessActivity is called.
    /// </summary>
    private NPCController npc_controller;

    /// <summary>
    /// Inspector-assigned object used only by level 14: activity 1 shows it while the NPC repairs,
    /// and activity 2 hides it again.
    /// </summary>
    [SerializeField] public GameObject item;

    private void Start()
    {
        // GetComponent looks only on this GameObject and returns null when no NPCController is
        // there.
        npc_controller = GetComponent<NPCController>();
    }

    /// <summary>
    /// The pair of Variables.current_level and ActivityNum selects one block of steps, and a pair
    /// with no block, such as activity 4 on level 1, does nothing. A beat can be processed more
    /// than once, so relative changes like DetectionDistance adjustments apply again on each call.
    /// Direct SetTarget calls read target.position now, while WaitAndChangePosition reads it only
    /// after its delay.
    /// </summary>
    public void ProcessActivity(int ActivityNum, Transform target)
    {
        // A chasing NPC ignores every scripted beat, so no animation, sound, agent change or
        // level-complete timer can interrupt the chase.
        if (npc_controller.currState == NPCController.NPCSTATE.CHASE_PLAYER) return;

        // The level blocks are separate ifs rather than else-ifs, but nothing in this method
        // changes current_level, so only the block equal to it acts.
        if (Variables.current_level.Equals(1))
        {
            if (ActivityNum.Equals(1))
            {
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.SITDOWN);
            }

            if (ActivityNum.Equals(2))
            {
                // The agent is enabled before SetTarget so that it is active when the destination
                // is given, and the RUN animation matches the movement.
                npc_controller.NPCAgent.enabled = true;
                npc_controller.SetTarget(target.position);
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.RUN);
            }

            if (ActivityNum.Equals(3))
            {
                // Stop halts the agent but leaves it enabled, unlike most other beats, which
                // switch the agent off.
                npc_controller.NPCAgent.Stop();
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                SoundManager.Instance.PlaySound(SoundManager.SoundState.LEVEL1DIALOGUE);
            }
        }

        if (Variables.current_level.Equals(2))
        {
            if (ActivityNum.Equals(1))
            {
                // On this level the dialogue starts at the same moment as the run.
                SoundManager.Instance.PlaySound(SoundManager.SoundState.LEVEL2_1DIALOGUE);
                npc_controller.NPCAgent.enabled = true;
                npc_controller.SetTarget(target.position);
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.RUN);
            }

            if (ActivityNum.Equals(2))
            {
                SoundManager.Instance.PlaySound(SoundManager.SoundState.LEVEL2_2DIALOGUE);
                // The agent stays off while the NPC idles. Process turns it back on after 3
                // seconds and walks the NPC to target.
                npc_controller.NPCAgent.enabled = false;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                WaitAndChangePosition(3, NPCAnimationController.NPCANIMATION.WALK, target);
            }
        }

        if (Variables.current_level.Equals(3))
        {
            if (ActivityNum.Equals(1))
            {
                // Only the animation changes here, and the agent keeps whatever state it had.
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.CLEAN_CLEAVER);
            }

            if (ActivityNum.Equals(2))
            {
                // With no immediate animation change, the NPC keeps its current animation for 6
                // seconds and then walks to target.
                WaitAndChangePosition(6, NPCAnimationController.NPCANIMATION.WALK, target);
            }

            if (ActivityNum.Equals(3))
            {
                // The agent is switched off before the direct transform writes below, so
                // navigation is not steering the NPC while it is placed.
                npc_controller.NPCAgent.enabled = false;
                // All three coroutines start in this one call, so the yell plays at 3 s, the
                // dialogue at 4.5 s and the level-complete call comes at 9 s, each measured from
                // now.
                StartCoroutine(PlaySound(SoundManager.SoundState.YELL, 3));
                transform.position = target.position;
                // Builds the rotation from target's Euler angles, which gives the NPC the same
                // facing as target.
                transform.rotation = Quaternion.Euler(target.eulerAngles);
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.SITANDGETUP);
                StartCoroutine(PlaySound(SoundManager.SoundState.LEVEL3DIALOGUE, 4.5f));
                StartCoroutine(ShowLevelComplete(9));
            }
        }

        if (Variables.current_level.Equals(4))
        {
            if (ActivityNum.Equals(1))
            {
                // The eating animation plays in place with the agent off, and activity 2 turns the
                // agent back on for the run.
                npc_controller.NPCAgent.enabled = false;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.EAT);
            }

            if (ActivityNum.Equals(2))
            {
                npc_controller.NPCAgent.enabled = true;
                npc_controller.SetTarget(target.position);
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.RUN);
                SoundManager.Instance.PlaySound(SoundManager.SoundState.LEVEL4_1DIALOGUE);
            }

            if (ActivityNum.Equals(3))
            {
                // The target object is shown first. The run to it starts 15 seconds later, using
                // the position target has when the wait ends.
                target.gameObject.SetActive(true);
                npc_controller.NPCAgent.enabled = false;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                WaitAndChangePosition(15, NPCAnimationController.NPCANIMATION.RUN, target);
            }

            if (ActivityNum.Equals(4))
            {
                // The outcome depends on Inventory.HasPlate at the moment of this call. With a
                // plate the NPC yells, the dialogue plays and the level completes 6 s later;
                // without one the NPC only idles and this beat does not end the level.
                if (Inventory.HasPlate)
                {
                    npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.YELL);
                    SoundManager.Instance.PlaySound(SoundManager.SoundState.LEVEL4_2DIALOGUE);
                    StartCoroutine(ShowLevelComplete(6));
                }
                else
                {
                    npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                }
            }
        }

        if (Variables.current_level.Equals(5))
        {
            if (ActivityNum.Equals(1))
            {
                npc_controller.NPCAgent.enabled = false;
                // The agent is off during the seated animation, and activity 2 re-enables it.
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.SITWATCHINGTV);
            }

            if (ActivityNum.Equals(2))
            {
                npc_controller.NPCAgent.enabled = true;
                // The change is relative and stays on the controller: a range of 10 becomes 14,
                // and a second call would make it 18.
                npc_controller.DetectionDistance += 4;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                WaitAndChangePosition(1.5f, NPCAnimationController.NPCANIMATION.WALK, target);
            }

            if (ActivityNum.Equals(3))
            {
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                npc_controller.NPCAgent.enabled = false;
            }

            if (ActivityNum.Equals(4))
            {
                // Process re-enables the agent that activity 3 switched off, 6 seconds from now.
                WaitAndChangePosition(6, NPCAnimationController.NPCANIMATION.RUN, target);
            }

            if (ActivityNum.Equals(5))
            {
                npc_controller.NPCAgent.enabled = false;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.YELL);
                SoundManager.Instance.PlaySound(SoundManager.SoundState.LEVEL5DIALOGUE);
                // The yell and dialogue start now, and the level completes 6 seconds later.
                StartCoroutine(ShowLevelComplete(6));
            }
        }

        if (Variables.current_level.Equals(6))
        {
            if (ActivityNum.Equals(1))
            {
                npc_controller.NPCAgent.enabled = false;
                // The bathing animation plays with the agent off. Activity 2 leaves it off and
                // lets Process turn it on after the delay.
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.TAKEBATH);
            }

            if (ActivityNum.Equals(2))
            {
                npc_controller.NPCAgent.enabled = false;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                WaitAndChangePosition(3, NPCAnimationController.NPCANIMATION.WALK, target);
            }

            if (ActivityNum.Equals(3))
            {
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                npc_controller.NPCAgent.enabled = false;
                // The NPC stands idle with the agent off, and the level completes 4 seconds later.
                StartCoroutine(ShowLevelComplete(4));
            }
        }

        if (Variables.current_level.Equals(7))
        {
            if (ActivityNum.Equals(1))
            {
                // FindGameObjectWithTag returns null when no active object carries the tag, so the
                // collider is disabled only when such an object exists. The search itself runs
                // twice.
                if (GameObject.FindGameObjectWithTag("Target"))
                    GameObject.FindGameObjectWithTag("Target").GetComponent<Collider>().enabled = false;
                npc_controller.NPCAgent.enabled = false;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                // Schedules a run to target in 5 seconds. If activity 2 arrives first, its
                // StopAllCoroutines cancels this run.
                WaitAndChangePosition(5, NPCAnimationController.NPCANIMATION.RUN, target);
            }

            if (ActivityNum.Equals(2))
            {
                npc_controller.NPCAgent.enabled = true;
                // Cancels every pending coroutine of this component, including the delayed run
                // from activity 1, so the NPC does not switch targets later. The lookup below
                // needs an active object tagged Path, and once it is deactivated that tag search
                // no longer finds it.
                StopAllCoroutines();
                GameObject.FindGameObjectWithTag("Path").SetActive(false);
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.RUN);
                npc_controller.SetTarget(target.position);
            }

            if (ActivityNum.Equals(3))
            {
                // Reverses activity 1 by re-enabling the collider on the object tagged Target.
                GameObject.FindGameObjectWithTag("Target").GetComponent<Collider>().enabled = true;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                npc_controller.NPCAgent.enabled = false;
            }

            if (ActivityNum.Equals(4))
            {
                npc_controller.NPCAgent.enabled = true;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                // The agent is on at once, but the NPC idles in place for 6 seconds before Process
                // gives it the walk and the destination.
                WaitAndChangePosition(6, NPCAnimationController.NPCANIMATION.WALK, target);
            }

            if (ActivityNum.Equals(5))
            {
                npc_controller.NPCAgent.enabled = false;
                // The NPC is teleported to target's position and rotation while the agent is off.
                npc_controller.transform.position = target.position;
                npc_controller.transform.rotation = target.rotation;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.READKNEELCRY);
                // The dialogue is delayed 5 s and the level completes at 8 s, both measured from
                // this call.
                StartCoroutine(PlaySound(SoundManager.SoundState.LEVEL7DIALOGUE, 5));
                StartCoroutine(ShowLevelComplete(8));
            }
        }

        if (Variables.current_level.Equals(8))
        {
            if (ActivityNum.Equals(1))
            {
                npc_controller.NPCAgent.enabled = false;
                // The crying animation plays in place with the agent off, and activity 2 turns the
                // agent back on to walk.
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.CRY);
            }

            if (ActivityNum.Equals(2))
            {
                npc_controller.NPCAgent.enabled = true;
                npc_controller.SetTarget(target.position);
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.WALK);
            }

            if (ActivityNum.Equals(3))
            {
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.YELL);
                SoundManager.Instance.PlaySound(SoundManager.SoundState.LEVEL8DIALOGUE);
                npc_controller.NPCAgent.enabled = false;
                // The level completes 8 seconds after the yell and dialogue start.
                StartCoroutine(ShowLevelComplete(8));
            }
        }

        if (Variables.current_level.Equals(9))
        {
            if (ActivityNum.Equals(1))
            {
                // Detection is switched off while the NPC sleeps, and activities 2 and 3 of this
                // level leave it off.
                npc_controller.CanDetect = false;
                npc_controller.NPCAgent.enabled = false;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.SLEEP);
                // The sleep effect started here is stopped when activity 2 wakes the NPC.
                npc_controller.Effect_controller.PlaySleepEffect();
            }

            if (ActivityNum.Equals(2))
            {
                npc_controller.Effect_controller.StopSleepEffect();
                npc_controller.NPCAgent.enabled = true;
                npc_controller.SetTarget(target.position);
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.RUN);
            }

            if (ActivityNum.Equals(3))
            {
                npc_controller.NPCAgent.enabled = false;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.YELL);
                SoundManager.Instance.PlaySound(SoundManager.SoundState.LEVEL9DIALOGUE);
                // Invoke runs on its own timer, separate from the coroutine: ANGRY replaces YELL
                // at 4 s and the level completes at 10 s. StopAllCoroutines does not cancel an
                // Invoke.
                Invoke(nameof(PlayAngryAnimation), 4);
                StartCoroutine(ShowLevelComplete(10));
            }
        }

        if (Variables.current_level.Equals(10))
        {
            if (ActivityNum.Equals(1))
            {
                npc_controller.NPCAgent.enabled = false;
                // Detection is off during the repair, and activity 3 turns it back on.
                npc_controller.CanDetect = false;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.REPAIRTV);
            }

            if (ActivityNum.Equals(2))
            {
                npc_controller.NPCAgent.enabled = true;
                // This turn speed stays on the agent afterward. Activity 3 sets a new target
                // without enabling the agent, relying on the agent still being on from this step.
                npc_controller.NPCAgent.angularSpeed = 270f;
                npc_controller.SetTarget(target.position);
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.WALK);
            }

            if (ActivityNum.Equals(3))
            {
                npc_controller.CanDetect = true;
                npc_controller.SetTarget(target.position);
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.RUN);
            }

            if (ActivityNum.Equals(4))
            {
                npc_controller.NPCAgent.enabled = false;
                // Only the rotation is copied, so the NPC stays wherever the agent left it.
                npc_controller.transform.rotation = target.rotation;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                StartCoroutine(ShowLevelComplete(4));
            }
        }

        if (Variables.current_level.Equals(11))
        {
            if (ActivityNum.Equals(1))
            {
                npc_controller.NPCAgent.enabled = false;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.TAKEBATH);
            }

            if (ActivityNum.Equals(2))
            {
                npc_controller.NPCAgent.enabled = false;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                // The agent is off while the NPC idles, and Process walks it to target 3 seconds
                // later.
                WaitAndChangePosition(3, NPCAnimationController.NPCANIMATION.WALK, target);
            }

            if (ActivityNum.Equals(3))
            {
                npc_controller.NPCAgent.enabled = false;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                SoundManager.Instance.PlaySound(SoundManager.SoundState.LEVEL11DIALOGUE);
                // The dialogue starts now, and the level completes 5 seconds later.
                StartCoroutine(ShowLevelComplete(5));
            }
        }

        if (Variables.current_level.Equals(12))
        {
            if (ActivityNum.Equals(1))
            {
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                // Waits 8 s and then walks to target, unless activity 2 cancels the wait first.
                WaitAndChangePosition(8f, NPCAnimationController.NPCANIMATION.WALK, target);
            }

            if (ActivityNum.Equals(2))
            {
                // Cancels the delayed walk from activity 1 before a new target is set, then hides
                // the object tagged Path, which must be active for the lookup to find it.
                StopAllCoroutines();
                GameObject.FindGameObjectWithTag("Path").SetActive(false);
                npc_controller.NPCAgent.enabled = true;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.WALK);
                npc_controller.SetTarget(target.position);
            }

            if (ActivityNum.Equals(3))
            {
                npc_controller.NPCAgent.enabled = true;
                // The change is relative: a range of 10 becomes 5, and each repeat subtracts 5
                // again.
                npc_controller.DetectionDistance -= 5;
                // The NPC is turned to face target before the agent starts moving toward it.
                transform.LookAt(target.position);
                npc_controller.SetTarget(target.position);
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.FALLDOWN);
                SoundManager.Instance.PlaySound(SoundManager.SoundState.YELL);
                // The Target collider is disabled only when an active object with that tag exists.
                if (GameObject.FindGameObjectWithTag("Target"))
                    GameObject.FindGameObjectWithTag("Target").GetComponent<Collider>().enabled = false;
            }

            if (ActivityNum.Equals(5))
            {
                npc_controller.NPCAgent.enabled = false;
                // The NPC idles with the agent off.
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
            }
        }

        if (Variables.current_level.Equals(13))
        {
            if (ActivityNum.Equals(1))
            {
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.HEADSHAKE);
            }

            // These two lines run for every activity number on level 13, not only 2. They drop
            // detection to 0 and switch off the agent before the specific branch below runs.
            // Activity 2 then raises detection to 3, and Process re-enables the agent after 1 s.
            npc_controller.DetectionDistance = 0;
            npc_controller.NPCAgent.enabled = false;

            if (ActivityNum.Equals(2))
            {
                npc_controller.DetectionDistance = 3;
                WaitAndChangePosition(1f, NPCAnimationController.NPCANIMATION.WALK, target);
                // The dialogue plays right away, 1 second before the walk begins.
                SoundManager.Instance.PlaySound(SoundManager.SoundState.LEVEL3DIALOGUE);
            }

            if (ActivityNum.Equals(3))
            {
                npc_controller.NPCAgent.enabled = false;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.YELL);
                // The yell happens in place, since the agent is already off from the shared step
                // above.
                SoundManager.Instance.PlaySound(SoundManager.SoundState.YELL);
            }
        }

        if (Variables.current_level.Equals(14))
        {
            if (ActivityNum.Equals(1))
            {
                npc_controller.NPCAgent.enabled = false;
                // The item is shown while the repair animation plays.
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.REPAIRTV);
                item.SetActive(true);
            }

            if (ActivityNum.Equals(2))
            {
                // target must have at least one child. That first child is shown while the held
                // item is hidden.
                target.GetChild(0).gameObject.SetActive(true);
                item.SetActive(false);
                // The agent is on only for the SetTarget call and is switched off right after, so
                // the NPC stays in place facing target and yells. The level completes 3 s later.
                npc_controller.NPCAgent.enabled = true;
                transform.LookAt(target.position);
                npc_controller.SetTarget(target.position);
                npc_controller.NPCAgent.enabled = false;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.YELL);
                SoundManager.Instance.PlaySound(SoundManager.SoundState.LEVEL14DIALOGUE);
                StartCoroutine(ShowLevelComplete(3));
            }

            if (ActivityNum.Equals(3))
            {
                // Walks to target after 1 second.
                WaitAndChangePosition(1, NPCAnimationController.NPCANIMATION.WALK, target);
            }
        }

        if (Variables.current_level.Equals(15))
        {
            if (ActivityNum.Equals(1))
            {
                npc_controller.NPCAgent.enabled = true;
                // The change is relative: a range of 10 becomes 6.5 on this call.
                npc_controller.DetectionDistance -= 3.5f;
                WaitAndChangePosition(1f, NPCAnimationController.NPCANIMATION.WALK, target);
            }

            if (ActivityNum.Equals(2))
            {
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.DIGGINGCLOSET);
                // The digging animation plays with the agent off, and activity 3 turns it on
                // again.
                npc_controller.NPCAgent.enabled = false;
            }

            if (ActivityNum.Equals(3))
            {
                npc_controller.NPCAgent.enabled = true;
                transform.LookAt(target.position);
                npc_controller.SetTarget(target.position);
                SoundManager.Instance.PlaySound(SoundManager.SoundState.LEVEL15DIALOGUE);
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.YELL);
                // The NPC moves toward target while it yells, and the level completes 5 s later.
                StartCoroutine(ShowLevelComplete(5));
            }
        }

        if (Variables.current_level.Equals(16))
        {
            if (ActivityNum.Equals(1))
            {
                npc_controller.NPCAgent.enabled = false;
                // The cleaning animation plays with the agent off, and activity 2 enables the
                // agent again.
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.CLEAN_CLEAVER);
            }

            if (ActivityNum.Equals(2))
            {
                npc_controller.NPCAgent.enabled = true;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                // The agent is enabled now, but the NPC idles 1.5 s before Process starts the
                // walk.
                WaitAndChangePosition(1.5f, NPCAnimationController.NPCANIMATION.WALK, target);
            }

            if (ActivityNum.Equals(3))
            {
                SoundManager.Instance.PlaySound(SoundManager.SoundState.LEVEL16DIALOGUE);
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                npc_controller.NPCAgent.enabled = false;
            }

            if (ActivityNum.Equals(4))
            {
                // Process re-enables the agent that activity 3 switched off and runs the NPC to
                // target after 6 seconds.
                WaitAndChangePosition(6, NPCAnimationController.NPCANIMATION.RUN, target);
            }

            if (ActivityNum.Equals(5))
            {
                npc_controller.NPCAgent.enabled = false;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.YELL);
                SoundManager.Instance.PlaySound(SoundManager.SoundState.YELL);
                // The level completes 6 seconds after the yell.
                StartCoroutine(ShowLevelComplete(6));
            }
        }

        if (Variables.current_level.Equals(17))
        {
            if (ActivityNum.Equals(1))
            {
                if (GameObject.FindGameObjectWithTag("Target"))
                    GameObject.FindGameObjectWithTag("Target").GetComponent<Collider>().enabled = false;
                npc_controller.NPCAgent.enabled = false;
                // This is an absolute value, unlike the relative changes on levels 5, 12 and 15.
                npc_controller.DetectionDistance = 2.5f;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                WaitAndChangePosition(5, NPCAnimationController.NPCANIMATION.RUN, target);
            }

            if (ActivityNum.Equals(2))
            {
                npc_controller.NPCAgent.enabled = true;
                // Cancels the pending run from activity 1 so that the new target set below is
                // kept.
                StopAllCoroutines();
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.RUN);
                npc_controller.SetTarget(target.position);
            }

            if (ActivityNum.Equals(3))
            {
                GameObject.FindGameObjectWithTag("Target").GetComponent<Collider>().enabled = true;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                npc_controller.NPCAgent.enabled = false;

                // The Path lookup happens now, so its first child is fixed as the destination even
                // though the run starts 15 seconds later. This needs an active object tagged Path
                // that has at least one child.
                WaitAndChangePosition(15, NPCAnimationController.NPCANIMATION.RUN,
                    GameObject.FindGameObjectWithTag("Path").transform.GetChild(0));
            }

            if (ActivityNum.Equals(4))
            {
                npc_controller.NPCAgent.enabled = true;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
                WaitAndChangePosition(6, NPCAnimationController.NPCANIMATION.WALK, target);
            }

            if (ActivityNum.Equals(5))
            {
                npc_controller.NPCAgent.enabled = false;
                npc_controller.transform.position = target.position;
                npc_controller.transform.rotation = target.rotation;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.READKNEELCRY);
                // Same timing as level 7: the dialogue comes at 5 s and the level completes at 8
                // s.
                StartCoroutine(PlaySound(SoundManager.SoundState.LEVEL7DIALOGUE, 5));
                StartCoroutine(ShowLevelComplete(8));
            }
        }

        if (Variables.current_level.Equals(18))
        {
            if (ActivityNum.Equals(1))
            {
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.WALK);
            }

            if (ActivityNum.Equals(2))
            {
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.WALK);
                // This is an absolute detection range, replacing whatever the earlier beats left
                // on the controller.
                npc_controller.DetectionDistance = 0.5f;
                npc_controller.NPCAgent.enabled = true;
                transform.LookAt(target.position);
                npc_controller.SetTarget(target.position);
                SoundManager.Instance.PlaySound(SoundManager.SoundState.LEVEL18DIALOGUE);
            }

            if (ActivityNum.Equals(3))
            {
                npc_controller.NPCAgent.enabled = false;
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.FALLDOWN);
                // Moves the first active object tagged Enemy onto the position of the object
                // tagged Target, so both lookups must find an object.
                GameObject.FindWithTag("Enemy").transform.position = GameObject.FindWithTag("Target").transform.position;
            }

            if (ActivityNum.Equals(4))
            {
                // Stop keeps the agent enabled, as on level 1.
                npc_controller.NPCAgent.Stop();
                npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.IDLE);
            }
        }
    }

    /// <summary>
    /// Each call starts its own coroutine. Overlapping calls all fire, and the one that finishes
    /// last sets the final destination.
    /// </summary>
    public void WaitAndChangePosition(float seconds, NPCAnimationController.NPCANIMATION anim_state, Transform target)
    {
        StartCoroutine(Process(seconds, anim_state, target));
    }

    /// <summary>
    /// After the delay it enables the agent, plays anim_state and sends the agent to target's
    /// position as it is then, not when the move was scheduled. Calling StopAllCoroutines on this
    /// component before the delay ends cancels the move.
    /// </summary>
    private IEnumerator Process(float seconds, NPCAnimationController.NPCANIMATION anim_state, Transform target)
    {
        yield return new WaitForSeconds(seconds);
        npc_controller.NPCAgent.enabled = true;
        npc_controller.PlayAnimation(anim_state);
        npc_controller.SetTarget(target.position);
    }

    /// <summary>
    /// Finds the active object tagged LevelSpecificItem and gives its first two children an impulse
    /// of 15 along the parent's forward axis. Both children need a Rigidbody. With
    /// ForceMode.Impulse the speed change is 15 divided by each body's mass, so a mass of 2 gains
    /// 7.5.
    /// </summary>
    public void ThrowObjects()
    {
        GameObject Go = GameObject.FindGameObjectWithTag("LevelSpecificItem");
        Go.transform.GetChild(0).GetComponent<Rigidbody>().AddForce(Go.transform.forward * 15f, ForceMode.Impulse);
        Go.transform.GetChild(1).GetComponent<Rigidbody>().AddForce(Go.transform.forward * 15f, ForceMode.Impulse);
    }

    /// <summary>
    /// Waits the given seconds, then calls LevelManager.Instance.LevelComplete once. A
    /// StopAllCoroutines before then cancels the call.
    /// </summary>
    private IEnumerator ShowLevelComplete(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        LevelManager.Instance.LevelComplete();
    }

    /// <summary>
    /// This is the target of level 9's Invoke, and nameof keeps the string in step with the method
    /// name.
    /// </summary>
    private void PlayAngryAnimation()
    {
        npc_controller.PlayAnimation(NPCAnimationController.NPCANIMATION.ANGRY);
    }

    /// <summary>
    /// Delays a SoundManager clip by wait seconds and then forwards the state to
    /// SoundManager.Instance.PlaySound.
    /// </summary>
    private IEnumerator PlaySound(SoundManager.SoundState state, float wait)
    {
        yield return new WaitForSeconds(wait);
        SoundManager.Instance.PlaySound(state);
    }
}
