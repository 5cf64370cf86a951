/// <summary>
/// Keeps observers with the states they listen to and notifies them.
/// </summary>
public interface ISubject
{
    void Notify();

    void Register(IObserver observer, GameState.State[] states);

    void Remove(IObserver observer);
}
