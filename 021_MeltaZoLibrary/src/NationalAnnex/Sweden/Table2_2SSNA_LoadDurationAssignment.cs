/*
 * Maps each load case type to its load duration class under the Swedish annex. Wind load is listed
 * twice: short-term when it is not leading, instantaneous when it is the leading variable load.
 * The rows are fixed in the constructor. GetLoadDurations returns every duration listed for a
 * type. GetLoadDuration picks one, using the leading flag only where all rows for the type carry
 * it.
 */
using MeltaZo.Library.Enums;
using MeltaZo.Library.Eurocode1995;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeltaZo.Library.NationalAnnex.Sweden
{
    /// <summary>
    /// Table row that also records whether it applies when its load is the leading variable load;
    /// only the wind rows use this subtype.
    /// </summary>
    internal class Table2_2Model_SSNA : Table2_2Model
    {
        internal Table2_2Model_SSNA(LoadCaseType loadCaseType,
            LoadDuration loadDuration,
            bool leadingVariableLoad) : base(loadCaseType, loadDuration)
        {
            LeadingVariableLoad = leadingVariableLoad;
        }

        internal bool LeadingVariableLoad { get; }
    }

    public class Table2_2SSNA_LoadDurationAssignment
    {
        private List<Table2_2Model> Content { get; set; } = new();

        public Table2_2SSNA_LoadDurationAssignment()
        {
            Content.Add(new(LoadCaseType.DeadLoadPermanent, LoadDuration.Permanent));
            Content.Add(new(LoadCaseType.DeadLoadVariable, LoadDuration.Permanent));

            Content.Add(new(LoadCaseType.LiveLoadCategoryE, LoadDuration.LongTerms));

            Content.Add(new(LoadCaseType.LiveLoadCategoryA, LoadDuration.MediumTerm));
            Content.Add(new(LoadCaseType.LiveLoadCategoryB, LoadDuration.MediumTerm));
            Content.Add(new(LoadCaseType.LiveLoadCategoryC, LoadDuration.MediumTerm));
            Content.Add(new(LoadCaseType.LiveLoadCategoryD, LoadDuration.MediumTerm));
            Content.Add(new(LoadCaseType.LiveLoadCategoryF, LoadDuration.MediumTerm));
            Content.Add(new(LoadCaseType.LiveLoadCategoryG, LoadDuration.MediumTerm));
            Content.Add(new(LoadCaseType.LiveLoadCategoryH, LoadDuration.MediumTerm));
            Content.Add(new(LoadCaseType.VariableLoad, LoadDuration.MediumTerm));
            Content.Add(new(LoadCaseType.SnowLoad, LoadDuration.MediumTerm));

            // Wind is the only type with two rows, told apart by the leading flag, so
            // GetLoadDurations returns both for it.
            Content.Add(new Table2_2Model_SSNA(LoadCaseType.WindLoad, LoadDuration.ShortTerm, false));
            Content.Add(new Table2_2Model_SSNA(LoadCaseType.WindLoad, LoadDuration.Instantaneous, true));

            Content.Add(new(LoadCaseType.AccidentalLoad, LoadDuration.Instantaneous));
            Content.Add(new(LoadCaseType.SeismicLoad, LoadDuration.Instantaneous));
        }

        public List<LoadDuration> GetLoadDurations(LoadCaseType loadCaseType)
        {
            // Results keep insertion order, so for wind this gives ShortTerm then Instantaneous; a
            // type with no rows throws.
            var res = Content.FindAll(item => item.LoadCaseType == loadCaseType).Select(item => item.LoadDuration).ToList();
            if (!res.Any())
            {
                throw new Exception();
            }

            return res;
        }

        public LoadDuration GetLoadDuration(LoadCaseType loadCaseType, bool leadingVariableLoad)
        {
            var tmpList = Content.FindAll(item => item.LoadCaseType == loadCaseType);
            // When every matching row is the flagged subtype, as for wind, the row whose flag
            // equals the argument decides, e.g. wind with true gives Instantaneous.
            if (tmpList.TrueForAll(item => item is Table2_2Model_SSNA))
            {
                return tmpList.Find(item => ((item as Table2_2Model_SSNA).LeadingVariableLoad == leadingVariableLoad)).LoadDuration;
            }

            // Otherwise the type must have exactly one plain row, and its duration is returned
            // whatever the flag; several plain rows, or a mix of row kinds, reach the throw.
            if (tmpList.Count == 1)
            {
                return tmpList.First().LoadDuration;
            }

            throw new Exception();
        }
    }
}
