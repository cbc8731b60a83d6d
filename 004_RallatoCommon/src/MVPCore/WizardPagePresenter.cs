/*
 * Presenter for wizard pages. It forwards the view's NavigatedTo and NavigatedFrom events, with
 * their parameter, to overridable methods. It stops listening when disposed, and
 * Presenter.OnInteractionFinished does that for nested presenters that implement IDisposable.
 */
using System;
using System.Windows.Forms;

namespace Rallato.Common.MVPCore
{
	public class WizardPagePresenter<TView> : Presenter<TView>, IDisposable
		where TView : class, IView, IWizardPageView
	{
		protected WizardPagePresenter(TView view) : base(view)
		{
			// The view must not be null: View is dereferenced right after the base constructor,
			// which attaches only a non-null view.
			this.View.NavigatedTo += this.OnNavigatedTo;
			this.View.NavigatedFrom += this.OnNavigatedFrom;
		}

		public virtual void OnNavigatedFrom(object dataContext)
		{
		}

        public virtual void OnNavigatedTo(object dataContext)
		{
		}

        #region IDisposable

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            // Repeated calls unsubscribe only once; a finalizer-style call with false only sets
            // the flag.
            if (this._isDisposed)
            {
                return;
            }
            if (isDisposing)
            {
                this.View.NavigatedTo -= this.OnNavigatedTo;
                this.View.NavigatedFrom -= this.OnNavigatedFrom;
            }
            this._isDisposed = true;
        }

        

        #endregion IDisposable


        #region Event Handling

        private void OnNavigatedFrom(object sender, ViewEventArgs args)
        {
            // Reads Parameter through the base ViewEventArgs type and passes it on to the public
            // overload.
            this.OnNavigatedFrom(args.Parameter);
        }

		private void OnNavigatedTo(object sender, ViewEventArgs args)
		{
			this.OnNavigatedTo(args.Parameter);
		}

        #endregion Event Handling

        #region Variables

        private bool _isDisposed;

        #endregion Variables
    }
}
