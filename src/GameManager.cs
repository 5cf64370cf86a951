/*
 * Holds the current game state and broadcasts each change to the observers that registered for it.
 * SetGameState saves the old state as previous, stores the new one, then calls Notify. Notify
 * walks every registered observer and calls its Notify once for each entry in its state list equal
 * to the new state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class GameManager : Singleton<GameManager>, ISubject
{

    public static GameManager Instance
    {
        get { return mInstance; }
        set { mInstance = value; }
    }

    GameState.State state, previous_state;

    void Awake()
    {
        UserPrefs.Load();
    }

    void Start()
    {
        SetGameState(GameState.State.MAINMENU);
        SoundManager.Instance.PlaySound(SoundManager.SoundState.MAINMENU);
    }

    void SetPreviousState()
    {
        previous_state = state;
    }

    public GameState.State GetPreviousState()
    {
        return previous_state;
    }
    

    public GameState.State GetCurrentGameState()
    {
        return state;
    }

    public void SetGameState(GameState.State state)
    {
        SetPreviousState();
        this.state = state;
        Notify();
    }

    /// <summary>
    /// Maps each observer to the states it listens for. Registering an observer that is already
    /// present throws, because Dictionary.Add rejects duplicate keys.
    /// </summary>
    Dictionary<IObserver, GameState.State[]> observers = new Dictionary<IObserver, GameState.State[]>();

    public void Notify()
    {
        for(int i = 0; i<observers.Count; i++)
        {
            GameState.State[] states = observers.Values.ElementAt(i);
            for(int j = 0; j<states.Length; j++)
            {
                if (states[j].Equals(GetCurrentGameState()))
                {
                    observers.Keys.ElementAt(i).Notify(GetCurrentGameState());
                }
            }
        }
    }

    public void Register(IObserver observer, GameState.State[] states)
    {
        observers.Add(observer, states);
    }

    public void Remove(IObserver observer)
    {
        observers.Remove(observer);
    }

}
