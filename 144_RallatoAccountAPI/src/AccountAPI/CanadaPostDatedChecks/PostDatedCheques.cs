/*
 * A modal Windows Forms dialog that lists post-dated cheques for one patient, that patient's
 * guarantor, or all accounts, and lets the user create, edit, delete, post and print them. Launch
 * checks a permission, then builds and shows the form. The constructor loads the patient and fills
 * the scope combo box. UpdateChequeList reloads _list for the chosen scope, rebinds the list
 * control and refreshes the balance and status-bar totals, and the create, edit, delete and post
 * actions call it afterwards. Button states follow the selection through UpdateControlsState, and
 * window layout is saved on close and reapplied on load through the settings engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Shared.Legacy;
using Rallato.SettingsEngine;
using Rallato.AccountAPI.Payments.Business;
using Rallato.AccountAPI.Payments.Forms;
using Rallato.PORep.Finance;
using Rallato.POAssist;
using Rallato.Common;
using Rallato.Common.Patient;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.Common.Security;
using Rallato.Controls.Welvavel;
using Rallato.Shared.Forms;

namespace AccountAPI.CanadaPostDatedChecks
{
    public class PostDatedCheques : Form, ISettingEngineAware
    {
        /// <summary>
        /// Key under which the settings engine stores and restores this form's layout; Load and
        /// CloseBtn_Click must use the same key.
        /// </summary>
        private const string SETTINGS_FILE_KEY = "PostDatedChequeMain";
        /// <summary>
        /// IsAllAccountsSelected compares the selected combo text against this exact string, so the
        /// item added in PopulateComboBox and this check stay in step only through this constant.
        /// </summary>
        private const string ALL_ACCOUNTS = "All Accounts";

        /// <summary>
        /// Patient the form was opened for; a patientId of 0 gives a default Patient, which
        /// PopulateComboBox then treats by its IsValid flag.
        /// </summary>
        private Patient _pat;
        /// <summary>
        /// Cheques for the current scope, replaced on every UpdateChequeList call and read by both
        /// totals methods.
        /// </summary>
        private EntityCollection<PostDatedChequeExRecord> _list;

        // A private constructor to prevent other classes from needlessly
        // constructing this class without going through the Launch() method
        private PostDatedCheques( int patientId )
        {
            // Must run first, because every following step uses the controls it creates.
            InitializeComponent();

            // If the patient is not set then create a new one
            if( patientId == 0 )
            {
                _pat = new Patient();
            }
            else
            {
                _pat = new Patient( patientId );
            }

            SetDueColumnUpForImageDisplay();

            // Only a valid, non-archived patient gets Patient and Guarantor entries; otherwise the
            // combo holds only All Accounts, which hides the balance labels and disables New.
            if( _pat.IsValid && _pat.PatientStatus != EPatientStatus.Archived )
                PopulateComboBox( true );
            else
                PopulateComboBox( false );

            if( this._list != null )
                this._chequesListControl.SetObjects(_list); 

            // A double-click raises CellEditStarting, whose handler opens the edit dialog for the
            // selected cheque.
            _chequesListControl.CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick;
        }



        // This Launch() method was added to allow applying security on the form. The caller is 
        // expected to call this and NOT the constructor !
        public static int Launch( int patientId )
        {
            // Launch password dialog
            if( !Password.CheckRights( EPermission.PostDatedChecks, ( short )1 ) )
            {
                // return -1 (fail)
                return -1;
            }

            // Returns -1 without creating the form when the permission check fails, and 1
            // otherwise, even when construction or the dialog throws; the exception message only
            // goes to the console.
            try
            {
                PostDatedCheques _frm = new PostDatedCheques( patientId );
                _frm.ShowDialog();
            }
            catch( Exception e )
            {
                Console.WriteLine( "Error in Post-Dated Cheques form: " + e.Message );
            }

            // return 1 (success)
            return 1;
        }

        /// <summary>
        /// Makes the Due column show an icon instead of text: the aspect is PostNow, the string
        /// converter blanks the text, and the image index is 0 when PostNow is true and 1
        /// otherwise, matching the two keys set on imageList1.
        /// </summary>
        private void SetDueColumnUpForImageDisplay()
        {
            this._chequesListControl.SmallImageList = imageList1;
            this.DueCol.AspectGetter =
                x => ( ( PostDatedChequeExRecord )x ).PostNow;
            this.DueCol.AspectToStringConverter = delegate { return string.Empty; };
            this.DueCol.ImageGetter = x => ( ( PostDatedChequeExRecord )x ).PostNow ? 0 : 1;

        }


       

        /// <summary>
        /// Item order is relied on by index: with patient info, index 0 is the patient scope and 1
        /// the guarantor scope; without it, index 0 is All Accounts.
        /// </summary>
        private void PopulateComboBox( bool includePatientInfo )
        {
            if( includePatientInfo )
            {
                _showChequesComboBox.Items.Add( "Patient - " + _pat.Name_FML );
                _showChequesComboBox.Items.Add( "Guarantor - " + _pat.Guarantor.Name_FML );
            }
            _showChequesComboBox.Items.Add( ALL_ACCOUNTS );

            // SelectedIndexChanged is already wired by InitializeComponent, so selecting the first
            // item here triggers the first list load.
            _showChequesComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Called after posting so the ledger window shows the changed balances.
        /// </summary>
        private void UpdateLedger()
        {
            LegacyFuncs.RefreshLegacyWindow( EPelneroModule.Ledger );
        }

        /// <summary>
        /// Does nothing in All Accounts scope. With usePat the balance comes from GetPatBalance;
        /// otherwise it is the guarantor aging TotalBalance, or 0 when the aging record has no
        /// GuarantorId. Example: a balance of 500.00 with loaded cheques of 200.00 and 150.00 shows
        /// 150.00 as balance minus cheques. Must run after _list has been reassigned.
        /// </summary>
        private void SetGuarantorTotalsText(bool usePat)
        {
            if( !IsAllAccountsSelected )
            {
                decimal totalBalance = 0;
                decimal totalCheques = 0;

                AgingRecord _guarAging = new AgingRecord( _pat.GuarantorId );

                if( !usePat )
                {
                    if( _guarAging.GuarantorId != 0 )
                    {
                        totalBalance = _guarAging.TotalBalance;
                    }

                    _balanceLbl.Text = totalBalance.ToString( "N" );
                }
                else
                {
                    totalBalance = GetPatBalance();
                    _balanceLbl.Text = totalBalance.ToString("N");
                }

                // Sums every loaded cheque, regardless of selection or search filter.
                foreach( PostDatedChequeExRecord pdcRecord in _list )
                {
                    totalCheques += pdcRecord.ChequeAmount;
                }
                _balMinChequesLbl.Text = ( totalBalance - totalCheques ).ToString( "N" );
            }
        }

        /// <summary>
        /// Works over the whole _list. nextPost starts at DateTime.MaxValue, so an empty list shows
        /// a count of 0, a total of 0.00 and a blank next-post date. Example: cheques of 100.00 and
        /// 50.00 give "Cheques : 2" and "Total : 150.00".
        /// </summary>
        private void SetTotalsText()
        {
            DateTime nextPost = DateTime.MaxValue;
            decimal total = 0;
            _chequesCountTSLabel.Text = string.Format( "Cheques : {0}", _list.Count( ) );
            foreach(PostDatedChequeExRecord chq in _list)
            {
                total += chq.ChequeAmount;
                if( chq.ChequeDate < nextPost )
                    nextPost = chq.ChequeDate;
            }
            _totalsTSLabel.Text = string.Format( "Total : {0}", total.ToString( "N" ) );
            SelectSelectedTotalsText();
            _nextPostSBLabel.Text = string.Format( "Next Post : {0}", nextPost == DateTime.MaxValue?"":nextPost.ToShortDateString() );
        }

        /// <summary>
        /// Same sums as SetTotalsText but over the selected rows only; the label is left empty when
        /// nothing is selected.
        /// </summary>
        private void SelectSelectedTotalsText()
        {
            decimal total = 0;
            DateTime nextPost = DateTime.MaxValue;
            string selection = "";
            if( _chequesListControl.SelectedObjects.Count > 0 )
            {
                foreach(PostDatedChequeExRecord chq in _chequesListControl.SelectedObjects)
                {
                    total += chq.ChequeAmount;
                    if( chq.ChequeDate < nextPost )
                        nextPost = chq.ChequeDate;
                }
                // "None" appears only if every selected cheque date equals DateTime.MaxValue.
                string nextPostDate = !(nextPost < DateTime.MaxValue)? "None" :nextPost.ToShortDateString();
                selection += string.Format( "Selection[ Cheques : {0}  / Total {1} / Next Post {2} ]", _chequesListControl.SelectedObjects.Count, total.ToString( "N" ),nextPostDate  );
            }
            _selectionSBLabel.Text = selection;
        }

        /// <summary>
        /// The balance labels and New have meaning only for one patient or guarantor, since new
        /// cheques are created for _pat.PatientId.
        /// </summary>
        private void HideShowTotalsLabels( bool show )
        {
            _currentBalanceLbl.Visible = show;
            _balanceLbl.Visible = show;
            _balMinusChequesLbl.Visible = show;
            _balMinChequesLbl.Visible = show;
            _newBtn.Enabled = show;
        }

        /// <summary>
        /// Reloads the list only when the edit dialog returns OK; a cancelled edit leaves the view
        /// untouched.
        /// </summary>
        private void EditCheck( int postDatedChequeId )
        {
            if( NewEditPostDatedChequeForm.LaunchEditCheckDialog( postDatedChequeId ) == DialogResult.OK )
            {
                UpdateChequeList();
            }
        }


        /// <summary>
        /// Order matters: scope and index are captured first, the loader is chosen by scope, and
        /// totals and button states are computed only after the new collection is bound.
        /// </summary>
        private void UpdateChequeList()
        {
            bool allSelected = this.IsAllAccountsSelected;
            int tempindex = _showChequesComboBox.SelectedIndex;

            this.SuspendLayout();
            if( this._list != null )
                this._list.Clear( );

            HideShowTotalsLabels( !allSelected );

            // All Accounts loads every cheque and skips the balance labels, which
            // HideShowTotalsLabels has just hidden.
            if( allSelected )
            {
                _list = EntityCollection<PostDatedChequeExRecord>.LoadAll();
            }
            else if( _showChequesComboBox.SelectedIndex == 0 )
            {
                _list = PostDatedChequeExRecord.LoadByPatId( _pat.PatientId );
                SetGuarantorTotalsText(true);

            }
            else
            {
                _list = PostDatedChequeExRecord.LoadByGuarId( _pat.GuarantorId );
                SetGuarantorTotalsText(false);

            }

            this._showChequesComboBox.SelectedIndex = tempindex;

            this._chequesListControl.SetObjects( _list );
            SetTotalsText( );
            UpdateControlsState();
            this.ResumeLayout( );
        }
        #region Private properties

        /// <summary>
        /// Exact, case-sensitive invariant comparison; a null selection compares unequal, so it
        /// returns false.
        /// </summary>
        private bool IsAllAccountsSelected
        {
            get { return string.Compare( ALL_ACCOUNTS, ( string )_showChequesComboBox.SelectedItem, StringComparison.InvariantCulture ) == 0; }
        }
        
        #endregion

        /// <summary>
        /// Runs the stored procedure for the patient identifier and uses only the first row, adding
        /// its columns 2 through 5. It returns 0 when there are no rows or the first row is not a
        /// List&lt;object&gt;. Each cast unboxes to decimal and throws if a column holds any other
        /// type.
        /// </summary>
        private decimal GetPatBalance()
        {
            decimal totalBalance = 0;
            using( Connection conn = new Manager().CreateConnection() )
            {
                SPParamTuple[] input = new SPParamTuple[] 
                                {   
                                    new SPParamTuple("_patguid", _pat.PatientIdentifier)
                                };

                string balanceQuery = "call admin.sp_getpatientbalance(?)";
                List<Object> patBalRes = conn.ExecuteSQLQuerySelect(
                    balanceQuery,
                    input);
                if( patBalRes != null && patBalRes.Count > 0 )
                {
                    foreach( object balances in patBalRes )
                    {
                        if( balances as List<object> == null )
                            break;

                        totalBalance += ( decimal )( balances as List<object> )[2];
                        totalBalance += ( decimal )( balances as List<object> )[3];
                        totalBalance += ( decimal )( balances as List<object> )[4];
                        totalBalance += ( decimal )( balances as List<object> )[5];
                        break;
                    }
                }
            }
            return totalBalance;
        }


        #region Events
        /// <summary>
        /// Loads the cheques, then reapplies the saved layout from SETTINGS_FILE_KEY.
        /// </summary>
        private void PostDatedCheques_Load( object sender, EventArgs e )
        {
            UpdateChequeList();
            SettingsEngine.ApplySettingFile( this, SETTINGS_FILE_KEY );
        }


        /// <summary>
        /// The new cheque is created for the form's patient; New is disabled in All Accounts scope,
        /// so this runs only in a patient or guarantor scope.
        /// </summary>
        private void NewBtn_Click( object sender, EventArgs e )
        {

            if( NewEditPostDatedChequeForm.LaunchNewCheckDialog( _pat.PatientId ) == DialogResult.OK )
            {
                UpdateChequeList();
            }
        }

        /// <summary>
        /// Assumes exactly one selected row, which UpdateControlsState ensures by enabling Edit
        /// only then. After the reload, the same row position is reselected if it still exists.
        /// </summary>
        private void EditBtn_Click( Object sender, System.EventArgs e )
        {
            int indexOfSelected = this._chequesListControl.SelectedIndex;
            int postDatedChequeId = ((PostDatedChequeExRecord ) this._chequesListControl.SelectedObject ).ChequeId;

            EditCheck( postDatedChequeId );
            if( indexOfSelected >= 0 && indexOfSelected < this._chequesListControl.GetItemCount() )
                this._chequesListControl.SelectedIndex = indexOfSelected;
        }

        /// <summary>
        /// All deletes share one open connection. Each cheque is reloaded by id before deleting,
        /// and a row leaves the view only when Delete returns true. Failed deletes give no message,
        /// and the full reload afterwards shows them again.
        /// </summary>
        private void DeleteBtn_Click( Object sender, System.EventArgs e )
        {
            DialogResult res = MessageBox.Show( "Are you sure you want to delete the cheque(s)",
                                                "Pelnero Dental Systems",
                                                MessageBoxButtons.YesNo );
            if( res == DialogResult.Yes )
            {
                using( Connection conn = Manager.GetNewConnection() )
                {
                    conn.Open();
                    foreach( PostDatedChequeExRecord pdcRecord in this._chequesListControl.SelectedObjects  )
                    {
                        
                        PostDatedChequeRecord temppostDatedChequeRecord = new PostDatedChequeRecord(pdcRecord.ChequeId );
                        if( temppostDatedChequeRecord.Delete( conn ) )
                        {
                            this._chequesListControl.RemoveObject( pdcRecord );
                        }
                        
                    }
                    conn.Close();
                }
                UpdateChequeList();
            }
        }

        /// <summary>
        /// Tries every selected cheque even after one fails, and reports failures once as a single
        /// message.
        /// </summary>
        private void PostBtn_Click( Object sender, System.EventArgs e )
        {
            bool cantpost = false;
            foreach( PostDatedChequeExRecord pdcRecord in this._chequesListControl.SelectedObjects )
            {

                if( !PostDatedCheckManager.PostPendingPostDatedCheque( pdcRecord.ChequeId ) )
                {
                    cantpost = true;
                }
            }

            if( cantpost )
            {
                MessageBox.Show( "Some of the selected cheques couldn't be applied at this time." );
            }

            UpdateChequeList();
            UpdateLedger();
        }

        /// <summary>
        /// PostAllPendingPostDatedCheques takes no argument, so it is not limited to the cheques
        /// shown in the current scope or filter.
        /// </summary>
        private void PostAllBtn_Click( Object sender, System.EventArgs e )
        {
            if( !PostDatedCheckManager.PostAllPendingPostDatedCheques()  )
            {
                MessageBox.Show( "One or more pending cheques was not posted. An account must have a positive balance to post additional cheques.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
            }
            UpdateChequeList();
            UpdateLedger();
        }

        /// <summary>
        /// Prints the selected rows, or every row passing the current search filter when nothing is
        /// selected; it builds the same print set as PrintSummaryBtn_Click.
        /// </summary>
        private void ReportsBtn_Click( Object sender, System.EventArgs e )
        {
            PostDatedChequeSummaryReport chequeReport = new PostDatedChequeSummaryReport();
            List<PostDatedChequeExRecord> pdcRecords = new List<PostDatedChequeExRecord>();
            if( this._chequesListControl.SelectedObjects.Count == 0 )
            {
                foreach( object pdcRecord in this._chequesListControl.FilteredObjects )
                {
                    pdcRecords.Add( (PostDatedChequeExRecord)pdcRecord );
                }
            }
            else
            {
                foreach( PostDatedChequeExRecord pdcExRecord in this._chequesListControl.SelectedObjects )
                {
                    pdcRecords.Add( ( PostDatedChequeExRecord )pdcExRecord );
                }
            }
            chequeReport.PrintSet = pdcRecords;
            chequeReport.Print();
        }

        /// <summary>
        /// Only saves the layout; the form closes because CloseBtn's DialogResult is Cancel.
        /// </summary>
        private void CloseBtn_Click( Object sender, System.EventArgs e )
        {
            SettingsEngine.GenerateSettingFile( this, SETTINGS_FILE_KEY );
        }




        private void welvavelControl1_SelectionChanged( object sender, EventArgs e )
        {
            UpdateControlsState( );
        }
        /// <summary>
        /// Edit needs exactly one selected row and Delete at least one, while the post buttons ask
        /// PostDatedCheckManager whether any candidate cheque can be posted.
        /// </summary>
        private void UpdateControlsState()
        {
            var selected = this._chequesListControl.SelectedObjects.Count;

            this.PostAllBtn.Enabled = CanPostAll();
            this.PostBtn.Enabled = CanPostSelected();
            this.EditBtn.Enabled = selected == 1;
            this.DeleteBtn.Enabled = selected > 0;

            SelectSelectedTotalsText();
        }



        private bool CanPostAll()
        {
            // Checks every object held by the control, not just the selection.
            return CanPost( this._chequesListControl.Objects.OfType<PostDatedChequeExRecord>() );
        }

        private bool CanPostSelected()
        {
            return this._chequesListControl.SelectedObjects.Count > 0 && CanPost( this._chequesListControl.SelectedObjects.OfType<PostDatedChequeExRecord>() );
        }

        /// <summary>
        /// Returns true once any record can be posted and stops at that record. An empty sequence
        /// returns false because Any() is false and the loop never runs. Example: records where
        /// only the second can post return true after two checks.
        /// </summary>
        private bool CanPost( IEnumerable<PostDatedChequeExRecord> records )
        {
            bool ret = records.Any();
            foreach( var record in records )
            {
                ret = PostDatedCheckManager.CanPostPendingPostDatedCheque( record.ChequeId );
                if( ret )
                    break;
            }
            return ret;
        }
        /// <summary>
        /// UpdateChequeList also calls HideShowTotalsLabels with the same value, so the call here
        /// only applies the visibility before the reload.
        /// </summary>
        private void comboBox1_SelectedIndexChanged( object sender, EventArgs e )
        {
            bool allSelected = this.IsAllAccountsSelected;
            HideShowTotalsLabels( !allSelected );
            UpdateChequeList();
        }

        

        #endregion

        #region Print Summary Report
        private void PrintSummaryBtn_Click( object sender, EventArgs e )
        {
            PostDatedChequeSummaryReport chequeReport = new PostDatedChequeSummaryReport( );
            List<PostDatedChequeExRecord> pdcRecords = new List<PostDatedChequeExRecord>();
            if( this._chequesListControl.SelectedObjects.Count == 0 )
            {
                foreach( object pdcRecord in this._chequesListControl.FilteredObjects )
                {
                    pdcRecords.Add( ( PostDatedChequeExRecord )pdcRecord );
                }
            }
            else
            {
                foreach( PostDatedChequeExRecord pdcExRecord in this._chequesListControl.SelectedObjects )
                {
                    pdcRecords.Add( ( PostDatedChequeExRecord )pdcExRecord );
                }
            }
            chequeReport.PrintSet = pdcRecords;
            chequeReport.Print( );
        }
        #endregion
        /// <summary>
        /// Opens the edit dialog for the selected cheque instead of editing in place; it does
        /// nothing when there is no row object or no selection.
        /// </summary>
        private void ChequesListControl_CellEditStarting( object sender, CellEditEventArgs e )
        {
            if( e.RowObject != null && this._chequesListControl.SelectedObject != null )
            {
                int postDatedChequeId = ( ( PostDatedChequeExRecord ) this._chequesListControl.SelectedObject ).ChequeId;

                EditCheck( postDatedChequeId );
            }
        }
        #region --   ISettingEngineAware implementation --

        /// <summary>
        /// Saves only the form's own window information for the settings engine.
        /// </summary>
        public SettingsArray GetSaveSettings()
        {
            SettingsArray settings = new SettingsArray( );
            settings.AddFormInfo( this, true );
            return settings;
        }

        /// <summary>
        /// Reapplies only the form information stored by GetSaveSettings.
        /// </summary>
        public void ApplySavedSettings( SettingInfo info, SettingsArray settings )
        {
            settings.ApplyFormInfo( this );
            return;
        }

        #endregion
        /// <summary>
        /// components owns toolTip1 and imageList1, so disposing it releases both along with the
        /// form.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }




        #region   --Designer

        /// <summary>
        /// Container passed to the tooltip and image list in InitializeComponent, so Dispose can
        /// release them.
        /// </summary>
        private IContainer components;
        private Label ChequesForLbl;
        private Label _currentBalanceLbl;
        private Label _balanceLbl;
        private Label _balMinusChequesLbl;
        private Label _balMinChequesLbl;
        private CheckBox AutoPostCkB;
        private Button _newBtn;
        private Button EditBtn;
        private Button DeleteBtn;
        private Button PostBtn;
        private Button ReportsBtn;
        private Button PostAllBtn;
        private Button CloseBtn;
        private WelvavelControl _chequesListControl;
        private OLVColumn DueCol;
        private OLVColumn DateCol;
        private OLVColumn ChequeNumCol;
        private OLVColumn AmtCol;
        private OLVColumn GuarCol;
        private OLVColumn PatiIdCol;
        private ComboBox _showChequesComboBox;
        private OLVColumn ProvCol;
        private ToolTip toolTip1;
        private OLVColumn DescriptionCol;
        private OLVColumn BillingTypeCol;
        private Button PrintSummaryBtn;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel _chequesCountTSLabel;
        private ToolStripStatusLabel _totalsTSLabel;
        private ToolStripStatusLabel _nextPostSBLabel;
        private ToolStripStatusLabel toolStripStatusLabel4;
        private ToolStripStatusLabel _selectionSBLabel;
        /// <summary>
        /// Holds two images; DueCol's ImageGetter picks index 0 or 1 from PostNow.
        /// </summary>
        private ImageList imageList1;
        private SearchBar searchBar1;




        /// <summary>
        /// Creates, lays out and wires every control. It must finish before the constructor fills
        /// the combo, because the SelectedIndexChanged and SelectionChanged handlers are attached
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PostDatedCheques));
            ChequesForLbl = new Label();
            _currentBalanceLbl = new Label();
            _balanceLbl = new Label();
            _balMinusChequesLbl = new Label();
            _balMinChequesLbl = new Label();
            AutoPostCkB = new CheckBox();
            _newBtn = new Button();
            EditBtn = new Button();
            DeleteBtn = new Button();
            PostBtn = new Button();
            ReportsBtn = new Button();
            PostAllBtn = new Button();
            CloseBtn = new Button();
            _showChequesComboBox = new ComboBox();
            toolTip1 = new ToolTip(components);

            PrintSummaryBtn = new Button();
            _chequesListControl = new WelvavelControl();
            DueCol = new OLVColumn();
            DateCol = new OLVColumn();
            ChequeNumCol = new OLVColumn();
            AmtCol = new OLVColumn();
            DescriptionCol = new OLVColumn();
            PatiIdCol = new OLVColumn();
            GuarCol = new OLVColumn();
            ProvCol = new OLVColumn();
            BillingTypeCol = new OLVColumn();

            statusStrip1 = new StatusStrip();
            _chequesCountTSLabel = new ToolStripStatusLabel();
            _totalsTSLabel = new ToolStripStatusLabel();
            _nextPostSBLabel = new ToolStripStatusLabel();
            toolStripStatusLabel4 = new ToolStripStatusLabel();
            _selectionSBLabel = new ToolStripStatusLabel();
            imageList1 = new ImageList(components);

            searchBar1 = new SearchBar();

            ((System.ComponentModel.ISupportInitialize)(_chequesListControl)).BeginInit();
            statusStrip1.SuspendLayout();
            this.SuspendLayout();


            //
            // ChequesForLbl
            //
            ChequesForLbl.AutoSize = true;
            ChequesForLbl.Location = new System.Drawing.Point(13, 14);
            ChequesForLbl.Name = "ChequesForLbl";
            ChequesForLbl.Size = new System.Drawing.Size(70, 13);
            ChequesForLbl.TabIndex = 0;
            ChequesForLbl.Text = "Che&ques For:";
            //
            // _currentBalanceLbl
            //
            _currentBalanceLbl.AutoSize = true;
            _currentBalanceLbl.Location = new System.Drawing.Point(13, 40);
            _currentBalanceLbl.Name = "_currentBalanceLbl";
            _currentBalanceLbl.Size = new System.Drawing.Size(86, 13);
            _currentBalanceLbl.TabIndex = 2;
            _currentBalanceLbl.Text = "Current Balance:";
            //
            // _balanceLbl
            //
            _balanceLbl.AutoSize = true;
            _balanceLbl.Location = new System.Drawing.Point(105, 40);
            _balanceLbl.Name = "_balanceLbl";
            _balanceLbl.Size = new System.Drawing.Size(28, 13);
            _balanceLbl.TabIndex = 3;
            _balanceLbl.Text = "0.00";
            //
            // _balMinusChequesLbl
            //
            _balMinusChequesLbl.AutoSize = true;
            _balMinusChequesLbl.Location = new System.Drawing.Point(152, 40);
            _balMinusChequesLbl.Name = "_balMinusChequesLbl";
            _balMinusChequesLbl.Size = new System.Drawing.Size(125, 13);
            _balMinusChequesLbl.TabIndex = 4;
            _balMinusChequesLbl.Text = "Balance Minus Cheques:";
            //
            // _balMinChequesLbl
            //
            _balMinChequesLbl.AutoSize = true;
            _balMinChequesLbl.Location = new System.Drawing.Point(291, 40);
            _balMinChequesLbl.Name = "_balMinChequesLbl";
            _balMinChequesLbl.Size = new System.Drawing.Size(28, 13);
            _balMinChequesLbl.TabIndex = 5;
            _balMinChequesLbl.Text = "0.00";
            //
            // AutoPostCkB
            //
            AutoPostCkB.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            AutoPostCkB.AutoSize = true;
            AutoPostCkB.Enabled = false;
            AutoPostCkB.Location = new System.Drawing.Point(627, 9);
            AutoPostCkB.Name = "AutoPostCkB";
            AutoPostCkB.Size = new System.Drawing.Size(169, 17);
            AutoPostCkB.TabIndex = 14;
            AutoPostCkB.Text = "&Auto post all pending cheques";
            AutoPostCkB.UseVisualStyleBackColor = true;
            AutoPostCkB.Visible = false;
            //
            // _newBtn
            //
            _newBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _newBtn.Location = new System.Drawing.Point(732, 58);
            _newBtn.Name = "_newBtn";
            _newBtn.Size = new System.Drawing.Size(91, 23);
            _newBtn.TabIndex = 7;
            _newBtn.Text = "&New";
            this.toolTip1.SetToolTip( this._newBtn, "Create a new post-dated cheque series" );
            _newBtn.UseVisualStyleBackColor = true;
            _newBtn.Click += new System.EventHandler( this.NewBtn_Click );
            //
            // EditBtn
            //
            EditBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            EditBtn.Enabled = false;
            EditBtn.Location = new System.Drawing.Point(732, 87);
            EditBtn.Name = "EditBtn";
            EditBtn.Size = new System.Drawing.Size(91, 23);
            EditBtn.TabIndex = 8;
            EditBtn.Text = "&Edit";
            this.toolTip1.SetToolTip( this.EditBtn, "Edit the selected Post-dated cheque" );
            EditBtn.UseVisualStyleBackColor = true;
            EditBtn.Click += new EventHandler( this.EditBtn_Click );
            //
            // DeleteBtn
            //
            DeleteBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            DeleteBtn.Enabled = false;
            DeleteBtn.Location = new System.Drawing.Point(732, 116);
            DeleteBtn.Name = "DeleteBtn";
            DeleteBtn.Size = new System.Drawing.Size(91, 23);
            DeleteBtn.TabIndex = 9;
            DeleteBtn.Text = "&Delete";
            this.toolTip1.SetToolTip( this.DeleteBtn, "Remove the selected post-dated cheque(s)" );
            DeleteBtn.UseVisualStyleBackColor = true;
            DeleteBtn.Click += new System.EventHandler( this.DeleteBtn_Click );
            //
            // PostBtn
            //
            PostBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            PostBtn.Enabled = false;
            PostBtn.Location = new System.Drawing.Point( 732, 145 );
            PostBtn.Name = "PostBtn";
            PostBtn.Size = new System.Drawing.Size( 91, 23 );
            PostBtn.TabIndex = 10;
            PostBtn.Text = "P&ost";
            this.toolTip1.SetToolTip( this.PostBtn, "Post selected cheques that can be posted.  To post all availble, clear the selection" );
            PostBtn.UseVisualStyleBackColor = true;
            PostBtn.Click += new System.EventHandler( this.PostBtn_Click );
            //
            // ReportsBtn
            //
            ReportsBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ReportsBtn.Location = new System.Drawing.Point(732, 174);
            ReportsBtn.Name = "ReportsBtn";
            ReportsBtn.Size = new System.Drawing.Size(91, 23);
            ReportsBtn.TabIndex = 11;
            ReportsBtn.Text = "Print De&tailed";
            this.toolTip1.SetToolTip( this.ReportsBtn, "Filter list by right-clicking on column headers , by searching,  or by selecting specifc items to print" );
            ReportsBtn.UseVisualStyleBackColor = true;
            ReportsBtn.Click += new EventHandler( this.ReportsBtn_Click );
            //
            // PostAllBtn
            //
            PostAllBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            PostAllBtn.Location = new System.Drawing.Point(732, 232);
            this.PostAllBtn.Name = "PostAllBtn";
            PostAllBtn.Size = new System.Drawing.Size(91, 23);
            PostAllBtn.TabIndex = 13;
            PostAllBtn.Text = "Post &All";
            this.toolTip1.SetToolTip( this.PostAllBtn, "Post all cheque(s) that are due." );
            PostAllBtn.UseVisualStyleBackColor = true;
            PostAllBtn.Click += new EventHandler( this.PostAllBtn_Click );
            //
            // CloseBtn
            //
            CloseBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            CloseBtn.DialogResult = DialogResult.Cancel;
            CloseBtn.Location = new System.Drawing.Point(732, 288);
            CloseBtn.Name = "CloseBtn";
            CloseBtn.Size = new System.Drawing.Size(91, 23);
            CloseBtn.TabIndex = 16;
            CloseBtn.Text = "&Close";
            this.toolTip1.SetToolTip( this.CloseBtn, "Close the form" );
            CloseBtn.UseVisualStyleBackColor = true;
            CloseBtn.Click += new System.EventHandler( this.CloseBtn_Click );
            //
            // _showChequesComboBox
            //
            _showChequesComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _showChequesComboBox.FormattingEnabled = true;
            _showChequesComboBox.Location = new System.Drawing.Point(87, 10);
            _showChequesComboBox.Name = "_showChequesComboBox";
            _showChequesComboBox.Size = new System.Drawing.Size(225, 21);
            _showChequesComboBox.TabIndex = 1;
            _showChequesComboBox.SelectedIndexChanged += new System.EventHandler( this.comboBox1_SelectedIndexChanged );


            // PrintSummaryBtn
            //
            PrintSummaryBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            PrintSummaryBtn.Location = new System.Drawing.Point( 732, 203 );
            PrintSummaryBtn.Name = "PrintSummaryBtn";
            PrintSummaryBtn.Size = new System.Drawing.Size( 91, 23 );
            PrintSummaryBtn.TabIndex = 12;
            PrintSummaryBtn.Text = "Print S&ummary";
            this.toolTip1.SetToolTip( this.PrintSummaryBtn, "Print  Summary Report for post dated cheques." );
            PrintSummaryBtn.UseVisualStyleBackColor = true;
            PrintSummaryBtn.Click += new System.EventHandler( this.PrintSummaryBtn_Click );

            //
            // _chequesListControl
            //
            this._chequesListControl.AllColumns.Add( this.DueCol );
            this._chequesListControl.AllColumns.Add( this.DateCol );
            this._chequesListControl.AllColumns.Add( this.ChequeNumCol );
            this._chequesListControl.AllColumns.Add( this.AmtCol );
            this._chequesListControl.AllColumns.Add( this.DescriptionCol );
            this._chequesListControl.AllColumns.Add( this.PatiIdCol );
            this._chequesListControl.AllColumns.Add( this.GuarCol );
            this._chequesListControl.AllColumns.Add( this.ProvCol );
            this._chequesListControl.AllColumns.Add( this.BillingTypeCol );

            this._chequesListControl.AlternateRowBackColor = Color.FromArgb( 238, 248, 249 ); ;
            this._chequesListControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            this._chequesListControl.CellEditEnterChangesRows = true;
            this._chequesListControl.CheckBoxes = false;
            this._chequesListControl.Columns.AddRange( new ColumnHeader[] {
            this.DueCol,
            this.DateCol,
            this.ChequeNumCol,
            this.AmtCol,
            this.DescriptionCol,
            this.PatiIdCol,
            this.GuarCol,
            this.ProvCol,
            this.BillingTypeCol} );

            this._chequesListControl.FullRowSelect = true;
            this._chequesListControl.GrandTotalTextDefault = null;
            
            this._chequesListControl.HeaderStyle = ColumnHeaderStyle.Clickable;
            this._chequesListControl.HighlightBackgroundColor = SystemColors.Highlight;
            this._chequesListControl.HighlightForegroundColor = SystemColors.HighlightText;
            this._chequesListControl.Location = new System.Drawing.Point(16, 58);

            this._chequesListControl.MultiRowSelect = true;
            this._chequesListControl.Name = "_chequesListControl";
            this._chequesListControl.ShowGroups = false;
            this._chequesListControl.Size = new System.Drawing.Size(702, 253);
            this._chequesListControl.SubTotalTextDefault = null;
            this._chequesListControl.TabIndex = 6;

            this._chequesListControl.TileSize = new System.Drawing.Size(0, 0);
            this.toolTip1.SetToolTip( this._chequesListControl, "Right click on headers to filter items" );
            this._chequesListControl.UnfocusedHighlightBackgroundColor = SystemColors.Highlight;
            this._chequesListControl.UnfocusedHighlightForegroundColor = SystemColors.HighlightText;
            this._chequesListControl.UseAlternatingBackColors = true;
            this._chequesListControl.View = System.Windows.Forms.View.Details;
            this._chequesListControl.CellEditStarting += new CellEditEventHandler( this.ChequesListControl_CellEditStarting );
            this._chequesListControl.SelectionChanged += new System.EventHandler( this.welvavelControl1_SelectionChanged );
            //
            // DueCol - changed formatting from checkbox to images
            //
            DueCol.AspectName = "PostNow";
            DueCol.IsEditable = false;
            DueCol.MaximumWidth = 40;
            DueCol.MinimumWidth = 25;
            DueCol.Text = "Due";
            DueCol.ToolTipText = "Due";
            DueCol.Width = 40;
            //
            // DateCol
            //
            DateCol.AspectName = "ChequeDate";
            DateCol.AspectToStringFormat = "{0:d}";
            DateCol.IsEditable = false;
            DateCol.MinimumWidth = 3;
            DateCol.Text = "Date";
            DateCol.ToolTipText = "Date";
            DateCol.Width = 90;
            //
            // ChequeNumCol
            //
            ChequeNumCol.AspectName = "ChequeNumber";
            ChequeNumCol.IsEditable = false;
            ChequeNumCol.MinimumWidth = 3;
            ChequeNumCol.Text = "Cheque Number";
            ChequeNumCol.ToolTipText = "Cheque Number";
            //
            // AmtCol
            //
            AmtCol.AspectName = "ChequeAmount";
            AmtCol.AspectToStringFormat = "{0:C}";
            AmtCol.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            AmtCol.IsEditable = false;
            AmtCol.MinimumWidth = 3;
            AmtCol.Text = "Amount";
            AmtCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            AmtCol.ToolTipText = "Cheque Amount";
            //
            // DescriptionCol
            //
            DescriptionCol.AspectName = "Description";
            DescriptionCol.IsEditable = false;
            DescriptionCol.MinimumWidth = 3;
            DescriptionCol.Text = "Description";
            DescriptionCol.ToolTipText = "Description";
            DescriptionCol.Width = 132;
            //
            // PatiIdCol
            //
            PatiIdCol.AspectName = "Name_LFM";
            PatiIdCol.FillsFreeSpace = true;
            PatiIdCol.IsEditable = false;
            PatiIdCol.MinimumWidth = 3;
            PatiIdCol.Text = "Patient";
            PatiIdCol.ToolTipText = "Patient Name";
            PatiIdCol.Width = 118;
            //
            // GuarCol
            //
            GuarCol.AspectName = "GuarantorName_LFM";
            GuarCol.IsEditable = false;
            GuarCol.MinimumWidth = 3;
            GuarCol.Text = "Guarantor";
            GuarCol.ToolTipText = "Guarantor Name";
            GuarCol.Width = 118;
            //
            // ProvCol
            //
            ProvCol.AspectName = "ProvId";
            ProvCol.IsEditable = false;
            ProvCol.MinimumWidth = 3;
            ProvCol.Text = "Provider";
            ProvCol.ToolTipText = "Provider";
            //
            // BillingTypeCol
            //
            BillingTypeCol.AspectName = "BillingType";
            BillingTypeCol.IsEditable = false;
            BillingTypeCol.MinimumWidth = 3;
            BillingTypeCol.Text = "BT";
            BillingTypeCol.ToolTipText = "Billing Type";
            BillingTypeCol.Width = 20;

            //
            // statusStrip1
            //
            statusStrip1.Items.AddRange( new ToolStripItem[] {
            _chequesCountTSLabel,
            _totalsTSLabel,
            _nextPostSBLabel,
            toolStripStatusLabel4,
            _selectionSBLabel} );
            statusStrip1.Location = new System.Drawing.Point( 0, 315 );
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size( 831, 24 );
            statusStrip1.TabIndex = 15;
            statusStrip1.Text = "statusStrip1";
            //
            // _chequesCountTSLabel
            //
            _chequesCountTSLabel.Name = "_chequesCountTSLabel";
            _chequesCountTSLabel.Size = new System.Drawing.Size( 65, 19 );
            _chequesCountTSLabel.Text = "Cheques: 0";
            //
            // _totalsTSLabel
            //
            _totalsTSLabel.BorderSides = ToolStripStatusLabelBorderSides.Left;
            _totalsTSLabel.Name = "_totalsTSLabel";
            _totalsTSLabel.Size = new System.Drawing.Size( 68, 19 );
            _totalsTSLabel.Text = "Total $0.00";
            //
            // _nextPostSBLabel
            //
            _nextPostSBLabel.BorderSides = ToolStripStatusLabelBorderSides.Left;
            _nextPostSBLabel.Name = "_nextPostSBLabel";
            _nextPostSBLabel.Size = new System.Drawing.Size( 64, 19 );
            _nextPostSBLabel.Text = "Next Post:";
            //
            // toolStripStatusLabel4
            //
            toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            toolStripStatusLabel4.Size = new System.Drawing.Size( 0, 19 );
            //
            // _selectionSBLabel
            //
            _selectionSBLabel.BorderSides = ToolStripStatusLabelBorderSides.Left;
            _selectionSBLabel.ForeColor = SystemColors.InactiveCaptionText;
            _selectionSBLabel.Name = "_selectionSBLabel";
            _selectionSBLabel.Size = new System.Drawing.Size( 59, 19 );
            _selectionSBLabel.Text = "Selection";
            //
            // imageList1
            //
            imageList1.ImageStream = ( ( ImageListStreamer )( resources.GetObject( "imageList1.ImageStream" ) ) );
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName( 0, "Due25x16.png" );
            imageList1.Images.SetKeyName( 1, "Due25x16Blank.png" );

            // searchBar1
            this.searchBar1.BoundControl = this._chequesListControl;
            this.searchBar1.ClearSelectionOnSearch = true;
            this.searchBar1.Location = new System.Drawing.Point( 578, 32 );
            this.searchBar1.Name = "searchBar1";
            this.searchBar1.Size = new System.Drawing.Size( 140, 20 );
            this.searchBar1.TabIndex = 17;

            //
            // PostDatedCheques
            //
            this.AcceptButton = this.CloseBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = CloseBtn;
            this.ClientSize = new System.Drawing.Size( 831, 339 );

            this.Controls.Add( this.searchBar1 );
            this.Controls.Add( this.statusStrip1 );
            this.Controls.Add( this.PrintSummaryBtn );
            this.Controls.Add( this._showChequesComboBox );
            this.Controls.Add( this._chequesListControl );
            this.Controls.Add( this.CloseBtn );
            this.Controls.Add( this.PostAllBtn );
            this.Controls.Add( this.ReportsBtn );
            this.Controls.Add( this.PostBtn );
            this.Controls.Add( this.DeleteBtn );
            this.Controls.Add( this.EditBtn );
            this.Controls.Add( this._newBtn );
            this.Controls.Add( this.AutoPostCkB );
            this.Controls.Add( this._balMinChequesLbl );
            this.Controls.Add( this._balMinusChequesLbl );
            this.Controls.Add( this._balanceLbl );
            this.Controls.Add( this._currentBalanceLbl );
            this.Controls.Add( this.ChequesForLbl );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size( 715, 357 );
            this.Name = "PostDatedCheques";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Post-Dated Cheques";
            this.Load += new EventHandler( this.PostDatedCheques_Load );
            ((System.ComponentModel.ISupportInitialize)(_chequesListControl)).EndInit();
            statusStrip1.ResumeLayout( false );
            statusStrip1.PerformLayout( );
            this.ResumeLayout( false );
            this.PerformLayout();



        }

        #endregion
    }

}
