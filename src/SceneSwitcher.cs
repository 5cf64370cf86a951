/*
 * Loads scenes in the background and holds activation until it is asked to activate. Load starts
 * the async operation with activation off and, once loading reaches 0.9, tells the loading screen
 * each frame. ActivateScene then lets the scene switch and, after a delay, sets the game state for
 * the loaded scene name. ActivateScene needs the operation that LoadScene creates, so it must come
 * after LoadScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SceneSwitcher : Singleton<SceneSwitcher> {
    AsyncOperation operation;
    public string loadedScene;
    public static SceneSwitcher Instance {
        get => mInstance;

        set => mInstance = value;
    }

    void Start () {
		
	}
	
	void Update () {
	
	}

    public void LoadScene(string name) {
        StartCoroutine(Load(name));
        loadedScene = name;
    }

    public void ActivateScene(float wait) {
        StartCoroutine(Activate(wait));
    }

    IEnumerator Activate(float wait) {
        // Depends on the operation field set by Load; calling this before LoadScene has no
        // operation to activate.
        operation.allowSceneActivation = true;
        yield return new WaitForSeconds(wait);
        // Only "MainMenu" and "Gameplay" change the game state; other scene names only activate.
        if (loadedScene.Equals("MainMenu")) {
            SoundManager.Instance.PlaySound(SoundManager.SoundState.MAINMENU);
            GameManager.Instance.SetGameState(GameState.State.MAINMENU);
    }

    if (loadedScene.Equals("Gameplay")) {
            GameManager.Instance.SetGameState(GameState.State.GAMEPLAY);
            
        }
        
    }
    IEnumerator Load(string sceneName) {
        operation = SceneManager.LoadSceneAsync(sceneName);
        operation.allowSceneActivation = false;
        while (!operation.isDone) {

            // With activation off, Unity stops progress at 0.9, so this runs on every frame until
            // activation is allowed.
            if (operation.progress == 0.9f) {
                AllowLoad();
            }
            yield return null;
        }
    }
    public void AllowLoad() {
        // Does nothing unless an object tagged as the loading screen exists.
        if (GameObject.FindGameObjectWithTag(Constants.Tags.Loading)) {
            GameObject.FindGameObjectWithTag(Constants.Tags.Loading).GetComponent<LoadingListener>().OnSceneLoaded();
        }
    }
}
