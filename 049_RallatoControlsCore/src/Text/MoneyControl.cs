using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace Rallato.Controls.Core.Text
{
    /// <summary>
    ///     This control is an extended control of edit box which is specialized for handling "Money" values.  The control will
    ///     automatically convert any value assigned to it into currency/money format.  This control also features range
    ///     checking.
    ///     It throws an exception if the number being committed is either above or below a pre-determined range (anything
    ///     above 2^32 for example).  Either upper, lower, or both ranges can be specified.  The range checks swallow any
    ///     exceptions thrown and instead send it to an OnMoneyValueChanged event.  The control assumes no currency conversion
    ///     is necessary and that the amounts are to be treated as US dollars.
    /// </summary>
    public class MoneyControl : UserControl
    {
        public delegate void MoneyValueChanged(object sender, MoneyEventArgs e);

        private decimal _value;

        private decimal? _upperRange;

        private decimal? _lowerRange;

        private TextBox _editCtrl;

        private Container components;

        public MoneyControl()
        {
            InitializeComponent();

            _editCtrl.TextChanged += EditCtrl_TextChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _editCtrl = new TextBox();
            SuspendLayout();
            // 
            // editCtrl
            // 
            _editCtrl.Dock = DockStyle.Top;
            _editCtrl.Location = new Point(0, 0);
            _editCtrl.Name = "_editCtrl";
            _editCtrl.Size = new Size(128, 20);
            _editCtrl.TabIndex = 0;
            _editCtrl.TextAlign = HorizontalAlignment.Right;
            _editCtrl.KeyPress += EditCtrl_KeyPress;
            Controls.Add(_editCtrl);
            // 
            // MoneyControl
            // 
            Name = "MoneyControl";
            Size = new Size(128, 20);
            Enter += EditCtrl_Enter;
            Leave += MoneyControl_Leave;
            Resize += MoneyControl_Resize;
            ResumeLayout(false);
            PerformLayout();
        }

        private void CheckRange()
        {
            if ((_lowerRange.HasValue && _value < _lowerRange)
                || (_upperRange.HasValue && _value > _upperRange))
                throw new MoneyOutOfRangeException(_value, LowerRange, UpperRange);
        }

        /// <summary>
        /// Uses the current culture's currency format. TextChanged is unhooked so that reformatting
        /// is not filtered as typing.
        /// </summary>
        private void FormatNumber(decimal amount)
        {
            _editCtrl.TextChanged -= EditCtrl_TextChanged;
            try
            {
                _editCtrl.Text = $@"{amount:C}";
            }
            catch (FormatException e)
            {
                Console.WriteLine("Exception! -> {0}", e.Message);
            }

            _editCtrl.TextChanged += EditCtrl_TextChanged;
        }

        private void Reposition()
        {
            _editCtrl.Top = 0;
            _editCtrl.Left = 0;
            _editCtrl.Width = Width;
            _editCtrl.Height = Height;
        }

        private void MoneyControl_Resize(object sender, EventArgs e)
        {
            Reposition();
        }

        private void EditCtrl_TextChanged(object sender, EventArgs e)
        {
            var lastVal = _value;

            _editCtrl.TextChanged -= EditCtrl_TextChanged;
            var sp = _editCtrl.SelectionStart;
            var newText = new StringBuilder();

            // A lone "." becomes "0." with the caret at the end, so typing can continue into the
            // decimals.
            if (((TextBox) sender).Text.Trim() == ".")
            {
                _editCtrl.Text = "0.";
                _editCtrl.SelectionStart = _editCtrl.TextLength;
                _editCtrl.TextChanged += EditCtrl_TextChanged;
                return;
            }

            // Only the first two parts around '.' are used, so anything after a second '.' is
            // dropped. For example, "1.2.3" becomes "1.2".
            var vals = ((TextBox) sender).Text.Trim().Split('.');
            // Leading zeros are stripped. "0075" becomes "75", and all zeros, as in "000", become
            // "0".
            if (vals != null
                && vals.Length > 0
                && vals[0].Length > 0 && vals[0][0] == '0')
            {
                for (var i = 0; i < vals[0].Length; ++i)
                    if (vals[0][i] > '0')
                    {
                        var toApp = vals[0].Length - i;
                        newText.Append(vals[0].Substring(i, toApp));
                        break;
                    }

                if (newText.Length == 0)
                    newText.Append("0");
            }
            else
            {
                for (var i = 0; i < vals[0].Length; ++i)
                    if ((vals[0][i] >= '0' && vals[0][i] <= '9') || (i == 0 && vals[0][i] == '-'))
                        newText.Append(vals[0][i]);
            }

            if (vals != null && vals.Length > 1)
            {
                // At most two fraction digits are kept. For example, "1.2345" becomes "1.23".
                var count = vals[1].Length > 2 ? 2 : vals[1].Length;
                newText.Append('.');
                for (var i = 0; i < count; ++i)
                    if (vals[1][i] >= '0' && vals[1][i] <= '9')
                        newText.Append(vals[1][i]);
            }

            _editCtrl.Text = newText.ToString();
            _editCtrl.SelectionStart = sp;
            _editCtrl.TextChanged += EditCtrl_TextChanged;

            try
            {
                // Empty text or a lone '-' counts as zero.
                if (_editCtrl.Text.Length == 0 || _editCtrl.Text == "-")
                    _value = 0;
                else
                    _value = Convert.ToDecimal(_editCtrl.Text, CultureInfo.InvariantCulture);
                CheckRange();
                OnMoneyValueChanged?.Invoke(this, new MoneyEventArgs(_value));
            }
            catch (MoneyOutOfRangeException ex)
            {
                // Typing past a bound clamps at once to the bound that was crossed. The text is
                // replaced with the bound's plain ToString, and the clamped value is reported.
                if (ex.Value > ex.UpperRange)
                    _value = ex.UpperRange;
                else
                    _value = ex.LowerRange;
                _editCtrl.TextChanged -= EditCtrl_TextChanged;
                _editCtrl.Text = _value.ToString();
                _editCtrl.TextChanged += EditCtrl_TextChanged;
                OnMoneyValueChanged?.Invoke(this, new MoneyEventArgs(_value));
            }
            catch (Exception err)
            {
                //In theroy we should never reach here as the above code is all cast checked and we shouldn't be able to get
                //the control into a position where that's not possible.
                Console.WriteLine(@"There was an error with the money control input restoring last good value : " +
                                  err.Message);
                // On any other failure the last value is restored, but the event reports -1.
                _value = lastVal;
                _editCtrl.TextChanged -= EditCtrl_TextChanged;
                _editCtrl.Text = _value.ToString();
                _editCtrl.TextChanged += EditCtrl_TextChanged;
                OnMoneyValueChanged?.Invoke(this, new MoneyEventArgs(-1));
            }
        }

        private void MoneyControl_Leave(object sender, EventArgs e)
        {
            _editCtrl.TextChanged -= EditCtrl_TextChanged;
            try
            {
                // The currency text from Leave parses back here, including a symbol and grouping.
                // Text that does not parse becomes zero. No range check and no event happen here.
                _value = decimal.Parse(_editCtrl.Text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint |
                                                       NumberStyles.AllowThousands | NumberStyles.AllowCurrencySymbol);
            }
            catch
            {
                _value = 0.0m;
            }

            _editCtrl.Text = $@"{_value:C}";
            _editCtrl.TextChanged += EditCtrl_TextChanged;
        }

        private void EditCtrl_Enter(object sender, EventArgs e)
        {
            _editCtrl.TextChanged -= EditCtrl_TextChanged;

            // Editing shows the plain value. For example, 1234.5 becomes "1234.50".
            _editCtrl.Text = _value.ToString("0.00");
            _editCtrl.TextChanged += EditCtrl_TextChanged;
        }

        public event MoneyValueChanged OnMoneyValueChanged;

        /// <summary>
        ///     Gets or sets the decimal value assigned to this control
        /// </summary>
        [Bindable(true)]
        [RefreshProperties(RefreshProperties.All)]
        public decimal Value
        {
            get => _value;

            set
            {
                // Setting Value raises no change event. The out-of-range value is stored and shown
                // before CheckRange throws.
                _value = value;
                FormatNumber(_value);
                CheckRange();
            }
        }

        /// <summary>
        ///     gets or sets the highest allowable value for this control.  If the value is not specified (default), no upper
        ///     boundary is used.
        /// </summary>
        public decimal UpperRange
        {
            get => _upperRange ?? decimal.MaxValue;

            set
            {
                if (value < LowerRange)
                {
                    MessageBox.Show("Upper Range must be higher than the Lower Range");
                    return;
                }

                _upperRange = value;
            }
        }

        /// <summary>
        ///     gets or sets the lowest allowable value for this control.  If this value is not specified (the default), no lower
        ///     boundary is used.
        /// </summary>
        public decimal LowerRange
        {
            get => _lowerRange ?? decimal.MinValue;

            set
            {
                if (value > UpperRange)
                {
                    MessageBox.Show("Lower Range must be less than the Upper Range");
                    return;
                }

                _lowerRange = value;
            }
        }

        /// <summary>
        ///     gets or sets the value indicating whether the edit box is read-only or modifiable.  When ReadOnly
        ///     property is changes to "true", you cannot paste/select/modify the text.
        ///     The default value is false.
        /// </summary>
        [DefaultValue(false)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool ReadOnly
        {
            get => _editCtrl.ReadOnly;

            set => _editCtrl.ReadOnly = value;
        }

        public void SelectAll()
        {
            _editCtrl.SelectAll();
        }

        private void EditCtrl_KeyPress(object sender, KeyPressEventArgs e)
        {
            var lastVal = _value;

            // Only digits, '.', '-', backspace and tab get through. Backspace and tab are passed
            // so that deleting and moving focus still work.
            if (e.KeyChar < '0' || e.KeyChar > '9')
                if (e.KeyChar != '.' && e.KeyChar != '-' && e.KeyChar != '\b' && e.KeyChar != '\t')
                {
                    e.Handled = true;
                    return;
                }

            // A digit is refused when ten times the current value passes a bound, unless the caret
            // is after the '.'. There it only adds a fraction digit. For example, with UpperRange
            // 500 and value 60, 600 is over the bound, so whole-part digits are blocked.
            if (e.KeyChar >= '0' && e.KeyChar <= '9')
                if ((lastVal * 10) > UpperRange
                    || (lastVal < 0 && (lastVal * 10) < LowerRange))
                {
                    if (_editCtrl.Text.Contains("."))
                    {
                        var spPos = _editCtrl.SelectionStart;
                        var dotPos = _editCtrl.Text.IndexOf('.');
                        if (spPos <= dotPos)
                            e.Handled = true;
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
        }
    }
}
