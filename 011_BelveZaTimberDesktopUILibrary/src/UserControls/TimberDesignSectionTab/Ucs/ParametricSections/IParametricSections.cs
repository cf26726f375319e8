/*
 * Defines the contract shared by the parametric section editors: a change event and the current
 * section. Its default members make tapered sections unsupported unless an editor supplies its
 * own.
 */
using System;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.TimberDesignSectionTab.Ucs.ParametricSections
{
    internal interface IParametricSections
    {
        event EventHandler<EventArgs>? PropertiesChangedEvent;

        ITimberSection Section { get; set; }

        public ITimberTaperedSection? TaperedSection
        {
            get => null;
            // By default, reading gives null and setting throws.
            set => throw new NotImplementedException("Tapered not implemented for " + ToString());
        }

        public void DisplayTaperedOptions()
        {
        }
    }
}
