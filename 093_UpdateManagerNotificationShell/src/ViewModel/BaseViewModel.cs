using System.ComponentModel;
using System.Windows;

namespace UpdateManager.Notification.Shell.ViewModel
{
    public class BaseViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseViewModel"/> class.
        /// </summary>
        public BaseViewModel()
        {
            // A fresh DependencyObject is enough to query design mode without a live element.
            IsDesignMode = DesignerProperties.GetIsInDesignMode(new DependencyObject());
        }

        /// <summary>
        /// Gets a value indicating whether this instance is design mode.
        /// </summary>
        /// <value><c>true</c> if this instance is design mode; otherwise, <c>false</c>.</value>
        protected bool IsDesignMode { get; private set; }
    }
}
