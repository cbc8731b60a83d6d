using System.Drawing;
using System.Windows.Forms;

namespace Rallato.AccountAPI.PaymentAgreements.Controls
{
    /// <summary>
    /// The guarantor's aging on the payment agreement window: 0-30, 31-60, 61-90, 91+ and the balance.
    /// </summary>
    public class BalanceInfoCtrl : UserControl
    {
        private readonly Label[] _values = new Label[5];
        private readonly decimal[] _amounts = new decimal[5];
        private bool _useNegativeSign;

        public BalanceInfoCtrl()
        {
            string[] captions = { "0-30", "31-60", "61-90", "91+", "Balance" };
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 5, RowCount = 2 };
            for (int i = 0; i < captions.Length; i++)
            {
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
                table.Controls.Add(new Label { Text = captions[i], TextAlign = ContentAlignment.MiddleCenter, Dock = DockStyle.Fill }, i, 0);
                _values[i] = new Label { TextAlign = ContentAlignment.MiddleCenter, Dock = DockStyle.Fill, BorderStyle = BorderStyle.FixedSingle };
                table.Controls.Add(_values[i], i, 1);
            }
            Controls.Add(table);
            ShowAmount(0);
        }

        public decimal ZeroToThirty { get { return _amounts[0]; } set { Set(0, value); } }

        public decimal ThirtyOneToSixty { get { return _amounts[1]; } set { Set(1, value); } }

        public decimal SixtyOneToNinety { get { return _amounts[2]; } set { Set(2, value); } }

        public decimal PlusNinety { get { return _amounts[3]; } set { Set(3, value); } }

        public decimal Balance { get { return _amounts[4]; } set { Set(4, value); } }

        /// <summary>
        /// A credit shows as "-12.50" when set, else in parentheses as "(12.50)".
        /// </summary>
        public bool UseNegativeSign
        {
            get { return _useNegativeSign; }
            set
            {
                _useNegativeSign = value;
                for (int i = 0; i < _amounts.Length; i++)
                    ShowAmount(i);
            }
        }

        private void Set(int index, decimal value)
        {
            _amounts[index] = value;
            ShowAmount(index);
        }

        private void ShowAmount(int index)
        {
            decimal value = _amounts[index];
            _values[index].Text = value < 0 && !_useNegativeSign ? "(" + (-value).ToString("F2") + ")" : value.ToString("F2");
        }
    }
}
