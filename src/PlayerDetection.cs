/*
 * Tests whether a collider entering this object's trigger is tagged Player.
 */
using UnityEngine;

public class PlayerDetection : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}

    void OnTriggerEnter(Collider collide)
    {
        if (collide.CompareTag("Player"))
        {
            
        }
    }
}
