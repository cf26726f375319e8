/*
 * Contract for the parametric section editors: a change event and a settable Section, plus default
 * tapered members.
 */
using MiviZo.Steel.Library.Models.Sections;
using System;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.ParametricSections
{
    internal interface IParametricSections
    {
        public event EventHandler<EventArgs> PropertiesChangedEvent;

        public ISection Section { get; set; }
        /// <summary>
        /// Default implementation: getter returns null and setter throws, unless an implementer
        /// supplies its own.
        /// </summary>
        public ITaperedSection? TaperedSection
        {
            get => null;
            set
            {
                throw new NotImplementedException("Tapered not implemented for " + this.ToString());
            }
        }

        public void DisplayTaperedOptions()
        {
        }
    }
}
