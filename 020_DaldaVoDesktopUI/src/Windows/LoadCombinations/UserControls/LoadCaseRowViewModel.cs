using DaldaVo.Library.Models.LoadCases;

namespace DaldaVo.DesktopUI.Windows.LoadCombinations.UserControls
{
    /// <summary>
    /// One load case as a table row. Edits stay in the row until GetUpdatedLoadCase writes them
    /// into the load case, which keeps its identity, so the combinations that name it still do.
    /// </summary>
    public class LoadCaseRowViewModel
    {
        private readonly LoadCase _loadCase;

        /// <summary>
        /// A row the user adds to the grid gets a new load case.
        /// </summary>
        public LoadCaseRowViewModel() : this(new LoadCase(), null) { }

        public LoadCaseRowViewModel(LoadCase loadCase, LoadGroupViewModel? loadGroup)
        {
            _loadCase = loadCase;
            Name = loadCase.Name;
            LoadGroup = loadGroup;
            IncludeSelfWeight = loadCase.IncludeSelfWeight;
        }

        public string Name { get; set; }

        public LoadGroupViewModel? LoadGroup { get; set; }

        public bool IncludeSelfWeight { get; set; }

        internal LoadCase GetUpdatedLoadCase()
        {
            _loadCase.Name = Name;
            if (LoadGroup != null)
                _loadCase.LoadGroup = LoadGroup.LoadGroup;
            _loadCase.IncludeSelfWeight = IncludeSelfWeight;
            return _loadCase;
        }

        public override string ToString() => Name;
    }
}
