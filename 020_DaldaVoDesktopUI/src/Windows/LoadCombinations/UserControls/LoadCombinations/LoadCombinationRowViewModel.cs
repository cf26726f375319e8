using System.Globalization;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Models.Settings;
using ZenraTor.WPF.Library.Models;

namespace DaldaVo.DesktopUI.Windows.LoadCombinations.UserControls.LoadCombinations
{
    /// <summary>
    /// One load combination as a table row, with one factor per load case of the table. Edits stay
    /// in the row until GetUpdatedLoadCombination writes them into the combination; a load case
    /// with factor 0 is left out of it.
    /// </summary>
    public class LoadCombinationRowViewModel
    {
        /// <summary>
        /// A row the user adds to the grid gets a new combination; the table then sets its type,
        /// design settings and load cases.
        /// </summary>
        public LoadCombinationRowViewModel() : this(new LoadCombination(), [], null) { }

        internal LoadCombinationRowViewModel(LoadCombination loadCombination, List<LoadCaseRowViewModel> loadCases, DesignSettings? designSettings)
        {
            Model = loadCombination;
            Name = loadCombination.Name;
            // The view's durations have the model's names, and Auto for none.
            LoadDuration = loadCombination.LoadDuration is { } loadDuration ? Enum.Parse<LoadDurationForView>(loadDuration.ToString()) : LoadDurationForView.Auto;
            Imperfection = loadCombination.Imperfection;
            ImperfectionFactor = loadCombination.ImperfectionFactor;
            DesignSettings = designSettings;
            LoadCasesAndFactors = loadCases.Select(loadCase => new LoadCaseAndFactorViewModel(loadCase,
                loadCombination.LoadCasesAndFactors.Where(item => item.LoadCase.Name == loadCase.Name).Sum(item => item.Factor))).ToList();
        }

        internal LoadCombination Model { get; }

        internal Enums.LoadCombinationType Type { get; set; }

        internal DesignSettings? DesignSettings { get; set; }

        internal bool HasBeenEdit { get; set; }

        public string Name { get; set; }

        public LoadDurationForView LoadDuration { get; set; }

        public Library.Models.Enums.ImperfectionType Imperfection { get; set; }

        /// <summary>
        /// The imperfection is the buckling length divided by this factor.
        /// </summary>
        public double ImperfectionFactor { get; set; }

        public Library.Models.Enums.ImperfectionType[] ImperfectionOptions => Enum.GetValues<Library.Models.Enums.ImperfectionType>();

        public List<LoadCaseAndFactorViewModel> LoadCasesAndFactors { get; private set; }

        /// <summary>
        /// One factor per given load case, in its order; a load case the row already had keeps its
        /// factor, a new one starts at 0.
        /// </summary>
        internal void UpdateLoadCaseAndFactors(List<LoadCaseRowViewModel> loadCases)
        {
            LoadCasesAndFactors = loadCases.Select(loadCase => new LoadCaseAndFactorViewModel(loadCase,
                LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase)?.FactorValue ?? 0)).ToList();
        }

        internal LoadCombination GetUpdatedLoadCombination()
        {
            Model.Name = Name;
            Model.LoadDuration = LoadDuration == LoadDurationForView.Auto ? null : Enum.Parse<Library.Models.Enums.LoadDuration>(LoadDuration.ToString());
            Model.Imperfection = Imperfection;
            Model.ImperfectionFactor = ImperfectionFactor;
            Model.LoadCasesAndFactors = new(LoadCasesAndFactors.Where(item => item.FactorValue != 0)
                .Select(item => new LoadCaseAndFactor(item.LoadCase.GetUpdatedLoadCase(), item.FactorValue)));
            return Model;
        }
    }

    /// <summary>
    /// An SLS load combination as a table row.
    /// </summary>
    public class SLSLoadCombinationRowViewModel : LoadCombinationRowViewModel
    {
        public SLSLoadCombinationRowViewModel() : this(new SLSLoadCombination(), [], null) { }

        internal SLSLoadCombinationRowViewModel(SLSLoadCombination loadCombination, List<LoadCaseRowViewModel> loadCases, DesignSettings? designSettings)
            : base(loadCombination, loadCases, designSettings)
        {
        }

        internal SLSLoadCombination GetUpdatedSLSLoadCombination() => (SLSLoadCombination)GetUpdatedLoadCombination();
    }

    /// <summary>
    /// The factor of one load case in a row; the grid edits it as text, and text that is no
    /// number leaves the factor as it was.
    /// </summary>
    public class LoadCaseAndFactorViewModel : ILoadCaseAndFactorViewModel
    {
        internal LoadCaseAndFactorViewModel(LoadCaseRowViewModel loadCase, double factor)
        {
            LoadCase = loadCase;
            FactorValue = factor;
        }

        internal LoadCaseRowViewModel LoadCase { get; }

        internal double FactorValue { get; private set; }

        public string LoadCaseName
        {
            get => LoadCase.Name;
            set => LoadCase.Name = value;
        }

        public string Factor
        {
            get => FactorValue.ToString(CultureInfo.CurrentCulture);
            set
            {
                if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out double factor))
                    FactorValue = factor;
            }
        }
    }
}
