/*
 * Base for view models that raise property-change notifications through an IInvoker, which decides
 * where the raise runs. The invoker comes from the constructor or from SetInvoker later, and all
 * view models share one static CommandFactory.
 */
using System.ComponentModel;

namespace Brivino.Gui.Mvvm
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        private IInvoker invoker;
        public static ICommandFactory CommandFactory { get; set; }

        public BaseViewModel( IInvoker invoker )
        {
            SetInvoker( invoker );
        }

        protected void SetInvoker( IInvoker invoker )
        {
            this.invoker = invoker;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged( [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null )
        {
            if ( PropertyChanged == null )
            {
                return;
            }

            // The handler is read again inside the delegate because subscribers may change before
            // the invoker runs it.
            invoker.ExecuteOrInvoke( () => { var handler = PropertyChanged; if ( handler != null ) handler.Invoke( this, new PropertyChangedEventArgs( propertyName ) ); } );
        }
    }
}
