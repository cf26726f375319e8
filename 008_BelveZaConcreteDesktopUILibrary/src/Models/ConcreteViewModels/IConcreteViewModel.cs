/*
 * Section view model that can list all of its reinforcement view models.
 */
using System.Collections.Generic;

namespace BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels
{
    public interface IConcreteViewModel
    {
        internal List<IReinforcementViewModel> GetAllReinforcementViewModels();
    }
}
