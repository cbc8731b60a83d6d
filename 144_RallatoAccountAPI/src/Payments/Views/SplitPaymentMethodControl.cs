/*
 * Lets the user pick one of four payment split methods from a drop-down list next to a caption,
 * and shows each method's text through PaymentExtensionHelper.StringValue with the current
 * DialogType. The choice is read and written as an EPaymentSplitMethod, with Undefined meaning no
 * selection, and user commits are passed on through SelectionChangeCommitted.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Common.Finance;
namespace Rallato.AccountAPI.Payments.Views
{
    public partial class SplitPaymentMethodControl : UserControl
    {
        public SplitPaymentMethodControl()
        {
            InitializeComponent();
            // The items must be present before PaymentSplitMethod is set below, since the default
            // can only be selected once it is in the list; Undefined is never added.
            this._splitPayMethodCB.Items.Add(EPaymentSplitMethod.FIFO);
            this._splitPayMethodCB.Items.Add(EPaymentSplitMethod.Percent);
            this._splitPayMethodCB.Items.Add(EPaymentSplitMethod.Equal);
            this._splitPayMethodCB.Items.Add(EPaymentSplitMethod.GuarEstimate);
            this.PaymentSplitMethod = EPaymentSplitMethod.Equal;
            this._splitPayMethodCB.SelectionChangeCommitted += SplitPayMethodCB_SelectionChangeCommitted;
        }

        #region Properties

        [Category("Behavior"), Description("When the selection changes in the combo box this event will be triggered.")]
        public event EventHandler SelectionChangeCommitted;

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Bindable(true)]
        [DefaultValue(TransactionDialogType.Payments)]
        public TransactionDialogType DialogType { get; set; }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Bindable(true)]
        [DefaultValue("Split &Method:")]
        public override string Text
        {
            get { return _splitMethodLabel.Text; }
            set
            {
                _splitMethodLabel.Text = value;
                // The label text is replaced directly, so TextChanged is raised here by hand.
                OnTextChanged(EventArgs.Empty);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EPaymentSplitMethod PaymentSplitMethod
        {
            get
            {
                // No selection maps to Undefined; otherwise the item is one of the boxed enum
                // values added in the constructor.
                return this._splitPayMethodCB.SelectedItem == null? EPaymentSplitMethod.Undefined :
                    (EPaymentSplitMethod)this._splitPayMethodCB.SelectedItem;
            }
            set
            {
                if(value == EPaymentSplitMethod.Undefined)
                {
                    // Undefined clears the selection, and because Undefined is not in the list the
                    // next assignment leaves it cleared.
                    this._splitPayMethodCB.SelectedItem = null;
                }
                this._splitPayMethodCB.SelectedItem = value;
            }
        }

        #endregion

        #region Methods
        private void SplitPayMethodCB_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The inner combo box is passed on as the sender, not this control.
            if (SelectionChangeCommitted != null)
                SelectionChangeCommitted(sender, e);
        }


        private void _splitPayMethodCB_Format(object sender, ListControlConvertEventArgs e)
        {
            EPaymentSplitMethod method = (EPaymentSplitMethod)e.ListItem;
            // DialogType chooses the wording, so the same method can be shown with different text
            // depending on the dialog type.
            e.Value = PaymentExtensionHelper.StringValue(method, DialogType);
            return;
        }

        #endregion
    }
}
