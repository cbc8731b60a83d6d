using System;
using System.ComponentModel;

namespace CalnoVan.BaseClasses
{
    /// <summary>
    /// Base for view models that raise property change notifications for WPF binding.
    /// </summary>
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each ViewModel which uses DataGrid or other GUI component and needs to save data to the 
        /// DB, needs to override this method.
        /// </summary>
        /// <returns></returns>
        public virtual object GetModel()
        {
            // Throws unless a derived class overrides it, so calling it on a view model that saves
            // nothing fails at run time.
            throw new NotImplementedException();
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
    }
}
