/*
 * Base for column property types: derived classes call InvokePropertyChanged to raise
 * PropertiesChangedEvent with whatever sender and arguments they pass.
 */
using System;
namespace DaldaVo.Library.Models.ColumnProperties
{
    public abstract class ColumnProperties
    {
        public event EventHandler<EventArgs> PropertiesChangedEvent;

        #region Methods
        protected void InvokePropertyChanged(object sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
        #endregion
    }
}
