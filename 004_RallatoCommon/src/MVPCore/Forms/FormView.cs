/*
 * Windows Forms window that acts as an IView for a presenter. A presenter subscribes to
 * OnInteractionStart, OnInteractionFinish and CanFinish. OnLoad collects the child IView controls
 * and then raises the start event. OnClosing lets CanFinish handlers cancel the close, and
 * OnClosed reports the final DialogResult. Presenters open and close the form through
 * LaunchRequest, LaunchMainRequest and FinishRequest, and a lazily built CommandManager is
 * refreshed on load and disposed with the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.MVPCore.Commands;

namespace Rallato.Common.MVPCore.Forms
{
	public class FormView : Form, IView
	{        
        #region Constructors

        public FormView()
		{
			// While this is true, CanFinish handlers are asked on every close; when false they are
			// skipped if DialogResult is Cancel.
			this.IgnoreCancelDialogResultOnCanFinish = true;
			this.NestedViews = new List<IView>();
		}

        #endregion Constructors


        #region Public Events

        #region IView Members

        public event EventHandler OnInteractionStart;

		public event EventHandler<InteractionFinishEventArgs> OnInteractionFinish;

        public event ViewActionRequestEventHandler CanFinish;

        #endregion

        #endregion Public Events


        #region Public Properties

        public object DataContext
        {
            get => _dataContext;
            // The old value is kept so the hook receives both. Because != on object compares
            // references, assigning the same instance again raises nothing.
            set
            {
                var oldDataContext = _dataContext;
                _dataContext = value;
                if (oldDataContext != value)
                {
                    this.OnDataContextChanged(oldDataContext, value);
                }
            }
        }

        #endregion Public Properties


        #region Private Properties

        protected bool IgnoreCancelDialogResultOnCanFinish { get; set; }

        protected IList<IView> NestedViews { get; private set; }

        #endregion Private Properties


        #region IView Members

        public CommandManager CommandManager
        {
            get
            {
                // Built on first read and kept for the form's lifetime; Dispose releases it.
                if (this._commandManager == null)
                {
                    this._commandManager = new CommandManager();
                }

                return this._commandManager;
            }    
        }

        public virtual bool ExitIfLast { get; protected set; }

        /// <summary>
        /// The application exits only when this form is the first entry in Application.OpenForms
        /// and ExitIfLast is true. Every other case just closes this form, which runs OnClosing and
        /// OnClosed.
        /// </summary>
        public virtual void FinishRequest()
		{
            // in the case this is the first / main window exit the app
            if ((Application.OpenForms.Count > 0)
                && ReferenceEquals(Application.OpenForms[0], this)
                && ExitIfLast)
            {
                Application.Exit();
            }
            else
            {
                this.Close();
            }
		}
		
        /// <summary>
        /// A modal launch blocks and returns the ShowDialog result. A modeless launch returns None
        /// at once, which Presenter.Launch counts as a failure.
        /// </summary>
        public DialogResult LaunchRequest(bool isModal, IWin32Window parent = null)
		{
			if ( isModal )
			{
				return this.ShowDialog( parent );
			}
			else
			{
				this.Show( parent );

				return System.Windows.Forms.DialogResult.None;
			}            
        }

		public void LaunchMainRequest()
		{
			// Runs the application message loop with this form as the main form and blocks until
			// it closes.
			Application.Run( this );
		}

        /// <summary>
        /// Layout stays suspended until the returned object is disposed or its Resume is called, so
        /// use it in a using block.
        /// </summary>
        public virtual ViewSuspendedObject Suspend()
        {
            this.SuspendLayout();

            return new ViewSuspendedObject( this );
        }

        public virtual void Resume()
        {
            this.ResumeLayout();
        }

        public virtual DialogResult ShowMessage(string title, string message, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None)
        {
            return MessageBox.Show(this, message, title, buttons, icon);
        }

        public virtual bool IsDesignTime()
        {
            // True when the license manager reports design time or when the host process is named
            // devenv.
            return (LicenseManager.UsageMode == LicenseUsageMode.Designtime || (Process.GetCurrentProcess()?.ProcessName == "devenv"));
        }

        #endregion IView Members


        #region IView Members

        public T GetNestedView<T>() where T : IView
        {
            // Returns the first nested view assignable to T, or default when none matches; the
            // list stays empty until OnLoad has run.
            return this.NestedViews.OfType<T>().FirstOrDefault();
        }

        public object SafeInvoke(Func<object> func)
		{
			//If our form is still open (ie; this is still valid) and we need to invoke..
			if (this.InvokeRequired)
			{
				// From another thread the delegate is marshalled to the UI thread and its return
				// value is passed back.
				return this.Invoke(func);
			}
			else if (!this.IsDisposed)
			{
				return func.Invoke();
			}

			// Reached only on the UI thread after disposal: the delegate is not run and null is
			// returned.
			return null;
		}

        #endregion


        #region Protected Methods

        #region Form

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // enumerate the nested view controls
            this.Controls.OfType<IView>().All(v => 
            {
                // All with a lambda that always returns true just walks every direct child
                // control; grandchildren are not searched.
                this.NestedViews.Add(v); 
                return true;
            });
            // Raised after the nested views are collected, so a presenter's start handler can
            // already use GetNestedView.
            this.OnInteractionStart?.Invoke(this, EventArgs.Empty);
            // alert the command manager
            this.CommandManager?.InvalidateCanExecute();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Raised after base.OnClosed, so any FormClosed handlers have already run; a
            // subscribed presenter detaches and receives this DialogResult.
            this.OnInteractionFinish?.Invoke(this, new InteractionFinishEventArgs(this.DialogResult));
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // The condition reduces to this: the flag is set, or DialogResult is not Cancel.
            if (this.IgnoreCancelDialogResultOnCanFinish
                || (!this.IgnoreCancelDialogResultOnCanFinish && this.DialogResult != DialogResult.Cancel))
            {
                // A cancel set by an earlier handler is kept, and CanFinish is not asked.
                if (!e.Cancel)
                {
                    // CanProceed starts true, so with no subscriber the close goes ahead; any
                    // handler that sets it to false cancels the close.
                    var args = new ViewActionRequestEventArgs(null)
                    {
                        CanProceed = true
                    };
                    this.CanFinish?.Invoke(this, args);
                    e.Cancel = !args.CanProceed;
                }
            }            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.CommandManager.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Form

        #endregion Protected Methods


        #region Protected

        #region Event Handling

        /// <summary>
        /// Empty hook that runs only when DataContext changes to a different instance.
        /// </summary>
        protected virtual void OnDataContextChanged(object oldValue, object newValue)
        {
        }

        #endregion Event Handling
        #endregion Protected

        #region Private Properties


        #region IView Members

        object IView.Invoke(Delegate method)
        {
            return this.Invoke(method);
        }

        #endregion

        #endregion Private Properties


        #region Variables

        private CommandManager _commandManager;

        object _dataContext;

        #endregion Variables
    }
}
