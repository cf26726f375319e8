namespace DaldaVo.DesktopUI.Services.UndoRedo;

/// <summary>
///     This interface defines the contract
///     an undo/redoable ViewModel class
///     must honour
/// </summary>
/// <typeparam name="T">
///     The type of object that is
///     stored in the undo/redo stack
/// </typeparam>
internal interface IUndoRedoable<T>
{
    /// <summary>
    ///     Method to return the viewmodel
    ///     undo/redo model
    /// </summary>
    /// <returns></returns>
    internal T GetUndoRedoModel();


    /// <summary>
    ///     Method to set the viewmodel to
    ///     a specific model
    /// </summary>
    /// <param name="model">
    ///     The model to set
    /// </param>
    internal void SetUndoRedoModel(T model);
}
