/*
 * Shows a modal dialog for choosing a From/To name range for a DocumentFilter and, on OK, writes
 * the range back and switches the filter to range mode. Launch stores the filter in a static field
 * and then constructs the form, whose constructor reads that field to build the title. Setup
 * copies any existing bounds into the range control, and ApplyChangesToFilter runs only after OK.
 * The range control's chevron button opens SelectEntityForm for the filter's entity type and uses
 * one text field of the picked entity as the bound. Because _filter is static, every instance sees
 * the filter most recently passed to Launch.
 */
namespace Rallato.Document.CommonUtils.HelperForms
{
    #region Namespaces
    // Using System namespaces

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    // Using Rallato namespaces

    using Rallato.POAssist;
    using Rallato.POAssist.Insurance;
    using Rallato.Controls.Core;
    using Rallato.Controls.Core.Range;
    using Rallato.Common.Documents;
    using Rallato.POAssist.Documents;
    
    #endregion Namespaces

    /// <summary>
    /// Summary description for RangeSetupForm.
    /// </summary>
    public class RangeSetupForm : System.Windows.Forms.Form
    {
        #region Fields

        /// <summary>
        /// Shared by all instances. Launch assigns it, and the constructor and the chevron handler
        /// read it. The form must only be constructed after this field is set, because the
        /// constructor dereferences it.
        /// </summary>
        private static DocumentFilter _filter;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button theOkButton;
        private System.Windows.Forms.Button theCancelButton;
        #endregion Fields

        /// <summary>
        /// Holds the From and To text values. Setup fills it from the filter, and
        /// ApplyChangesToFilter reads it back.
        /// </summary>
        private SimpleRangeBaseControl _simpleRangeBaseControl;
        public RangeSetupForm()
        {
            //
            // Required for Windows Forms designer support
            //
            InitializeComponent();

            // Stays "Unknown" for any entity type the switch does not list, giving "Select Unknown
            // Range". Employer, for example, gives "Select Employer Range".
            string fTitle = "Unknown";

            switch (_filter.FilterType)
            {
                case EAttachmentEntityType.Patient:
                    fTitle = "Patient";
                    break;
                case EAttachmentEntityType.Provider:
                    fTitle = "Provider";
                    break;
                case EAttachmentEntityType.Employer:
                    fTitle = "Employer";
                    break;
                case EAttachmentEntityType.ByReferral:
                    fTitle = "BY Referral";
                    break;
                case EAttachmentEntityType.ToReferral:
                    fTitle = "TO Referral";
                    break;
                case EAttachmentEntityType.MedicalCarrier:
                    fTitle = "Medical Insurance";
                    break;
                case EAttachmentEntityType.DentalCarrier:
                    fTitle = "Dental Insurance";
                    break;
                case EAttachmentEntityType.Unfiled:
                    fTitle = "Unfiled";
                    break;
                case EAttachmentEntityType.Invalid:
                    fTitle = "Invalid";
                    break;
            }

            this.Text = "Select " + fTitle + " Range";
        }
        /// <summary>
        /// Returns true only when the user confirmed with OK. Cancel leaves the filter untouched
        /// and returns false.
        /// </summary>
        public static bool Launch(DocumentFilter filter)
        {
            bool fHandled = true;
            // Must come before the constructor call, because the constructor reads
            // _filter.FilterType to build the title.
            _filter = filter;
            RangeSetupForm fSetup = new RangeSetupForm();
            fSetup.Setup(filter);

            // theOkButton carries DialogResult.OK. theCancelButton is also the form's
            // CancelButton, so both it and Escape yield Cancel.
            if (fSetup.ShowDialog() == DialogResult.OK)
            {
                fSetup.ApplyChangesToFilter(filter);
            }
            else
            {
                fHandled = false;
            }
            return fHandled;
        }


        /// <summary>
        /// The three assignments sit between SuspendEvents and ResumeEvents. ResumeEvents comes
        /// after the try/catch, so it runs even when an assignment throws. Assignments made before
        /// the throw are not rolled back.
        /// </summary>
        private void ApplyChangesToFilter(Rallato.POAssist.Documents.DocumentFilter filter)
        {
            filter.SuspendEvents();

            try
            {
                filter.BeginNameRange = _simpleRangeBaseControl.FromValue;
                filter.EndNameRange = _simpleRangeBaseControl.ToValue;
                
                // Set last, so Mode becomes ByRange only if both bounds were assigned without an
                // exception.
                filter.Mode = Rallato.POAssist.Documents.EFilterMode.ByRange;
                
            }
            catch (System.Exception execption)
            {
                // The exception goes only to the console. Launch still returns true to its caller.
                Console.WriteLine("Error applying filter changes :" + execption.Message);
            }
            filter.ResumeEvents();
        }

        /// <summary>
        /// A null bound is skipped, so that side of the control keeps its current value. A filter
        /// with a begin bound but no end bound fills only From.
        /// </summary>
        private void Setup(Rallato.POAssist.Documents.DocumentFilter filter)
        {
            if (filter.BeginNameRange != null)
            {
                _simpleRangeBaseControl.FromValue = filter.BeginNameRange;
            }

            if (filter.EndNameRange != null)
            {
                _simpleRangeBaseControl.ToValue = filter.EndNameRange;
            }
        }
        /// <summary>
        /// The button's own DialogResult property already yields OK. Setting it here and closing
        /// ends the modal loop with the same result.
        /// </summary>
        private void theOkButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Supplies the bound text after the user picks an entity. Patients and both referral kinds
        /// give LastName, providers give ProviderId, and carriers give CompanyName. Any other type
        /// falls to Name_AttachmentNode. An empty string means nothing was picked.
        /// </summary>
        private string SimpleRangeBaseControl_OnCheveronClicked(object sender, SimpleCheveronButtonEventArgs e)
        {
            // Null comes back when the picker was cancelled or the type has no picker, and then
            // the method returns string.Empty.
            IDocumentAttachmentEntity tempEntity = SelectEntityForm.Launch(_filter.FilterType);
            if (tempEntity != null)
            {
                switch (_filter.FilterType)
                {
                    case EAttachmentEntityType.Patient:
                        // SelectEntityForm built the entity for this same FilterType, so it is the
                        // concrete type cast to here.
                        return ((Patient)tempEntity as Patient).LastName;

                    case EAttachmentEntityType.Provider:
                        return ((Provider)tempEntity as Provider).ProviderId;

                    case EAttachmentEntityType.ByReferral:
                        return ((ReferredByOtherEntity)tempEntity as ReferredByOtherEntity).LastName;

                    case EAttachmentEntityType.ToReferral:
                        return ((ReferredToEntity)tempEntity as ReferredToEntity).LastName;


                    case EAttachmentEntityType.MedicalCarrier:
                        return ((MedicalCarrier)tempEntity as MedicalCarrier).CompanyName;

                    case EAttachmentEntityType.DentalCarrier:
                        return ((DentalCarrier)tempEntity as DentalCarrier).CompanyName;


                    default:
                        return tempEntity.Name_AttachmentNode;

                }
                
            }
            return string.Empty;

        }
        #region Unchanged object generated stuff
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not from a finalizer path.
            if (disposing)
            {
                if (components != null) components.Dispose();
            }

            base.Dispose(disposing);
        }


        //Required method for Designer support - do not modify
        //the contents of this method with the code editor
        //
        private void InitializeComponent()
        {
            this.theOkButton = new System.Windows.Forms.Button();
            this.theCancelButton = new System.Windows.Forms.Button();
            this._simpleRangeBaseControl = new SimpleRangeBaseControl();
            this.SuspendLayout();
            // 
            // theOkButton
            // 
            this.theOkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.theOkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.theOkButton.Location = new System.Drawing.Point(82, 74);
            this.theOkButton.Name = "theOkButton";
            this.theOkButton.Size = new System.Drawing.Size(75, 23);
            this.theOkButton.TabIndex = 6;
            this.theOkButton.Text = "OK";
            this.theOkButton.UseVisualStyleBackColor = true;
            this.theOkButton.Click += new System.EventHandler(this.theOkButton_Click);
            // 
            // theCancelButton
            // 
            this.theCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.theCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.theCancelButton.Location = new System.Drawing.Point(163, 74);
            this.theCancelButton.Name = "theCancelButton";
            this.theCancelButton.Size = new System.Drawing.Size(75, 23);
            this.theCancelButton.TabIndex = 7;
            this.theCancelButton.Text = "Cancel";
            this.theCancelButton.UseVisualStyleBackColor = true;
            // 
            // _simpleRangeBaseControl
            // 
            this._simpleRangeBaseControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._simpleRangeBaseControl.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._simpleRangeBaseControl.GroupBoxText = "";
            this._simpleRangeBaseControl.Location = new System.Drawing.Point(-3, -5);
            this._simpleRangeBaseControl.Name = "_simpleRangeBaseControl";
            this._simpleRangeBaseControl.Size = new System.Drawing.Size(253, 132);
            this._simpleRangeBaseControl.TabIndex = 8;
            this._simpleRangeBaseControl.OnCheveronClicked += new RangeCheveronClicked(this.SimpleRangeBaseControl_OnCheveronClicked);
            // 
            // RangeSetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.theCancelButton;
            this.ClientSize = new System.Drawing.Size(247, 105);
            this.ControlBox = false;
            this.Controls.Add(this.theCancelButton);
            this.Controls.Add(this.theOkButton);
            this.Controls.Add(this._simpleRangeBaseControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.Name = "RangeSetupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "RangeSetupForm";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
