using System.Collections.ObjectModel;
using System.Collections.Specialized;
using DaldaVo.Library.Models;
using GarveZa.Library;

namespace DaldaVo.DesktopUI.Windows.MainWindow.UserControls
{
    /// <summary>
    /// A table row over one item of the model.
    /// </summary>
    internal interface IModelRow<T>
    {
        T Base { get; }
    }

    /// <summary>
    /// The rows of an input table over one collection of the model: a row the grid adds puts its
    /// item into the collection and a row it removes takes its item out, so, like an edit in a
    /// row, each reaches the model's change event and with it the undo stack and the
    /// recalculation.
    /// </summary>
    internal class ModelRows<TRow, T> : ObservableCollection<TRow> where TRow : IModelRow<T> where T : IPropertyChanged
    {
        private readonly ICollection<T> _items;

        internal ModelRows(ICollection<T> items, Func<T, TRow> createRow) : base(items.Select(createRow))
        {
            _items = items;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            foreach (TRow row in e.OldItems ?? Array.Empty<TRow>())
                _items.Remove(row.Base);
            foreach (TRow row in e.NewItems ?? Array.Empty<TRow>())
                _items.Add(row.Base);
            base.OnCollectionChanged(e);
        }
    }

    internal static class ModelRowValue
    {
        /// <summary>
        /// A value of a row, shown in the converter's unit; a change is written into the model as
        /// SI value.
        /// </summary>
        internal static ValueWithUnit<TUnit> Create<TUnit>(IUnitConverter<TUnit> converter, double siValue, Action<double> setModelValue) where TUnit : Enum
        {
            ValueWithUnit<TUnit> value = converter.CreateValueWithUnit(siValue);
            value.PropertiesChangedEvent += (s, e) => setModelValue(value.GetSIValue());
            return value;
        }
    }
}
