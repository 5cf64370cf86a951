/// <summary>
/// Told by GameManager when a state it registered for is entered.
/// </summary>
public interface IObserver
{
    void Notify(GameState.State state);
}
