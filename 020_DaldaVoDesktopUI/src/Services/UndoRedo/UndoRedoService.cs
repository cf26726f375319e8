namespace DaldaVo.DesktopUI.Services.UndoRedo;

/// <summary>
/// Keeps the undo/redo history of an owner's model. Each state is stored as a clone, and each
/// restored state is cloned again, so later edits never change a stored state.
/// </summary>
internal class UndoRedoService<TOwner, T> where TOwner : IUndoRedoable<T> where T : class, ICloneable
{
    private readonly TOwner _owner;
    private readonly Caretaker<T> _caretaker = new();

    internal UndoRedoService(TOwner owner)
    {
        _owner = owner;
    }

    internal void SetStateForUndoRedo()
    {
        T? model = _owner.GetUndoRedoModel();
        if (model == null) return;
        _caretaker.InsertMementoForUndoRedo(new Memento<T>((T)model.Clone()));
    }

    internal void Undo(int levels = 1)
    {
        Memento<T>? memento = null;
        for (int i = 0; i < levels; i++)
            memento = _caretaker.GetUndoMemento() ?? memento;

        if (memento != null)
            _owner.SetUndoRedoModel((T)memento.State.Clone());
    }

    internal void Redo(int levels = 1)
    {
        Memento<T>? memento = null;
        for (int i = 0; i < levels; i++)
            memento = _caretaker.GetRedoMemento() ?? memento;

        if (memento != null)
            _owner.SetUndoRedoModel((T)memento.State.Clone());
    }

    internal bool IsUndoPossible() => _caretaker.IsUndoPossible();

    internal bool IsRedoPossible() => _caretaker.IsRedoPossible();

    /// <summary>
    /// Forgets the history; the current state becomes the bottom entry that undo returns to.
    /// </summary>
    internal void ClearStack()
    {
        _caretaker.ClearStack();
        SetStateForUndoRedo();
    }
}
