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
        private string _name;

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

        /// <summary>
        /// The table's rows, this one among them, against whose names a new name is checked.
        /// </summary>
        internal IEnumerable<LoadCaseRowViewModel> Rows { get; set; } = [];

        /// <summary>
        /// An empty name, or one that another row holds, is refused and the row keeps its name, as
        /// the model's load case would refuse it later.
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                if (string.IsNullOrEmpty(value) || IsNameTaken(value))
                    return;
                _name = value;
            }
        }

        public LoadGroupViewModel? LoadGroup { get; set; }

        public bool IncludeSelfWeight { get; set; }

        /// <summary>
        /// Whether another row holds the name, ignoring case as LoadCaseCollection compares.
        /// </summary>
        internal bool IsNameTaken(string name) => Rows.Any(row => row != this && string.Equals(row.Name, name, StringComparison.OrdinalIgnoreCase));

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
