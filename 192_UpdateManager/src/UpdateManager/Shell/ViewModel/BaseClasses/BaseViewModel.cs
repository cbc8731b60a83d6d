using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace UpdateManager.Shell.ViewModel.BaseClasses
{
    /// <summary>
    /// Base class to be implemented by all ViewModel.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public BaseViewModel()
        {
            // Checked on a fresh DependencyObject, so the result reflects the designer host rather
            // than any particular element.
            IsDesignMode = DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject());
        }

        protected bool IsDesignMode { get; private set; }

        /// <summary>
        /// Indicates whether the view model can be closed.
        /// </summary>
        /// <returns></returns>
        public virtual bool CanClose()
        {
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// When the name is omitted, CallerMemberName supplies the calling property's name.
        /// </summary>
        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
