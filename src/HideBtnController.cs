/*
 * When a Player-tagged collider enters this trigger, shows the hide button on the Hud-tagged
 * HudView found in Start.
 */
using UnityEngine;

public class HideBtnController : MonoBehaviour {

    HudView view;

    void Start()
    {
        view = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudView>();
    }

	void OnTriggerEnter (Collider collide) {
	    
            if(collide.CompareTag("Player"))
            {
                view.ShowHideBtn();
            }
        
    }
	
}
