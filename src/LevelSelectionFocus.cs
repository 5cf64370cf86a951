/*
 * Scrolls the level selection container at Start so the page holding the highest unlocked level is
 * visible. The unlocked count picks one of three fixed positions: up to 6, 7 to 12, and 13 to 18.
 * Values above 18 leave the container where it is.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelSelectionFocus : MonoBehaviour {
    public GameObject levelsContainer;
    int currentlevel;

    void Start () {
        currentlevel = UserPrefs.UnlockedLevels;
        setCurrentLevelScreen();
    }
	
	void Update () {
		
	}

    void setCurrentLevelScreen()
    {
        if(currentlevel <= 6)
        {
            // For example, with 4 unlocked levels this first branch applies and the first page
            // position is used.
            levelsContainer.GetComponent<RectTransform>().transform.localPosition = new Vector2(927.0002f, -27.99993f);
        }
        else if(currentlevel > 6 && currentlevel < 13)
        {
            levelsContainer.GetComponent<RectTransform>().transform.localPosition = new Vector2(-70f, -27.99993f);
        }
        else if (currentlevel > 12 && currentlevel <=18)
        {
            levelsContainer.GetComponent<RectTransform>().transform.localPosition = new Vector2(-893f, -27.99993f);
        }
    }
}
