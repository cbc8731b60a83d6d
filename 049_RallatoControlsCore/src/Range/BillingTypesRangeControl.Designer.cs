using System;

namespace Rallato.Controls.Core.Range {
    /// <summary>
    /// Control to provide ability to enter a range of billing types.
    /// </summary>
    public class BillingTypesRangeControl : SimpleRangeBaseControl {
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public BillingTypesRangeControl() {
            GroupBoxText = "Select &Billing Type";
            ReadOnly = true;
            ToValue  = FromValue = ALL_DELIMITER;
        }
        #endregion Constructors


        #region SimpleRangeBaseControl members
            /// <summary>
            /// Interaction for the chevron control.
            /// </summary>
            /// <param name="sender">From or To sender</param>
            /// <param name="e">Event args</param>
            protected override void CheveronButton_Click(object sender, EventArgs e) {
                if (_provider == null)
                    _provider = DynamicallyLoadProvider("Controls.Core.DataProviders.dll", "Rallato.Controls.Core.DataProviders.BillingTypeDataProvider");

                HandleSimpleProviderClick(sender);
                if (sender == _toCheveronButton && ToValue != null)
                    ToValue = GetToBillingType().ToString();
                else if (sender == _fromCheveronButton && FromValue != null)
                    FromValue = GetFromBillingType().ToString();

                InvertRangeOnInvalidSelection();
            }

            protected override void InvertRangeOnInvalidSelection() {
                byte? fromValue = GetFromBillingType();
                byte? toValue = GetToBillingType();

                if (toValue != null && fromValue != null)
                    if (fromValue.Value.CompareTo(toValue.Value) > 0)
                        InvertRange();
            }

            private byte? ConvertStringToByte(String value) {
                byte? returnValue = null;
                if (!String.IsNullOrWhiteSpace(value)) {
                    byte number;

                    if (Byte.TryParse(value.Split(':')[0].Trim(), out number)) {
                        returnValue = number;
                    }
                }

                return returnValue;
            }

            public byte? GetFromBillingType() {
                return ConvertStringToByte(FromValue);
            }

            public byte? GetToBillingType() {
                return ConvertStringToByte(ToValue);
            }
        #endregion SimpleRangeBaseControl members


        #region Component generated virtual methods


            /// <summary>
            /// Required method for Designer support - do not modify
            /// the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent() {
                this.SuspendLayout();
                // 
                // BillingTypesRangeControl
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.Name = "BillingTypesRangeControl";
                this.Size = new System.Drawing.Size(145, 76);
                this.ResumeLayout(false);

            } 



            #endregion
    }
}
