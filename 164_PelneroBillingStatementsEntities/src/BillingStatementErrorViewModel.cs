/*
 * Bindable view model holding the text of a billing statement error: a title, a message, a
 * suggested action step and error detail. Each setter ignores an unchanged value. Otherwise it
 * stores the value and raises a change notification through BaseViewModel, which receives the
 * IInvoker passed to the constructor.
 */
using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.Entities
{
    public class BillingStatementErrorViewModel : BaseViewModel, IBillingStatementErrorViewModel
    {
        private string title;
        private string message;
        private string actionStep;

        private string errorMessage;

        public BillingStatementErrorViewModel(IInvoker invoker)
            : base(invoker)
        {
        }

        public string Title
        {
            get => this.title;
            set
            {
                // Returning early on an equal value avoids redundant change events. String ==
                // compares content, so two nulls count as equal.
                if (this.title == value)
                {
                    return;
                }

                this.title = value;
                this.NotifyPropertyChanged(nameof(this.Title));
            }
        }

        public string Message
        {
            get => this.message;
            set
            {
                if (this.message == value)
                {
                    return;
                }

                this.message = value;
                this.NotifyPropertyChanged(nameof(this.Message));
            }
        }

        public string ActionStep
        {
            get => this.actionStep;
            set
            {
                if (this.actionStep == value)
                {
                    return;
                }

                this.actionStep = value;
                this.NotifyPropertyChanged(nameof(this.ActionStep));
            }
        }

        public string ErrorMessage
        {
            get => this.errorMessage;
            set
            {
                if (this.errorMessage == value)
                {
                    return;
                }

                this.errorMessage = value;
                this.NotifyPropertyChanged(nameof(this.ErrorMessage));
            }
        }
    }
}
