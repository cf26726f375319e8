/*
 * Event data that carries a callback instead of values: a handler hands its stiffness draw models
 * back to the raiser by invoking SetStiffnessDrawModels.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using System;
using System.Collections.Generic;

namespace BelveZa.Concrete.DesktopUI.Library.EventArguments
{
    public class UpdateSectionDetailsEventArgs : EventArgs
    {        
        /// <summary>
        /// The action is stored as given; a null callback is not rejected here.
        /// </summary>
        public UpdateSectionDetailsEventArgs(Action<IReadOnlyList<StiffnessDrawModel>> setStiffnessDrawModels)
        {            
            SetStiffnessDrawModels = setStiffnessDrawModels;
        }

        /// <summary>
        /// Action where stiffness can be set
        /// </summary>
        public Action<IReadOnlyList<StiffnessDrawModel>> SetStiffnessDrawModels { get; }
    }
}
