namespace DaldaVo.DesktopUI.Services.UndoRedo;

/// <summary>
/// One saved state in the undo/redo history, with the time it was taken; the Caretaker merges
/// states taken within 100 ms of each other.
/// </summary>
internal class Memento<T>
{
    internal Memento(T state)
    {
        State = state;
        Created = DateTime.Now;
    }

    internal T State { get; }

    internal DateTime Created { get; }
}
