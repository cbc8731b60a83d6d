using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Controls.TxPresenter;
using Rallato.ElectronicConsent;
using Rallato.POAssist;
using Rallato.POAssist.Progress.TxCases;

namespace Rallato.Controls.Tx
{
    //This will function as a wrapper for all of the data entry controls that will be needed for the Tx Sub-settings subsidiary page control.  
    /// <summary>
    /// This is a data entry parent class for all data entry views 
    // which are under the sub-tree "Tx Settings" in TxExplorerBar control.
    /// The data entry views are:
    ///  1. TxInsuranceCoverage
    ///  2. CasePresentationSetup
    ///  3. TxSupportingInfo
    ///  4. CaseStatus
    ///  5. TxSettings
    ///  
    ///  Note: The above numbering of sub pages does not follow the actual hierarchical structure in 
    ///  the tree.  There is some cleanup to be done to come up with a more appropriate 
    ///  hierarchy.  At this point, everything that was under the "General" tree node 
    ///  has been moved directly under the "Tx" node itself.  
    ///  For example:  the item "Case Presentation"/"Setup" which used to be left most 
    ///  subtree under "General" now exists on the first level subtree in the hierarchy 
    ///  itself in page 2 of CaseManagerView which earlier (and incorrectly) used to  
    ///  be called, "Opening page".
    /// 
    /// The sub control wrapper is defined with an enum.  
    /// </summary>
    public partial class SubControlWrapper : UserControl
    {
        private Patient m_Patient;
        private TxCase m_txCase;

        /// <summary>
        /// ControlType Enum giving the 5 cases of views names mentioned above.
        /// </summary>
        public enum TxSubControlType
        {
            /// <summary>
            /// Zero is the default for m_Type, so a wrapper whose type is never set behaves as
            /// Unknown.
            /// </summary>
            Unknown = 0,
            CasePresentationSetup = 1,  //CasePresentationSetup
            TxInsuranceCoverage = 2,            
            TxSupportingInfo = 3,
            TxCaseStatus = 4,
            TxSettings = 5
        }
        private TxSubControlType m_Type;

        /// <summary>
        /// Every created sub-control is a UserControl as well as an ITxExplorerBarSubControl;
        /// InitializeSubControl casts it to add it to Controls.
        /// </summary>
        private ITxExplorerBarSubControl m_wrappedControl;


        public delegate void SubControlInfoChangedHandler(object sender,SubControlInfoChangeEventArgs SubControlInfoChangeEventArgs);
        public event SubControlInfoChangedHandler SubControlDataModified;

        #region c'stor
        public SubControlWrapper()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Properties

        public TxSubControlType WrappedCtrlType
        {
            get { return m_Type; }
            set 
            {
                m_Type = value;
                SetControlTypeLabel();
            }
        }
        #endregion

        #region Private Methods
        //This is primarily used when the control is used in the Designer.
        //One can easily distinguish different wrapper controls in the designer.
        private void SetControlTypeLabel()
        {
            // Outside the designer the label keeps its designer text "Please Wait" until a
            // sub-control is created.
            if (DesignMode)
            {
                switch (m_Type)
                {
                    case TxSubControlType.TxInsuranceCoverage:
                        SubControlTypeLabel.Text = "TxInsuranceCoverage wrapper";
                        break;
                    case TxSubControlType.CasePresentationSetup:
                        SubControlTypeLabel.Text = "PresenterUserControl wrapper";
                        break;
                    case TxSubControlType.TxCaseStatus:
                        SubControlTypeLabel.Text = "TxCaseStatus wrapper";
                        break;
                    case TxSubControlType.TxSettings:
                        SubControlTypeLabel.Text = "TxSettings wrapper";
                        break;
                    case TxSubControlType.TxSupportingInfo:
                        SubControlTypeLabel.Text = "TxSupportingInfo wrapper";
                        break;
                    default:
                        SubControlTypeLabel.Text = "Unknown control wrapper";
                        break;
                }
            }
        }

        private void InitializeSubControl()
        {
            if (m_wrappedControl != null)
            {
                // Adding the sub-control after the label and docking both with Fill means they
                // overlap; hiding the label below is what makes the sub-control visible.
                Controls.Add((UserControl)m_wrappedControl);
                ((UserControl)m_wrappedControl).Dock = DockStyle.Fill;
                
                // See if we need to install the patient and case on the wrapped control
                if (m_Patient != null)
                {
                    m_wrappedControl.SetPatient(m_Patient);
                }
                if (m_txCase != null)
                {
                    m_wrappedControl.SetCase(m_txCase);
                }
                
                // Hide the 'Please Wait' label
                this.SubControlTypeLabel.Visible = false;
            }
        }
        #endregion

        #region Public Methods

        // This function is called on some but not all these controls.  This function actually creates the wrapped 
        // sub-control. The constructor for the wrapper creates the actual wrapper objects (so the wrappers get put into the tree)
        // but it does not create the sub-control because the patient & case are required by those sub-controls.
        public void EnsureControlCreation()
        {
            // Creation happens at most once per wrapper; later calls do nothing, so changing
            // WrappedCtrlType after the sub-control exists does not swap the view.
            if (m_wrappedControl == null)
            {
                // Unknown, or any value not listed, creates nothing, so the "Please Wait" label
                // stays visible and SetCase, SetPatient and DataRefresh are no-ops.
                switch (m_Type)
                {
                    case TxSubControlType.TxInsuranceCoverage:
                        // create this control
                        m_wrappedControl = new TxInsuranceCoverage(m_Patient.Progress);
                        // m_Patient must already be set: this branch dereferences it, so calling
                        // EnsureControlCreation before SetPatient throws for insurance coverage.
                        // The other types tolerate a missing patient and receive it later through
                        // SetPatient.
                        InitializeSubControl();
                        // get it populated with data
                        m_wrappedControl.DataRefresh();
                        break;
                    case TxSubControlType.CasePresentationSetup:
                        m_wrappedControl = new PresenterUserControl();
                        InitializeSubControl();
                        break;
                    case TxSubControlType.TxCaseStatus:
                        m_wrappedControl = new TxCaseStatus();
                        InitializeSubControl();
                        break;
                    case TxSubControlType.TxSettings:
                        m_wrappedControl = new TxSettings();
                        InitializeSubControl();
                        break;
                    case TxSubControlType.TxSupportingInfo:
                        m_wrappedControl = new TxSupportingInfo();
                        // InitializeSubControl runs before the consent handler is attached and
                        // before DataRefresh, so the sub-control already has the patient and case
                        // when it first loads data.
                        InitializeSubControl();
                        // make sure that changes come back to me
                        ((TxSupportingInfo)m_wrappedControl).EConsentControl.ConsentsModified +=
                            new ESelectConsentUserControl.ConsentInfoChangedHandler(EConsentControl_ConsentsModified);
                        // get it populated with data
                        m_wrappedControl.DataRefresh();
                        break;
                }
            }
        }

        // note:  the ConsentStatus handler in POAssist is EConsentControl_ConsentsModified.. this is a handler of 
        // that handler.  
        void EConsentControl_ConsentsModified(object sender, ConsentInfoChangeEventArgs ConsentInfoChangeEventArgs)
        {
            // Any consent change type not listed below is reported as InfoAdded, so subscribers
            // always receive one of the three kinds.
            SubControlInfoChangeType consentInfoChangeType = SubControlInfoChangeType.InfoAdded;
            switch (ConsentInfoChangeEventArgs.ModificationType)
            {
                case ConsentInfoChangeType.ConsentAdded:
                    consentInfoChangeType = SubControlInfoChangeType.InfoAdded;
                    break;
                case ConsentInfoChangeType.ConsentDeleted:
                    consentInfoChangeType = SubControlInfoChangeType.InfoDeleted;
                    break;
                case ConsentInfoChangeType.ConsentModified:
                    consentInfoChangeType = SubControlInfoChangeType.InfoModified;
                    break;
                default:
                    consentInfoChangeType = SubControlInfoChangeType.InfoAdded;
                    break;
            }

            // The event is raised on whatever thread the consent control raised its own event; no
            // marshalling happens here.
            SubControlInfoChangeEventArgs e= new SubControlInfoChangeEventArgs(consentInfoChangeType);
            // forward the signal
            if (SubControlDataModified != null)
                SubControlDataModified(this, e);
        }

        /// <summary>
        /// The case is kept even when no sub-control exists yet, so it is applied on creation;
        /// passing null clears the stored case and is still forwarded to an existing sub-control.
        /// </summary>
        public void SetCase(TxCase txCase)
        {
            m_txCase = txCase;
            if (m_wrappedControl != null)
            {
                m_wrappedControl.SetCase(txCase);
            }
        }

        /// <summary>
        /// Same rule as SetCase: stored for later creation and forwarded immediately if the
        /// sub-control already exists.
        /// </summary>
        public void SetPatient(Patient pat)
        {
            m_Patient = pat;
            if (m_wrappedControl != null)
            {
                m_wrappedControl.SetPatient(pat);
            }
        }

        /// <summary>
        /// Does nothing until EnsureControlCreation has built a sub-control.
        /// </summary>
        public void DataRefresh()
        {
            if (m_wrappedControl != null)
            {
                m_wrappedControl.DataRefresh();
            }
        }

        #endregion

    }

    /// <summary>
    /// Carries only the kind of change, not which item changed.
    /// </summary>
    public class SubControlInfoChangeEventArgs : EventArgs
    {
        private SubControlInfoChangeType modType;

        public SubControlInfoChangeEventArgs(SubControlInfoChangeType ModificationType)
        {
            modType = ModificationType;
        }

        public SubControlInfoChangeType ModificationType
        {
            get
            {
                return modType;
            }
        }
    }
}
