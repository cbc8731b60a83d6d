/*
 * Presenter base classes and the event argument types that views and presenters exchange.
 * Presenter<T> binds to three events on its view. The start event calls OnInteractionStart once.
 * The finish event detaches the presenter and calls OnInteractionFinished. The view's CanFinish
 * question is answered by the CanFinish method. Launch calls the view's LaunchRequest and turns
 * the returned DialogResult into true or false.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rallato.Common.MVPCore
{
	public class InteractionFinishEventArgs : EventArgs
	{
		public InteractionFinishEventArgs(DialogResult dialogResult)
		{
			// Carries the closing view's DialogResult to the presenter's finish handler.
			this.DialogResult = dialogResult;
		}

        #region Public Properties

        public DialogResult DialogResult { get; set; }

        #endregion Public Properties
    }

	public abstract class Presenter : Presenter<IView>
	{
		protected Presenter(IView view) : base(view)
		{
		}
	}

	public abstract class Presenter<T> : NotifyPropertyChangedBase, IPresenter<T> where T : class, IView
	{
        #region Constructors

        protected Presenter(T view)
		{
			// Created before AttachView runs, so hooks called during attach can already use the
			// list.
			this.NestedPresenters = new List<IPresenter<IView>>();

			if (view != null)
			{
				// Attaching happens inside the base constructor, so an overridden OnViewAttached
				// runs before the derived constructor's body.
				this.AttachView( view );
			}
		}

        #endregion Constructors


        #region Properties

        /// <summary>
        /// Entries that implement IDisposable are disposed when the view's interaction finishes.
        /// </summary>
        protected IList<IPresenter<IView>> NestedPresenters { get; private set; }

		public T View { get; protected set; }

        #endregion Properties


        #region Event Handling

        private void OnViewInteractionStart(object sender, EventArgs e)
		{
			// Unsubscribing first makes the start hook run only once per attached view.
			this.View.OnInteractionStart -= this.OnViewInteractionStart;

			this.OnInteractionStart();
		}

		private void OnViewInteractionFinish(object sender, InteractionFinishEventArgs e)
		{
			// Detaching before the hook means the finished view raises nothing more to this
			// presenter.
			this.DetachView();
			
			this.OnInteractionFinished( e.DialogResult );
		}

		private void OnViewCanFinishRequest(object sender, ViewActionRequestEventArgs e)
		{
			// A false answer sets CanProceed to false, which cancels the view's close.
			e.CanProceed = this.CanFinish();
		}

		#endregion
		#region Public Methods

		public void AttachView(IView view)
		{
			if ( view == null )
			{
				throw (new ArgumentException("View object can't be null."));
			}

			// Removes the handlers from any earlier view; OnViewDetached is called here even on
			// the first attach.
			this.DetachView();

			// The cast throws InvalidCastException when the view is not a T.
			this.View = (T)view;

			this.View.OnInteractionStart += this.OnViewInteractionStart;
			this.View.OnInteractionFinish += this.OnViewInteractionFinish;
			this.View.CanFinish += this.OnViewCanFinishRequest;

			this.OnViewAttached();
		}

		public void DetachView()
		{
			if (this.View != null)
			{
				this.View.OnInteractionStart -= this.OnViewInteractionStart;
				this.View.OnInteractionFinish -= this.OnViewInteractionFinish;
				this.View.CanFinish -= this.OnViewCanFinishRequest;
			}

			// Called even when no view is attached; the View property itself stays set.
			this.OnViewDetached();
		}

		#endregion
		#region Protected Methods

		protected virtual void OnViewAttached()
		{
		}

		protected virtual void OnViewDetached()
		{
		}

		#endregion
		#region IViewInteractionAware Members

		public virtual void OnInteractionStart()
		{
		}

		public virtual void OnInteractionFinished(DialogResult dialogResult)
		{
			// Only nested presenters that implement IDisposable are disposed; the others are left
			// untouched.
			foreach (IDisposable disposable in this.NestedPresenters.OfType<IDisposable>())
			{
				disposable.Dispose();
			}
		}

		public virtual bool CanFinish()
		{
			return true;
		}

		#endregion

		#region IPresenter<T> Members

		public virtual bool Launch(bool isModal, IWin32Window parent)
		{
			DialogResult? result = this.View?.LaunchRequest( isModal, parent );

			// OK, Yes, Retry and Ignore give true; None, Abort, Cancel and No give false. Every
			// modeless launch yields None, so it returns false.
			return ((result != DialogResult.None) && (result != DialogResult.Abort) && (result != DialogResult.Cancel) && (result != DialogResult.No));
		}

		public virtual bool Launch(bool isModal)
		{
			return this.Launch( isModal, null );
		}

		public virtual void LaunchMain()
		{
			this.View.LaunchMainRequest();
		}

		#endregion
	}

    public class ViewEventArgs : EventArgs
    {
        #region Constructors

        public ViewEventArgs()
        {
        }

        public ViewEventArgs(object parameter)
        {
            this.Parameter = parameter;
        }

        #endregion Constructors

        #region Fields

        /// <summary>
        /// Shared instance whose Parameter is null.
        /// </summary>
        public static readonly ViewEventArgs Empty = new ViewEventArgs();

        #endregion Fields

        #region Properties

        public object Parameter { get; }
        #endregion Properties
    }

    public class ViewEventArgs<T> : ViewEventArgs
    {
        #region Constructors

        public ViewEventArgs(T parameter)
        {
            // The parameterless base constructor runs here, so the hidden base Parameter stays
            // null; read Parameter through ViewEventArgs<T> to get the value.
            this.Parameter = parameter;
        }

        #endregion Constructors

        #region Properties

        public new T Parameter { get; }

        #endregion Properties
    }

    public class ViewActionRequestEventArgs<T> : ViewEventArgs<T>
    {
        #region Public Properties

        /// <summary>
        /// Handlers set this to false to refuse the requested action.
        /// </summary>
        public bool CanProceed { get; set; }

        #endregion Public Properties


        #region Constructors

        public ViewActionRequestEventArgs(T parameter) : base(parameter)
        {
        }

        #endregion Constructors

        #region Fields

        public static new readonly ViewActionRequestEventArgs<object> Empty = new ViewActionRequestEventArgs<object>(null);

        #endregion Fields
    }

    public class ViewActionRequestEventArgs : ViewActionRequestEventArgs<object>
    {
        #region Constructors

        public ViewActionRequestEventArgs(object parameter) : base(parameter)
        {
        }

        #endregion Constructors

        #region Fields

        public static new readonly ViewActionRequestEventArgs Empty = new ViewActionRequestEventArgs(null);

        #endregion Fields
    }
}
