/*
 * User control that acts as an IView inside a host form, so a presenter can drive part of a
 * window. It raises the same three events as FormView, but its closing lifecycle comes from
 * ParentForm. OnLoad collects the child IView controls, hooks the parent's FormClosing and
 * FormClosed, and then raises OnInteractionStart. Launch, finish and message requests go to the
 * parent form. With no parent, they do nothing or return None, and LaunchMainRequest always
 * throws.
 */
using Rallato.Common.MVPCore.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Common.MVPCore.Forms
{
    public class UserControlView : UserControl, IView
    {        
        #region Constructors

        public UserControlView()
		{
			// True means CanFinish handlers are consulted even when the parent form's DialogResult
			// is Cancel.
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
            set
            {
                var oldDataContext = _dataContext;
                _dataContext = value;
                // Reference comparison: reassigning the same object does not call
                // OnDataContextChanged.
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
                // Created on first access and disposed together with the control.
                if (this._commandManager == null)
                {
                    this._commandManager = new CommandManager();
                }

                return this._commandManager;
            }
        }

		public virtual void FinishRequest()
		{
			// The finish request closes the hosting form, and with no parent nothing happens.
			if ( this.ParentForm != null )
			{
				this.ParentForm.Close();
			}
		}

        public DialogResult LaunchRequest(bool isModal, IWin32Window parent = null)
		{
			// The parent form is shown, never the control alone; without a parent nothing is shown
			// and None is returned.
			if ( this.ParentForm != null )
			{
				if ( isModal )
				{
					return this.ParentForm.ShowDialog( parent );
				}
				else
				{
					this.ParentForm.Show( parent );
				}
			}

			// Modeless launches also end here with None, so Presenter.Launch reports false for
			// them.
			return System.Windows.Forms.DialogResult.None;
		}

		public void LaunchMainRequest()
		{
			// A control cannot be passed to Application.Run as a main form, so LaunchMain works
			// only with form views.
			throw new NotSupportedException("This request is not supported by control.");
		}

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
            // The message box is owned by the parent form; when ParentForm is null, the box is
            // shown without an owner.
            return MessageBox.Show(this.ParentForm, message, title, buttons, icon);
        }

        public virtual bool IsDesignTime()
        {
            return (LicenseManager.UsageMode == LicenseUsageMode.Designtime || (Process.GetCurrentProcess()?.ProcessName == "devenv"));
        }

        #endregion IView Members


        #region IView Members

        public T GetNestedView<T>() where T : IView
        {
            // Returns the first child view of type T, or default; the list is filled only in
            // OnLoad.
            return this.NestedViews.OfType<T>().FirstOrDefault();
        }

        public object SafeInvoke(Func<object> func)
		{
			//If our form is still open (ie; this is still valid) and we need to invoke..
			if (this.InvokeRequired)
			{
				return this.Invoke(func);
			}
			else if (!this.IsDisposed)
			{
				// On the UI thread the delegate runs directly while the control is alive; after
				// disposal, null is returned instead.
				return func.Invoke();
			}

			return null;
		}

        #endregion


        #region Protected Methods

        #region UserControl

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // enumerate the nested view controls
            this.Controls.OfType<IView>().All(v => 
            {
                // Only direct child controls are collected; All serves as a loop, and its true
                // result is discarded.
                this.NestedViews.Add(v); 
                return true;
            });
            // ParentForm is read once at load time. A control loaded without a parent never hooks
            // the close events, so it never raises OnInteractionFinish or CanFinish.
            if (this.ParentForm != null)
            {
                this.ParentForm.FormClosed += OnParentFormClosed;
                this.ParentForm.FormClosing += OnParentFormClosing;
            }
            this.OnInteractionStart?.Invoke(this, EventArgs.Empty);
            // trigger the command manager
            this.CommandManager?.InvalidateCanExecute();
        }

        protected virtual void OnParentFormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.ParentForm != null)
            {
                // Both handlers are unhooked when the parent closes, so this form's later events
                // no longer reach the control.
                this.ParentForm.FormClosed -= OnParentFormClosed;
                this.ParentForm.FormClosing -= OnParentFormClosing;
                // The parent's DialogResult is reported, because the outcome belongs to the
                // hosting form.
                this.OnInteractionFinish?.Invoke(this, new InteractionFinishEventArgs(this.ParentForm.DialogResult));
            }
        }

        protected virtual void OnParentFormClosing(object sender, CancelEventArgs e)
        {
            // The condition reduces to this: the flag is set, or a parent exists and its
            // DialogResult is not Cancel.
            if (this.IgnoreCancelDialogResultOnCanFinish
                || (!this.IgnoreCancelDialogResultOnCanFinish && (this.ParentForm != null && this.ParentForm.DialogResult != DialogResult.Cancel)))
            {
                // A cancellation from an earlier handler stands, and CanFinish is not asked.
                if (!e.Cancel)
                {
                    // CanProceed starts true, so with no subscriber the parent closes; a handler
                    // that sets it to false cancels the parent's close.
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
                // The command manager is released only on explicit disposal, not from a finalizer
                // pass.
                CommandManager.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion UserControl

        #endregion Protected Methods


        #region Protected

        #region Event Handling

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
