/*
 * Tracks the value held when the picker gained focus and raises ValueChangeCommitted when that
 * value has changed and the user presses Enter, leaves the control or closes the drop-down
 * calendar. Each commit resets the baseline to the current value, so one change is reported once
 * even if several of these triggers follow it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rallato.Controls
{
    /// <summary>
    ///     Date picker that adds the event ValueChangeCommitted, raised when a changed value is committed.
    /// </summary>
    public class DateTimePicker : System.Windows.Forms.DateTimePicker
    {
        /// <summary>
        /// Baseline for change detection, set on focus entry and again on every commit.
        /// </summary>
        private DateTime _enterValue;

        /// <summary>
        /// True only while OnLeave is raising the commit event, so a nested OnLeave call returns at
        /// once.
        /// </summary>
        private bool _isLeaving;

        /// <summary>
        ///     Occurs when the user changes the value and DateTimePicker lost focus, Enter key has been pressed or value has been
        ///     selected from popup.
        /// </summary>
        [Browsable(true)]
        [Description(
            "Occurs when the user changes the value and DateTimePicker lost focus, Enter key has been pressed or value has been " +
            "selected from popup.")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Category("Action")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler ValueChangeCommitted;

        protected virtual void OnValueChangesCommitted(EventArgs e)
        {
            // Resets the baseline before notifying, so closing the popup and then leaving without
            // a further edit raises nothing the second time.
            _enterValue = Value;
            ValueChangeCommitted?.Invoke(this, e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.KeyChar == (char) Keys.Enter && _enterValue != Value)
            {
                OnValueChangesCommitted(EventArgs.Empty);
                // Marks the key handled only when a commit was raised, so Enter with no change
                // still passes on.
                e.Handled = true;
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            _enterValue = Value;
        }

        protected override void OnLeave(EventArgs e)
        {
            // Blocks re-entry while a commit handler is running, skipping base handling as well.
            if (_isLeaving) return;

            base.OnLeave(e);

            try
            {
                _isLeaving = true;
                if (_enterValue != Value)
                    OnValueChangesCommitted(EventArgs.Empty);
            }
            finally
            {
                _isLeaving = false;
            }
        }

        protected override void OnCloseUp(EventArgs eventargs)
        {
            base.OnCloseUp(eventargs);
            if (_enterValue != Value)
                OnValueChangesCommitted(EventArgs.Empty);
        }
    }
}
