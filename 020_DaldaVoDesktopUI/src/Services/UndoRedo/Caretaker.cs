using System;
using System.Linq;
using System.Collections.Generic;

namespace DaldaVo.DesktopUI.Services.UndoRedo
{
    internal class Caretaker<T>
    {
        // Undo and Redo Stacks declared
        private Stack<Memento<T>> UndoStack { get; } = new Stack<Memento<T>>();
        private Stack<Memento<T>> RedoStack { get; } = new Stack<Memento<T>>();

        internal Memento<T>? GetUndoMemento()
        {
            // The bottom entry is the current state, not an undoable step, so undo needs at least
            // two entries and never empties the stack.
            if (UndoStack.Count >= 2)
            {
                RedoStack.Push(UndoStack.Pop()); // Pops last Object to the Redo Stack
                // The popped state moves to redo; the new head is the state to restore.
                return UndoStack.Peek(); // Returns the current (after pop) head of the Undo stack
            }

            return null;
        }

        internal Memento<T>? GetRedoMemento()
        {
            if (RedoStack.Count != 0)
            {
                var node = RedoStack.Pop();
                // A redone state becomes the new head of the undo stack.
                UndoStack.Push(node);

                return node;    
            }

            return null;
        }

        internal void InsertMementoForUndoRedo(Memento<T>? memento)
        {
            if (memento != null)
            {
                // If last operation was less than 100 miliseconds ago
                // then remove old memento and insert a new one because
                // it's just the same keystroke. Eg: scrolling on time view etc. 

                if (UndoStack.Any())
                {
                    var timeDiff = DateTime.Now.Subtract(UndoStack.First().Created);
                    var timeMS = timeDiff.TotalMilliseconds;

                    // A change within 100 ms of the previous one replaces it, so a burst of rapid
                    // edits undoes as one step.
                    if (timeMS <= 100)
                    {
                        UndoStack.Pop();
                    }

                }

                // Inserting a State Memento When SomeChange is Called
                UndoStack.Push(memento);
                // A new edit starts a new branch, so states undone earlier can no longer be
                // redone.
                RedoStack.Clear(); // Seemingly, This is known good practice to clear the redo stack when a new action is pushed to the undo stack. 
            }
        }
    
        internal bool IsUndoPossible()
        {
            // Matches the two-entry minimum in GetUndoMemento.
            if (UndoStack.Count >= 2)
                return true;

            return false;
        }

        internal bool IsRedoPossible()
        {
            if (RedoStack.Count != 0)
                return true;

            return false;
        }

        internal void ClearStack()
        {
            UndoStack.Clear();
            RedoStack.Clear();
        }
    }
}
