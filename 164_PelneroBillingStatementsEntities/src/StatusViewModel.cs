/*
 * Bindable holder of a single status string. It raises a change notification only when the value
 * actually changes.
 */
using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.Entities
{
    public class StatusViewModel : BaseViewModel
    {
        private string status;

        public StatusViewModel(IInvoker invoker) : base(invoker)
        {
        }

        public string Status
        {
            get => this.status;
            set
            {
                if (this.status != value)
                {
                    this.status = value;
                    this.NotifyPropertyChanged(nameof(this.Status));
                }
            }
        }

        /// <summary>
        /// Hides the base SetInvoker with a public method that simply forwards to it, so the
        /// invoker can be replaced after construction.
        /// </summary>
        public new void SetInvoker(IInvoker invoker)
        {
            base.SetInvoker(invoker);
        }
    }
}
