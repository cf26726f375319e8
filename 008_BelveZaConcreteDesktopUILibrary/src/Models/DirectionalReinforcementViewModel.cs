/*
 * Extends the bar-count reinforcement view model with a vertical reference, Bottom or Top, that
 * tells the UI which face the bars are measured from. It raises a change notice when that
 * reference is set.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using System.Collections.Generic;
using System.Windows;

namespace BelveZa.Concrete.DesktopUI.Library.Models
{
    public class DirectionalReinforcementViewModel : ReinforcementViewModel
    {
        private VerticalAlignment _reference;

        /// <summary>
        /// Defaults are two bars of size 0.012 and cover 0.05 set to Auto, measured from the bottom.
        /// </summary>
        public DirectionalReinforcementViewModel() : this(2, 0.012, 0.05, true, VerticalAlignment.Bottom)
        {
        }

        public DirectionalReinforcementViewModel(int n, double size, double c, bool cAuto, VerticalAlignment reference) : base(n, size, c, cAuto)
        {
            _reference = reference;
        }

        public VerticalAlignment Reference
        {
            get => _reference;
            set
            {
                _reference = value;
                OnPropertyChanged(nameof(Reference));
            }
        }
        /// <summary>
        /// Builds a new two-item list on every read, Bottom first, for a selector; other alignments
        /// can still be assigned through Reference.
        /// </summary>
        public IEnumerable<VerticalAlignment> ReferenceOptions => new List<VerticalAlignment> { VerticalAlignment.Bottom, VerticalAlignment.Top };
    }
}
