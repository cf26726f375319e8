/*
 * Holds one titled result entry for display: SetResult stores a value and color and marks it
 * calculated, and ClearResult puts them back.
 */
using System.Runtime.CompilerServices;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.StandardSections
{
    public class ResultSummeryViewModel
    {
        public string Title { get; }
        public string Value { get; private set; } = "";
        public string Color { get; private set; } = "black";
        public bool IsCalculated { get; private set; }

        public ResultSummeryViewModel(string title)
        {
            Title = title;
        }

        public void SetResult(string value, string color)
        {
            Value = value;
            Color = color;
            IsCalculated = true;
        }

        internal void ClearResult()
        {
            // Restores exactly the initializer values, so a cleared entry is indistinguishable
            // from a freshly built one.
            Value = "";
            Color = "black";    
            IsCalculated = false;
        }
    }
}
