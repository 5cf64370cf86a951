/*
 * When an Enemy-tagged collider enters this trigger, passes TargetNum and target to that NPC's
 * activity handling.
 */
using UnityEngine;

public class NPCChangeTarget : MonoBehaviour
{

    public int TargetNum;
    public Transform target;

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            other.GetComponent<NPCController>().ProcessActivity(TargetNum, target);
        }
    }

}
