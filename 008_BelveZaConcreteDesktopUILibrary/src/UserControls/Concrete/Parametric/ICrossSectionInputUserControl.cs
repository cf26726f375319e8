/*
 * Input control for a cross-section that holds its view model, exposes a SectionModified event and
 * allows the model binding to be replaced internally.
 */
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using System;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Concrete.Parametric
{
    public interface ICrossSectionInputUserControl
    {
        IConcreteViewModel Model { get; }
        event EventHandler<EventArgs> SectionModified;
        internal void UpdateModelBinding(IConcreteViewModel model);
    }
}
