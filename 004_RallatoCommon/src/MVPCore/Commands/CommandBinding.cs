/*
 * Links a UI control to a command so that raising the control's trigger event runs the command and
 * the command's CanExecute result drives a boolean property on the control. The event and property
 * are found by reflection when their names are given. Otherwise the binding falls back to dynamic
 * access to a `Click` event and an `Enabled` property. The constructor wires both directions and
 * syncs the property once. `Dispose` unhooks the command handler and the control handler.
 */
using System;
using System.Reflection;

namespace Rallato.Common.MVPCore.Commands
{
    public class CommandBinding : IDisposable
    {
        #region Fields
        /// <summary>
        /// Called anew on every CanExecute check and every trigger, so the parameter reflects state
        /// at that moment; constructors that take no getter supply one returning null.
        /// </summary>
        private readonly Func<object> _parameterGetter;
        /// <summary>
        /// Null or whitespace selects the dynamic `Click` event instead of a reflection lookup.
        /// </summary>
        private readonly string _executeEventName;
        /// <summary>
        /// Null or whitespace selects the dynamic `Enabled` property instead of a reflection
        /// lookup.
        /// </summary>
        private readonly string _enabledPropertyName;

        private bool _isDisposed;
        #endregion

        #region Constructors
        internal CommandBinding(object control, ICommand command) : 
            this(control, command, () => null)
        {

        }

        internal CommandBinding(object control, ICommand command, Func<object> parameterGetter) :
            this(control, null, null, command, parameterGetter)
        {

        }

        internal CommandBinding(object control, string executeEventName, ICommand command) :
            this(control, executeEventName, null, command, () => null)
        {

        }

        internal CommandBinding(object control, string executeEventName, string enabledPropertyName, ICommand command) :
            this(control, executeEventName, enabledPropertyName, command, () => null)
        {

        }

        internal CommandBinding(object control, string executeEventName, ICommand command, Func<object> parameterGetter) :
            this(control, executeEventName, null, command, parameterGetter)
        {

        }

        /// <summary>
        /// `command` must not be null, because it is dereferenced at once. `control` may be null:
        /// then no control event is hooked and no property is set, but the command handler is still
        /// attached.
        /// </summary>
        internal CommandBinding(object control, string executeEventName, string enablePropertyName, ICommand command, Func<object> parameterGetter)
        {
            Control = control;
            Command = command;
            _executeEventName = executeEventName;
            _enabledPropertyName = enablePropertyName;
            _parameterGetter = parameterGetter;

            Command.CanExecuteChanged += OnCanExecuteChanged;
            SubscribeExecuteEvent();
            // Initial sync, so the control matches the command's state right away instead of only
            // after the first CanExecuteChanged.
            SetEnabledProperty(Command.CanExecute(_parameterGetter()));
        }
        #endregion

        #region Properties
        public ICommand Command { get; private set; }

        public object Control { get; private set; }
        #endregion

        #region Methods
        #region Interface Implementations    
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        protected virtual void Dispose(bool disposing)
        {

            // Repeated calls do nothing, so handlers are not removed twice and the reflection
            // lookups are not rerun.
            if (!_isDisposed)
            {
                if (disposing)
                {
                    // After this, later CanExecuteChanged raises on the command no longer touch
                    // this control.
                    Command.CanExecuteChanged -= OnCanExecuteChanged;
                    UnsubscribeExecuteEvent();
                }

                _isDisposed = true;
            }
        }

        protected virtual void OnCanExecuteChanged(object sender, EventArgs e)
        {
            SetEnabledProperty(Command.CanExecute(_parameterGetter()));
        }

        protected virtual void OnControlClick(object sender, EventArgs e)
        {
            // Goes through `CommandManager.Invoke`, which checks CanExecute with the same
            // parameter before executing. A trigger that arrives while the control's enabled state
            // is stale still does nothing when CanExecute is false.
            CommandManager.Invoke(Command, _parameterGetter());
        }

        protected virtual EventInfo GetExecuteEventInfo()
        {
            // `GetEvent(string)` finds public events only; any other name ends in the exception
            // below.
            EventInfo info = Control.GetType().GetEvent(_executeEventName);
            if (info == null)
            {
                throw new InvalidOperationException("Cannot found an event with name: " + _executeEventName + ".");
            }
            return info;
        }

        protected virtual PropertyInfo GetEnabledPropertyInfo()
        {
            PropertyInfo info = Control.GetType().GetProperty(_enabledPropertyName);
            if (info == null)
            {
                throw new InvalidOperationException("Cannot found property with name: " + _enabledPropertyName + ".");
            }
            // The property must be exactly `bool`; a `bool?` property is rejected.
            if (!info.PropertyType.IsEquivalentTo(typeof(bool)))
            {
                throw new InvalidOperationException("The Property should be of type bool.");
            }

            return info;
        }

        private void SubscribeExecuteEvent()
        {
            if (Control == null)
            {
                return;
            }
            if (!string.IsNullOrWhiteSpace(_executeEventName))
            {
                // The named event's delegate type must accept an `EventHandler` instance.
                GetExecuteEventInfo().AddEventHandler(Control, new EventHandler(OnControlClick));
                return;
            }
            // Resolved at run time; a control without a compatible `Click` event fails here
            // instead of at compile time.
            dynamic dynamicControl = Control;
            dynamicControl.Click += new EventHandler(OnControlClick);
        }

        private void UnsubscribeExecuteEvent()
        {
            if (Control == null)
            {
                return;
            }
            if (!string.IsNullOrWhiteSpace(_executeEventName))
            {
                // A new `EventHandler` for the same target and method compares equal to the one
                // added, so removal finds it.
                GetExecuteEventInfo().RemoveEventHandler(Control, new EventHandler(OnControlClick));
                return;
            }
            dynamic dynamicControl = Control;
            dynamicControl.Click -= new EventHandler(OnControlClick);
        }

        private void SetEnabledProperty(bool value)
        {
            if (Control == null)
            {
                return;
            }
            if (!string.IsNullOrWhiteSpace(_enabledPropertyName))
            {
                GetEnabledPropertyInfo().SetValue(Control, value);
                return;
            }
            dynamic dynamicControl = Control;
            dynamicControl.Enabled = value;
        }
        #endregion
    }
}
