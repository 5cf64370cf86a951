/*
 * Lists the four game states that GameManager tracks and broadcasts.
 */
using UnityEngine;

public class GameState {

    public enum State {MAINMENU, LEVELSELECTION, GAMEPLAY, LOADING};

}
