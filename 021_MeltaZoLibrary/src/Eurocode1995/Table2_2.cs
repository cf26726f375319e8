/*
 * Assigns a load duration class to each load case type. The constructor builds a list of
 * type-to-duration rows, and GetLoadDuration returns the duration of the first row whose type
 * matches, throwing when none does.
 */
using MeltaZo.Library.Enums;
using System;
using System.Collections.Generic;

namespace MeltaZo.Library.Eurocode1995
{
    internal class Table2_2Model
    {
        public Table2_2Model(LoadCaseType loadCaseType, LoadDuration loadDuration)
        {
            LoadCaseType = loadCaseType;
            LoadDuration = loadDuration;
        }

        internal LoadCaseType LoadCaseType { get; }
        internal LoadDuration LoadDuration { get; }
    }

    public class Table2_2_LoadDurationAssignment
    {
        /// <summary>
        /// Each type appears once, so row order does not affect lookups.
        /// </summary>
        private List<Table2_2Model> Content { get; set; } = new List<Table2_2Model>();
        public Table2_2_LoadDurationAssignment()
        {
            // Both dead load kinds map to Permanent, matching their shared short description in
            // LoadCaseType.
            Content.Add(new Table2_2Model(LoadCaseType.DeadLoadPermanent, LoadDuration.Permanent));
            Content.Add(new Table2_2Model(LoadCaseType.DeadLoadVariable, LoadDuration.Permanent));
            // Category E is the only long-term live category; every other live category,
            // VariableLoad and SnowLoad are medium term.
            Content.Add(new Table2_2Model(LoadCaseType.LiveLoadCategoryE, LoadDuration.LongTerms));
            Content.Add(new Table2_2Model(LoadCaseType.LiveLoadCategoryA, LoadDuration.MediumTerm));
            Content.Add(new Table2_2Model(LoadCaseType.LiveLoadCategoryB, LoadDuration.MediumTerm));
            Content.Add(new Table2_2Model(LoadCaseType.LiveLoadCategoryC, LoadDuration.MediumTerm));
            Content.Add(new Table2_2Model(LoadCaseType.LiveLoadCategoryD, LoadDuration.MediumTerm));
            Content.Add(new Table2_2Model(LoadCaseType.LiveLoadCategoryF, LoadDuration.MediumTerm));
            Content.Add(new Table2_2Model(LoadCaseType.LiveLoadCategoryG, LoadDuration.MediumTerm));
            Content.Add(new Table2_2Model(LoadCaseType.LiveLoadCategoryH, LoadDuration.MediumTerm));
            Content.Add(new Table2_2Model(LoadCaseType.VariableLoad, LoadDuration.MediumTerm));
            Content.Add(new Table2_2Model(LoadCaseType.SnowLoad, LoadDuration.MediumTerm));
            Content.Add(new Table2_2Model(LoadCaseType.WindLoad, LoadDuration.ShortTerm));
            Content.Add(new Table2_2Model(LoadCaseType.AccidentalLoad, LoadDuration.Instantaneous));
            Content.Add(new Table2_2Model(LoadCaseType.SeismicLoad, LoadDuration.Instantaneous));

        }

        /// <summary>
        /// Only Unknown has no row, so it, or an undefined cast value, throws ArgumentException.
        /// Example: WindLoad returns ShortTerm and SeismicLoad returns Instantaneous.
        /// </summary>
        public LoadDuration GetLoadDuration(LoadCaseType loadCaseType)
        {
            return (Content.Find(item => item.LoadCaseType == loadCaseType) ?? throw new ArgumentException()).LoadDuration;
        }
    }




}
