using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Rallato.Controls.Core.Text
{
    /// <summary>
    ///     This control represents a decimal value.  It supports a new format specifier, Format(representing the output)
    ///     that combines the currency and fixed presentation formats. Value is the decimal value of the control.  Also provide
    ///     the functionality to use negative sign for negative numbers instead of parentheses.  Decimal places can be
    ///     specified.
    ///     This control fires the OnDecimalValueChanged when the value of this control is changed.
    /// </summary>
    public class DecimalControl : UserControl
    {
        public delegate void DecimalValueChanged(object sender, DecimalEventArgs e);

        private string _format = "F";

        int _decimalPlaces = 2;

        private decimal _value;

        private decimal? _upperRange;

        private decimal? _lowerRange;

        private TextBox _editCtrl;

        private bool _bUseNegativeSign;

        private Container components;

        public DecimalControl()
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
            // _editCtrl
            // 
            _editCtrl.Location = new Point(0, 0);
            _editCtrl.Name = "_editCtrl";
            _editCtrl.Size = new Size(128, 20);
            _editCtrl.TabIndex = 0;
            _editCtrl.TextAlign = HorizontalAlignment.Right;
            Controls.Add(_editCtrl);
            // 
            // DecimalControl
            // 
            Margin = new Padding(0);
            Name = "DecimalControl";
            Size = new Size(128, 20);
            Enter += EditCtrl_Enter;
            Leave += DecimalControl_Leave;
            Resize += DecimalControl_Resize;
            ResumeLayout(false);
            PerformLayout();
        }

        private void CheckRange()
        {
            // Bounds that were never set are skipped. The exception still receives the public
            // getters, which give decimal.MinValue or decimal.MaxValue for an unset bound.
            if ((_lowerRange.HasValue && _value < _lowerRange)
                || (_upperRange.HasValue && _value > _upperRange))
                throw new DecimalOutOfRangeException(_value, LowerRange, UpperRange);
        }

        private string FormatNumber(decimal amount)
        {
            // CurrentCulture is cloned so its number format can be changed without touching the
            // thread culture. Pattern 1 shows a negative currency as "-$n" and 0 as "($n)". This
            // only affects the "C" format.
            var customCulture = (CultureInfo) System.Globalization.CultureInfo.CurrentCulture.Clone();
            customCulture.NumberFormat.CurrencyNegativePattern = _bUseNegativeSign ? 1 : 0;
            try
            {
                return amount.ToString(FullFormatString, customCulture);
            }
            catch (FormatException e)
            {
                Console.WriteLine("Exception! -> {0}", e.Message);
            }

            // An empty string means formatting failed. Leave then keeps the typed text, and the
            // Value setter falls back to zero.
            return "";
        }

        private void Reposition()
        {
            _editCtrl.Top = 0;
            _editCtrl.Left = 0;
            _editCtrl.Width = Width;
            _editCtrl.Height = Height;
        }

        private void DecimalControl_Resize(object sender, EventArgs e)
        {
            Reposition();
        }

        private void EditCtrl_TextChanged(object sender, EventArgs e)
        {
            // Unhooked while characters are stripped, because each Text assignment raises
            // TextChanged again.
            _editCtrl.TextChanged -= EditCtrl_TextChanged;
            var sp = _editCtrl.SelectionStart;
            // Only digits, '.', the culture's decimal separator and '-' are kept. A removal shifts
            // later characters left, so i and the caret step back. For example, with a '.' decimal
            // separator, "1,2a3" with the caret at 5 becomes "123" with the caret at 3.
            var decSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            for (var i = 0; i < _editCtrl.Text.Length; ++i)
                if (!char.IsDigit(_editCtrl.Text[i])
                    && _editCtrl.Text[i] != '.' && _editCtrl.Text[i] != '-'
                    && decSep.IndexOf(_editCtrl.Text[i]) < 0)
                {
                    var s = _editCtrl.Text;
                    _editCtrl.Text = s.Remove(i, 1);
                    --sp;
                    --i;
                }

            _editCtrl.SelectionStart = sp;
            _editCtrl.TextChanged += EditCtrl_TextChanged;

            // Text that still doesn't convert, such as "", "-" or "1.2.3", leaves _value unchanged
            // and raises no event.
            try
            {
                _value = Convert.ToDecimal(_editCtrl.Text);
                OnDecimalValueChanged?.Invoke(this, new DecimalEventArgs(_value));
            }
            catch
            {
            }
        }

        private void DecimalControl_Leave(object sender, EventArgs e)
        {
            _editCtrl.TextChanged -= EditCtrl_TextChanged;
            try
            {
                // An in-range value is rounded to DecimalPlaces with no event. An out-of-range
                // value is clamped to the bound it crossed and reported. Text that does not parse
                // becomes zero with no event.
                _value = decimal.Parse(_editCtrl.Text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint |
                                                       NumberStyles.AllowThousands);
                CheckRange();
                _value = Math.Round(_value, _decimalPlaces);
            }
            catch (DecimalOutOfRangeException ex)
            {
                if (ex.Value > ex.UpperRange)
                    _value = ex.UpperRange;
                else
                    _value = ex.LowerRange;
                OnDecimalValueChanged?.Invoke(this, new DecimalEventArgs(_value));
            }
            catch
            {
                _value = 0.0m;
            }

            var fmtdtext = FormatNumber(_value);
            // If formatting fails, the text shown is left as it is.
            if (fmtdtext.Length > 0)
                _editCtrl.Text = fmtdtext;

            _editCtrl.TextChanged += EditCtrl_TextChanged;
        }

        private void EditCtrl_Enter(object sender, EventArgs e)
        {
            _editCtrl.TextChanged -= EditCtrl_TextChanged;
            // While editing, the value is shown with "F" plus the decimal places, so that currency
            // symbols and grouping aren't in the way of typing. The chosen Format is restored for
            // Leave.
            var tmpFormat = _format;
            _format = "F";
            _editCtrl.Text = FormatNumber(_value);
            _format = tmpFormat;
            _editCtrl.TextChanged += EditCtrl_TextChanged;
        }

        public event DecimalValueChanged OnDecimalValueChanged;

        /// <summary>
        ///     gets or sets the decimal value assigned to this control
        /// </summary>
        [Bindable(true)]
        [RefreshProperties(RefreshProperties.All)]
        public decimal Value
        {
            get => _value;

            set
            {
                // Setting Value raises no change event. CheckRange runs last, so an out-of-range
                // value is stored and shown before the exception reaches the caller.
                _value = value;
                _editCtrl.TextChanged -= EditCtrl_TextChanged;
                _editCtrl.Text = FormatNumber(_value);
                if (_editCtrl.Text.Length == 0)
                {
                    _value = 0;
                    _editCtrl.Text = FormatNumber(_value);
                }

                _editCtrl.TextChanged += EditCtrl_TextChanged;
                CheckRange();
            }
        }

        /// <summary>
        ///     gets or sets the highest allowable value for this control.  If the value is not specified (default), no upper
        ///     boundary is used.
        ///     Once the DecimalControl lost focus, it checks the value whether over the range, it will throw a
        ///     DecimalOutOfRangeException, then the trapped value will be set to this control.
        /// </summary>
        /// <exception cref="DecimalOutOfRangeException">
        ///     This exception is raised if the DecimalControl lost focus
        ///     and if the value of this control is over the specified range.
        /// </exception>
        [Category("Data")]
        [Description("Specifies the maximum value the control will allow.")]
        public decimal UpperRange
        {
            get => _upperRange ?? decimal.MaxValue;

            set
            {
                // A bound that would cross the other one is refused with a message box and no
                // exception, and the old bound stays. While LowerRange is unset it reads as
                // decimal.MinValue, so any upper bound is accepted.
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
        ///     Once the DecimalControl lost focus, it checks the value whether over the range, it will throw a
        ///     DecimalOutOfRangeException, then the trapped value will be set to this control.
        /// </summary>
        /// <exception cref="DecimalOutOfRangeException">
        ///     This exception is raised if the DecimalControl lost focus
        ///     and if the value of this control is over the specified range.
        /// </exception>
        [Category("Data")]
        [Description("Specifies the minimum value the control will allow.")]
        public decimal LowerRange
        {
            get => _lowerRange ?? decimal.MinValue;

            set
            {
                // While UpperRange is unset it reads as decimal.MaxValue, so any lower bound is
                // accepted.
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
        ///     property is changes to "true", you can select
        ///     text in edit box but you cannot modify or paste the text.  The default is false.
        /// </summary>
        [DefaultValue(false)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool ReadOnly
        {
            get => _editCtrl.ReadOnly;

            set => _editCtrl.ReadOnly = value;
        }

        /// <summary>
        ///     Gets or sets the flag wether you want to use negative sign "(-)" instead of parentheses for negative numbers.  The
        ///     default is false.
        /// </summary>
        [Category("Appearance")]
        [Description("Use the negative sign for negative numbers instead of parenthesis")]
        [DefaultValue(false)]
        public bool UseNegativeSign
        {
            get => _bUseNegativeSign;

            set => _bUseNegativeSign = value;
        }


        /// <summary>
        /// For example, Format "C" with 2 decimal places gives "C2", and "F" with 3 gives "F3".
        /// </summary>
        private string FullFormatString => _format + _decimalPlaces;

        /// <summary>
        ///     Gets or sets the value indicating the type of the format.
        ///     The property is attributed so that you will be prompted for allowed values.
        ///     The allowed values are ("C"  or "F"). It doesn't include decimal places ie. the number after the decimal
        ///     point for floating numbers.  The default "F".  When you change the value of DecimalPlaces property, the format will
        ///     be updated.
        /// </summary>
        [Category("Appearance")]
        [Description(
            "The format of the decimal value (e.g. - \"C\", \"F\").  Don't include decimal places in this format.  Format is updated with the value of the DecimalPlaces property")]
        [DefaultValue("F")]
        public string Format
        {
            get => _format;

            set => _format = value;
        }

        /// <summary>
        ///     Gets or sets the value indicating the number of decimal places. The default value is 2.
        /// </summary>
        [Category("Data")]
        [Description("Specifies the maximum number of decimal places the control will allow.")]
        [DefaultValue(2)]
        public int DecimalPlaces
        {
            get => _decimalPlaces;

            set => _decimalPlaces = value;
        }

        public void SelectAll()
        {
            _editCtrl.SelectAll();
        }
    }
}
