/*
 * Base class for INotifyPropertyChanged: derived setters call Set, and the compiler fills in the
 * calling property's name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Rallato.Common.MVPCore
{
	public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
	{
        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Public Events


        #region Protected Methods

        protected virtual void OnPropertyChanged(string propertyName)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		protected virtual void Set<TProperty>(ref TProperty field, TProperty value, [CallerMemberName] string propertyName = null)
		{
			// Assigns the value and raises PropertyChanged every time, even when the value is
			// unchanged.
			field = value;
			this.OnPropertyChanged(propertyName);
		}

        #endregion Protected Methods
    }
}
