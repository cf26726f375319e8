/*
 * Maps each load case type to a load duration class, using a fixed list that the constructor
 * builds with one row per type. A lookup scans the list for the matching type, and a type without
 * a row throws an ArgumentException with no message. Dead loads map to permanent and category E
 * live load to long-term. Other live loads and variable load map to medium-term, snow to
 * short-term, and wind, accidental and seismic loads to instantaneous.
 */
using MeltaZo.Library.Enums;
using MeltaZo.Library.Eurocode1995;
using MeltaZo.Library.Models;
using System;
using System.Collections.Generic;

namespace MeltaZo.Library.NationalAnnex.Denmark
{
    /// <summary>
    /// [DNA:2.7]Table 2.2	Recommended duration load class for load action and load combinations.
    /// </summary>
    public class Table2_2DKNA_LoadDurationAssignment
    {
        /// <summary>
        /// Filled only in the constructor, so each instance builds its own fifteen rows.
        /// </summary>
        private List<Table2_2Model> Content { get; set; } = new List<Table2_2Model>();

        public Table2_2DKNA_LoadDurationAssignment()
        {
            Content.Add(new Table2_2Model(LoadCaseType.DeadLoadPermanent, LoadDuration.Permanent));
            Content.Add(new Table2_2Model(LoadCaseType.DeadLoadVariable, LoadDuration.Permanent));

            Content.Add(new Table2_2Model(LoadCaseType.LiveLoadCategoryE, LoadDuration.LongTerms));

            Content.Add(new Table2_2Model(LoadCaseType.LiveLoadCategoryA, LoadDuration.MediumTerm));
            Content.Add(new Table2_2Model(LoadCaseType.LiveLoadCategoryB, LoadDuration.MediumTerm));
            Content.Add(new Table2_2Model(LoadCaseType.LiveLoadCategoryC, LoadDuration.MediumTerm));
            Content.Add(new Table2_2Model(LoadCaseType.LiveLoadCategoryD, LoadDuration.MediumTerm));
            Content.Add(new Table2_2Model(LoadCaseType.LiveLoadCategoryF, LoadDuration.MediumTerm));
            Content.Add(new Table2_2Model(LoadCaseType.LiveLoadCategoryG, LoadDuration.MediumTerm));
            Content.Add(new Table2_2Model(LoadCaseType.LiveLoadCategoryH, LoadDuration.MediumTerm));
            Content.Add(new Table2_2Model(LoadCaseType.VariableLoad, LoadDuration.MediumTerm));

            Content.Add(new Table2_2Model(LoadCaseType.SnowLoad, LoadDuration.ShortTerm));

            Content.Add(new Table2_2Model(LoadCaseType.WindLoad, LoadDuration.Instantaneous));
            Content.Add(new Table2_2Model(LoadCaseType.AccidentalLoad, LoadDuration.Instantaneous));
            Content.Add(new Table2_2Model(LoadCaseType.SeismicLoad, LoadDuration.Instantaneous));
        }

        /// <summary>
        /// For example, LoadCaseType.SnowLoad returns LoadDuration.ShortTerm.
        /// </summary>
        public LoadDuration GetLoadDuration(LoadCaseType loadCaseType)
        {
            return (Content.Find(x => x.LoadCaseType == loadCaseType) ?? throw new ArgumentException()).LoadDuration;
        }
    }
}
