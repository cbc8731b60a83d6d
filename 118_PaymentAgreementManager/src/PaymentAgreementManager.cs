/*
 * Runs a window that lists every payment agreement with its balances, dates and note flags, and
 * acts on the selected guarantor. The constructor loads records into _currentList, sorts them by
 * next payment date and shows them in the list control; RefreshAll later rebuilds that list and
 * keeps the selection. Every toolbar button, menu item and context item sends its visible text to
 * HandleItemClick, where a switch on that text opens a dialog, launches another module with a
 * "/ID" argument, copies, prints or hides rows. _noBalanceList holds the zero-balance agreements
 * so the "Hide Agreements with Zero Balances" toggle can remove and re-add them. When the options
 * and feature flags allow it, saved-card columns are added and due amounts can be charged, with
 * the per-agreement results shown in a status column.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.POAssist.Finance;
using Rallato.Data;
using Rallato.Controls.Welvavel;
using Rallato.SettingsEngine;
using System.Collections.Generic;
using Rallato.Controls.Welvavel.Printing;
using Rallato.Common;
using Rallato.Common.Security;
using Rallato.Common.WinInvoke;
using Rallato.AccountAPI.Payment.Standard_and_Split.Business;
using Pelnero.Common.Entities;
using Pelnero.Common.Services;
using Pelnero.Common.Main;
using Rallato.AccountAPI.PaymentAgreements.Forms;
using Rallato.Shared.Nondb;
using Rallato.Shared.Legacy;
using Rallato.Shared.Forms;
using Rallato.Shared.UIPOAssist;
using Rallato.Shared;
using Rallato.Common.Helpers;
using Rallato.Rx;
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using Rallato.Persist;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.Core.PaymentAgreements;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Settings;
using System.Linq;
using Brivino.Pos.Entities;
using CertValidator;

namespace PaymentAgreementManager
{
    public partial class PaymentAgreementManager : Form, ISettingEngineAware
    {
        /// <summary>
        /// True when a saved startup settings file was applied at launch; the list's Load handler
        /// rebuilds columns only when this is false.
        /// </summary>
        private bool settingsApplied = false;

        /// <summary>
        /// Rows loaded into the list control, kept in ascending NextPaymentDate order by SortList;
        /// also the input for the card-eligibility filter.
        /// </summary>
        private List<IPaymentAgreementWithData> _currentList = new List<IPaymentAgreementWithData>();
        /// <summary>
        /// Agreements with no balance, kept apart so the zero-balance toggle can remove them from
        /// the control or add them back.
        /// </summary>
        private List<IPaymentAgreementWithData> _noBalanceList = new List<IPaymentAgreementWithData>();
      
        /// <summary>
        /// Registered window message IDs, compared in ConsumeRegisteredRALLATOMessages to tell when
        /// another module has changed the picture or alerts of a patient.
        /// </summary>
        private readonly uint _patientPictureMsg;
        private readonly uint _patAlertMessage;

        private IPosFeatureFlipperService featureFlipperService;
        private IOptionsDao optionsDao;
        /// <summary>
        /// Agreements that have a saved card and an amount due; its count is shown on the process
        /// button, and it is passed to the controller when that button is clicked.
        /// </summary>
        private List<PaymentAgreementToProcess> agreementsEligibleForPayment = new List<PaymentAgreementToProcess>();
        /// <summary>
        /// Results of the last card run. RefreshAll does not clear them, so the status column keeps
        /// showing them after the list reloads.
        /// </summary>
        private List<PaymentAgreementStatus> lastCreditCardPaymentStatuses = new List<PaymentAgreementStatus>();
        private ListViewPrinter listViewPrinter;

        /// <summary>
        /// Steps run in a fixed order. The designer controls must exist before the column groupings
        /// are set, and the card setup must run after LaunchPaymentAgreementManager, because the
        /// eligibility filter reads _currentList, which is empty until the agreements are loaded.
        /// </summary>
        public PaymentAgreementManager()
        {

            InitializeComponent();

            InitializeExtras();

            _patientPictureMsg = RegisteredMessageConstants.GetPatientPictMessage();
            _patAlertMessage = RegisteredMessageConstants.GetPatientAlertMessage();

            LaunchPaymentAgreementManager();
            InitializeDorroRix();
        }

        private void InitializeExtras()
        {
            // Seven cutoffs are paired with eight labels. Each label covers the range between two
            // neighbouring cutoffs, and the first and last labels are open-ended. A balance of 25
            // lies between 5 and 49.99 and so falls under "$5.00-$49.99", while 0 falls under
            // "$0.00". Groups only appear when grouping is turned on, since the designer sets
            // ShowGroups to false.
            this.BalanceRemainingCol.MakeGroupies(new decimal[] { 0, (decimal)0.01, 5, (decimal)49.99, (decimal)99.99, (decimal)499.99, (decimal)999.99 }, new string[] { "Less than $0.00", "$0.00", "0.01-$4.99", "$5.00-$49.99", "$50.00-$99.99", "$100.00-499.99", "500.00-$999.99", "$1000.00 or more" });
            // Writes an edited balance back through SetRemainingBalance. The row is expected to be
            // a PaymentAgreementWithDataRecord, which is the type PopulatePaymentAgreements loads.
            BalanceRemainingCol.AspectPutter = delegate(object x, object newValue) {
                (x as PaymentAgreementWithDataRecord).SetRemainingBalance((decimal)newValue);
            };
            // The same cutoffs and labels are reused for every money column, so a change to the
            // bands has to be made on each of these lines.
            this.FamilyBalanceCol.MakeGroupies(new decimal[] { 0, (decimal)0.01, 5, (decimal)49.99, (decimal)99.99, (decimal)499.99, (decimal)999.99 }, new string[] { "Less than $0.00", "$0.00", "0.01-$4.99", "$5.00-$49.99", "$50.00-$99.99", "$100.00-499.99", "500.00-$999.99", "$1000.00 or more" });
            this.LastPaymentAmountCol.MakeGroupies(new decimal[] { 0, (decimal)0.01, 5, (decimal)49.99, (decimal)99.99, (decimal)499.99, (decimal)999.99 }, new string[] { "Less than $0.00", "$0.00", "0.01-$4.99", "$5.00-$49.99", "$50.00-$99.99", "$100.00-499.99", "500.00-$999.99", "$1000.00 or more" });
            this.OriginalBalanceCol.MakeGroupies(new decimal[] { 0, (decimal)0.01, 5, (decimal)49.99, (decimal)99.99, (decimal)499.99, (decimal)999.99 }, new string[] { "Less than $0.00", "$0.00", "0.01-$4.99", "$5.00-$49.99", "$50.00-$99.99", "$100.00-499.99", "500.00-$999.99", "$1000.00 or more" });
            this.PayAmtCol.MakeGroupies(new decimal[] { 0, (decimal)0.01, 5, (decimal)49.99, (decimal)99.99, (decimal)499.99, (decimal)999.99 }, new string[] { "Less than $0.00", "$0.00", "0.01-$4.99", "$5.00-$49.99", "$50.00-$99.99", "$100.00-499.99", "500.00-$999.99", "$1000.00 or more" });
            this.PaymentDueCol.MakeGroupies(new decimal[] { 0, (decimal)0.01, 5, (decimal)49.99, (decimal)99.99, (decimal)499.99, (decimal)999.99 }, new string[] { "Less than $0.00", "$0.00", "0.01-$4.99", "$5.00-$49.99", "$50.00-$99.99", "$100.00-499.99", "500.00-$999.99", "$1000.00 or more" });          
            AmtPastDueCol.MakeGroupies(new decimal[] { 0, (decimal)0.01, 5, (decimal)49.99, (decimal)99.99, (decimal)499.99, (decimal)999.99 }, new string[] { "Less than $0.00", "$0.00", "0.01-$4.99", "$5.00-$49.99", "$50.00-$99.99", "$100.00-499.99", "500.00-$999.99", "$1000.00 or more" });
        }

        /// <summary>
        /// Factories create the flipper and options objects here rather than in field initializers.
        /// They are kept in fields, but only this method reads them.
        /// </summary>
        private void InitializeDorroRix()
        {
            featureFlipperService = FeatureFlipperService.Factory.Make();
            optionsDao = OptionsDao.Factory.Make();

            // The bottom panel holds only the process-card button. It is hidden unless the option
            // is activated and the save-card flag is on.
            if (!optionsDao.IsDorroRixActivated || !featureFlipperService.IsDorroRixSaveCardFeatureAvailable())
            {
                Pelnero.Common.Main.SecurityHelper.Setup();
                bottomPanel.Hide();
            }

            // Checks a different flag from the block above. The card columns can therefore appear
            // while the process button stays hidden.
            if (optionsDao.IsDorroRixActivated && featureFlipperService.IsDorroRixPaymentAgreementFeatureAvailable())
            {
                SetupSavedCardColumns();
                FilterPaymentAgreementsForEligibility();
            }
        }

        /// <summary>
        /// Each helper adds its column to AllColumns and sets a getter. The display indices are
        /// then reinitialised and the columns rebuilt, so the new columns actually appear in the
        /// control.
        /// </summary>
        private void SetupSavedCardColumns()
        {
            SetupCreditCardColumn();
            SetupCreditCardExpirationColumn();
            SetupLastCreditCardPaymentStatusColumn();

            PaymentAgreementListWelvavelCtrl.InitializeLastDisplayIndex();
            PaymentAgreementListWelvavelCtrl.RebuildColumns();
        }

        private void SetupCreditCardColumn()
        {
            PaymentAgreementListWelvavelCtrl.AllColumns.Add(CreditCardColumn);

            // A card type of 0 means no card, which gives an empty cell. Otherwise the cell shows
            // the type abbreviation, then eight asterisks, then LastFour.
            CreditCardColumn.AspectGetter = delegate (object rowObject)
            {
                var paymentAgreementData = (IPaymentAgreementWithData)rowObject;
                if (CreditCardTypeKnown(paymentAgreementData.CardType))
                {
                    return $"{CreditCardTypeUtility.GetAbbreviation((CreditCardType)paymentAgreementData.CardType)} ********{paymentAgreementData.LastFour}";
                }

                return "";
            };
        }

        private void SetupCreditCardExpirationColumn()
        {
            PaymentAgreementListWelvavelCtrl.AllColumns.Add(CreditCardExpirationColumn);

            CreditCardExpirationColumn.AspectGetter = delegate (object rowObject)
            {
                var paymentAgreementData = (IPaymentAgreementWithData)rowObject;
                if (CreditCardTypeKnown(paymentAgreementData.CardType))
                {
                    // Month and year are joined without zero padding. A March expiration shows as
                    // "3/" followed by the four-digit year.
                    return $"{paymentAgreementData.ExpirationDate.Month}/{paymentAgreementData.ExpirationDate.Year}";
                }

                return "";
            };
        }

        private void SetupLastCreditCardPaymentStatusColumn()
        {
            PaymentAgreementListWelvavelCtrl.AllColumns.Add(LastCreditCardPaymentStatusColumn);
            // Stays hidden until processCardButton_Click has produced statuses, since before that
            // every cell would be blank.
            LastCreditCardPaymentStatusColumn.IsVisible = false;
            LastCreditCardPaymentStatusColumn.AspectGetter = delegate (object rowObject)
            {
                var paymentAgreementData = (IPaymentAgreementWithData)rowObject;
                // Finds the status by AgreementId. When there is no match, ?. gives null and the
                // cell stays blank.
                return lastCreditCardPaymentStatuses.FirstOrDefault(pa => pa.AgreementId == paymentAgreementData.AgreementId)?.Message;
            };
        }

        private void FilterPaymentAgreementsForEligibility()
        {
            // Must be called after _currentList is populated. When the zero-balance filter is on,
            // only the rows SortList kept are considered.
            agreementsEligibleForPayment = PaymentAgreementsService.GetAgreementsWithCreditCardsAndAmountsDue(_currentList);
            UpdateProcessCardsButton();
        }

        private void UpdateProcessCardsButton()
        {
            // The text is rebuilt on every update, so the count stays current. The & before D
            // keeps Alt+D as the mnemonic, and the button is disabled when the count is 0.
            processCardButton.Text = $"Process &Due Amounts ({agreementsEligibleForPayment.Count})";

            if (agreementsEligibleForPayment.Count == 0)
            {
                processCardButton.Enabled = false;
                return;
            }

            processCardButton.Enabled = true;
        }

        /// <summary>
        /// A card type of 0 is the only value treated as "no card"; any other value is looked up as
        /// a CreditCardType.
        /// </summary>
        private static bool CreditCardTypeKnown(int cardType)
        {
            return cardType != 0;
        }

        #region INITIAL SETUP/LOAD

        /// <summary>
        /// The wait cursor and the BeginUpdate/EndUpdate pair wrap the whole load, so the control
        /// redraws once, after the rows are in.
        /// </summary>
        private void LaunchPaymentAgreementManager()
        {
            Cursor.Current = Cursors.WaitCursor;
            PaymentAgreementListWelvavelCtrl.BeginUpdate();
            //restore settings
            settingsApplied = SettingsEngine.ApplySettingFile(this, "PaymentAgreementManager", ESettingFileType.Startup);

           // The image getters and image list are attached before any rows are added, so the first
           // paint already shows the note icons.
           SetNotesColumnsImageDisplay();

            // setup the print engine, external control, uses a slightly different interface
            listViewPrinter = new ListViewPrinter();
            // The printer works on the inner ObjListView, not on the wrapper control.
            listViewPrinter.ListView = PaymentAgreementListWelvavelCtrl.ObjListView;

            // Double-clicking a cell starts an edit.
            // PaymentAgreementListWelvavelCtrl_CellEditStarting cancels that edit and opens the
            // agreement dialog instead.
            PaymentAgreementListWelvavelCtrl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
            PaymentAgreementListWelvavelCtrl.MouseClick += PaymentAgreementListWelvavelCtrl_MouseClick;

            // Rows must be loaded before UpdateToolbarMenu runs, because the toolbar state depends
            // on the selected row.
            PopulatePaymentAgreements();

            this.UpdateToolbarMenu();

            PaymentAgreementListWelvavelCtrl.EndUpdate();
            Cursor.Current = Cursors.Default;
        }

        private void PopulatePaymentAgreements()
        {
            // Loads every stored agreement record, then views them through the interface.
            _currentList = Rallato.Persist.EntityCollection<PaymentAgreementWithDataRecord>.LoadAll().ToList<IPaymentAgreementWithData>();
            // Computed from the full, unfiltered list before SortList runs. This way the
            // zero-balance agreements are known even when the filter then drops them.
            _noBalanceList = PaymentAgreementsService.GetAgreementsWithNoBalance(_currentList);
            SortList();
            PaymentAgreementListWelvavelCtrl.AddObjects(_currentList);
            // Selects the first row, which after sorting is the agreement with the earliest next
            // payment date.
            PaymentAgreementListWelvavelCtrl.SelectedIndex = 0;
        }

        private void SortList()
        {
            List<IPaymentAgreementWithData> fullList;

            // The filter keeps only balances strictly above zero, so negative balances are dropped
            // as well. Balances of 0.50, 0.00 and -5.00 keep only the 0.50 row.
            if (hideAgreementsWithZeroBalancesToolStripMenuItem.Checked)
            {
                fullList = new List<IPaymentAgreementWithData>();
                foreach (IPaymentAgreementWithData item in _currentList.ToList())
                {
                    if(item.RemainingBalance > 0)
                    {
                        fullList.Add(item);
                    }                
                }
            }
            else
            {
                // A separate copy is needed. The sort query below runs lazily and is only read
                // after _currentList.Clear(), so it must not enumerate the list being cleared.
                fullList = _currentList.ToList();
            }
                        
            // LINQ orderby is stable, so agreements with the same next payment date keep their
            // loaded order.
            var sortedList = from x in fullList
                             orderby x.NextPaymentDate
                             select x;

            _currentList.Clear();
            _currentList.AddRange(sortedList);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns 0 when no row is selected or the lookup throws. Every caller treats 0 as "no
        /// guarantor".
        /// </summary>
        private int GetSelectedPmtAgreementRecordGuarId()
        {
            int guarId = 0;

            try
            {
                if (PaymentAgreementListWelvavelCtrl.SelectedItem != null)
                {
                    IPaymentAgreementWithData listItem = (IPaymentAgreementWithData)PaymentAgreementListWelvavelCtrl.SelectedItem.RowObject;
                    guarId = listItem.Guarid;
                }
            }
            catch (Exception)
            { }

            return guarId;
        }

        /// <summary>
        /// Returns AmountDue, the value in the "Payment Due" column, not the scheduled Paymentamt.
        /// It returns 0 when nothing is selected or the lookup fails.
        /// </summary>
        private decimal GetSelectedPmtAgreementRecordPaymentAmount()
        {
            try
            {
                IPaymentAgreementWithData listItem = (IPaymentAgreementWithData)PaymentAgreementListWelvavelCtrl.SelectedItem?.RowObject;

                if (listItem != null)
                {
                    return listItem.AmountDue;
                }

                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        private void EnterPayment()
        {
            int guarID = GetSelectedPmtAgreementRecordGuarId();
            decimal paymentAmount = GetSelectedPmtAgreementRecordPaymentAmount();

            // Without a guarantor there is nothing to pay, so the payment window is never opened.
            if (guarID != 0)
            {
                //this returns number of changes made with we dont really care at this point. if something was done we will refresh
                if (PaymentController.LaunchForNewFromPaymentAgreement(guarID, paymentAmount) > 0)
                {
                    if(PaymentAgreementListWelvavelCtrl.SelectedObject is IPaymentAgreementWithData agreement)
                    {
                        // The balance is read from the row object already in memory. Anything
                        // below one cent counts as paid off, and such rows join _noBalanceList so
                        // the zero-balance toggle will treat them like the others.
                        if(agreement.RemainingBalance < (decimal)0.01)
                        {
                            _noBalanceList.Add(agreement);
                            if (hideAgreementsWithZeroBalancesToolStripMenuItem.Checked)
                            {
                                PaymentAgreementListWelvavelCtrl.RemoveObject(PaymentAgreementListWelvavelCtrl.SelectedObject);
                            }
                        }
                    }
                }
            }
      
        }

        /// <summary>
        /// Cancelling the edit means a cell never enters edit mode. A double-click only opens the
        /// agreement dialog.
        /// </summary>
        private void PaymentAgreementListWelvavelCtrl_CellEditStarting(object sender, EventArgs e)
        {
            ViewPaymentAgreementDialog();
            ((e as CellEditEventArgs).Cancel) = true;
        }

        private void ViewPaymentAgreementDialog()
        {
            if (PaymentAgreementListWelvavelCtrl.SelectedItem != null)
            {
                int guarid = ((IPaymentAgreementWithData)PaymentAgreementListWelvavelCtrl.SelectedObject).Guarid;
                // Opens the view/create dialog for the selected guarantor with false as the third
                // argument. The list is reloaded only when the dialog returns OK.
                DialogResult answer = ViewCreatePaymentAgreement.Launch(this, guarid, false);
                if (answer == DialogResult.OK)
                {
                    RefreshAll();
                }
            }
        }

        /// <summary>
        /// Saves the selection, rebuilds everything from storage, then restores the selection. The
        /// eligible list is reset first, so a failed load does not leave stale charges behind.
        /// </summary>
        private void RefreshAll()
        {
            IList selectedObjectsToReturn = new List<IPaymentAgreementWithData>();

            agreementsEligibleForPayment = new List<PaymentAgreementToProcess>();

            var selectedObjects = PaymentAgreementListWelvavelCtrl.SelectedObjects;

            // Clearing the control, its Objects and both lists ensures the reload starts from an
            // empty state instead of adding rows beside the old ones.
            PaymentAgreementListWelvavelCtrl.ClearObjects();
            PaymentAgreementListWelvavelCtrl.Objects = null;
            _currentList.Clear();
            _noBalanceList.Clear();

            PopulatePaymentAgreements();

            // Eligibility is recomputed from the reloaded rows, so the button count reflects any
            // payments made meanwhile.
            FilterPaymentAgreementsForEligibility();

            if (selectedObjects != null && selectedObjects.Count > 0)
            {
                foreach (IPaymentAgreementWithData listItem1 in selectedObjects)
                {
                    foreach (IPaymentAgreementWithData listItem2 in PaymentAgreementListWelvavelCtrl.Objects)
                    {
                        // The reloaded rows are new instances. Old and new are matched through
                        // IComparable.CompareTo, and each old row maps to at most one new row
                        // thanks to the break.
                        if (((IComparable)listItem1).CompareTo(listItem2) == 0)
                        {
                            selectedObjectsToReturn.Add(listItem2);
                            break;
                        }
                    }
                }
                PaymentAgreementListWelvavelCtrl.SelectedObjects = selectedObjectsToReturn;

            }
        }

        private void DoSwitchToMoreInformation()
        {

            int guarID = GetSelectedPmtAgreementRecordGuarId();
            if (guarID != 0)
            {
                // Only launched when a guarantor is selected. The two true flags are passed as
                // they stand.
                MoreInformationForm.Launch(guarID, true, true);
            }

        }

        private void SwitchToModule(string ModuleName, int guarId)
        {


            // Builds the argument by joining "/ID" and the id, so guarantor 42 becomes "/ID42".
            string sParams = "/ID" + guarId.ToString();
            RallatoLauncherFuncs.LaunchPelneroApp(ModuleName, sParams);

        }

        private void SwitchToModule(string ModuleName, string sParams)
        {
            RallatoLauncherFuncs.LaunchPelneroApp(ModuleName, sParams);
        }

        /// <summary>
        /// Dispatches on the display text of the clicked item. A case only matches if the item's
        /// Text, once cleaned, equals the case label exactly.
        /// </summary>
        private void HandleItemClick(string itemName)
        {
            Patient patient = null;
            string sParams;

            //remove the ellipses (...) so we can handle these as ID's
            string processedID = itemName.Replace("&", string.Empty);
            // After both replacements, "Cop&y to Clipboard" becomes "Copy to Clipboard" and
            // "&About Pelnero..." becomes "About Pelnero". Menu items, toolbar buttons and context
            // items with the same label therefore reach the same case.
            processedID = processedID.Replace("...", string.Empty);

            //see if there is a guarantor
            int guarId = GetSelectedPmtAgreementRecordGuarId();
            if (guarId != 0)
            {
                // A Patient is created only for a real guarantor. The Guarantor Notes and Send
                // Message cases do nothing when it stays null.
                patient = new Patient(guarId);
            }

            DateTime current = System.DateTime.Now;

            switch (processedID)
            {
                // Refresh rebuilds the rows and then updates the toolbar, because the restored
                // selection may be a different guarantor.
                case "Refresh":
                    Cursor.Current = Cursors.WaitCursor;
                    RefreshAll();
                    UpdateToolbarMenu();
                    Cursor.Current = Cursors.Default;
                    break;

                case "More Information":
                    DoSwitchToMoreInformation();
                    break;

                case "Billing / Payment Agreement Information":
                    ViewPaymentAgreementDialog();
                    break;

                case "Guarantor Notes":
                    if (patient != null)
                    {
                        LegacyFuncs.EditGuarNotes(this.Handle, IntPtr.Zero, patient.GuarantorId);
                    }
                    // The guarantor-note icon is refreshed right after the notes editor call, so a
                    // newly added note shows up at once.
                    GuarNote_Exited();
                    break;


                case "Copy to Clipboard":
                    Cursor.Current = Cursors.WaitCursor;
                    var selectedItem = PaymentAgreementListWelvavelCtrl.SelectedItem;
                    // Everything is selected so the export covers every row in the control.
                    // Afterwards the previously selected item is restored.
                    PaymentAgreementListWelvavelCtrl.SelectAll();
                    PaymentAgreementManagerExport export = new PaymentAgreementManagerExport(this.PaymentAgreementListWelvavelCtrl.ObjListView, this.PaymentAgreementListWelvavelCtrl.SelectedObjects);
                    Clipboard.SetText(export.ExportTo(PaymentAgreementManagerExport.ExportFormat.TabSeparated));
                    PaymentAgreementListWelvavelCtrl.SelectedItem = selectedItem;
                    Cursor.Current = Cursors.Default;
                    break;

                case "Hide Account":
                    Cursor.Current = Cursors.WaitCursor;
                    // Hiding is refused when every row is selected, so the list never ends up
                    // empty.
                    if (PaymentAgreementListWelvavelCtrl.SelectedObjects.Count == PaymentAgreementListWelvavelCtrl.GetItemCount())
                    {
                        MessageBox.Show("All rows have been selected to be hidden and this action cannot be performed. At least one row must be displayed.", "Payment Agreement Manager", MessageBoxButtons.OK);
                    }
                    else
                    {
                        foreach (var agreement in PaymentAgreementListWelvavelCtrl.SelectedObjects)
                        {
                            // The rows are also dropped from _noBalanceList. Otherwise switching
                            // the zero-balance filter off would bring hidden rows back. They stay
                            // hidden only until RefreshAll reloads from storage.
                            _noBalanceList.Remove((IPaymentAgreementWithData)agreement);
                        }
                        PaymentAgreementListWelvavelCtrl.RemoveObjects(PaymentAgreementListWelvavelCtrl.SelectedObjects);
                    }
                    Cursor.Current = Cursors.Default;
                    break;

                    case "Exit":
                    System.Windows.Forms.Application.Exit();
                    break;

                case "Chart":
                    SwitchToModule("Chart.exe", guarId);
                    break;

                case "Family File":
                    SwitchToModule("FamFile.exe", guarId);
                    break;

                case "Ledger":
                    SwitchToModule("Ledger.exe", guarId);
                    break;

                case "Appointments":
                    //this operation with the .exe name does NOT match the convention for the Pelnero Applications, Appointments is actually referenced as apptbook.exe
                    SwitchToModule("apptbook.exe", guarId);
                    break;

                case "Office Manager":
                    RallatoLauncherFuncs.LaunchPelneroApp("office.exe", "");
                    break;

                case "eDex":
                    // eDex is launched by module and guarantor, not by executable name.
                    RallatoLauncherFuncs.LaunchPelneroAppWithPatient(EPelneroModule.EDex, guarId);
                    break;

                case "BridaTo":
                    SwitchToModule("BridaTo.exe", guarId);
                    break;

                case "pelneRolink":
                    RallatoLauncherFuncs.LaunchPelneroLink();
                    break;

                case "Quick Letters":
                    SwitchToModule("query.exe", guarId);
                    break;

                case "Quick Labels":
                    // The quick-label call receives this window's handle and names this module as
                    // the caller.
                    LegacyFuncs.PrintQuickLabel(this.Handle, guarId, EPelneroModule.PaymentAgreementManager);
                    break;

                case "Send Message":
                    if (patient != null)
                    {
                        PatientSendEMail.SendPatientEMail(patient, EPelneroModule.PaymentAgreementManager, false, 0);
                    }
                    break;

                case "Continuing Care":
                    LegacyFuncs.CreateRecallDisplay(this.Handle, guarId);
                    break;

                case "Questionnaires":
                    sParams = string.Format("/ID{0}", guarId);
                    // Launched through LaunchPelneroFlagExit, so the questionnaire icon is
                    // refreshed when that process exits.
                    LaunchPelneroFlagExit("Questionaire_Exited", "Questionnaire.exe", sParams);
                    break;

                case "Health History":
                    sParams = string.Format("/ID{0}", guarId);
                    LaunchPelneroFlagExit("HealthHistory_Exited", "HealthHistory.exe", sParams);
                    break;

                case "Prescriptions":
                    // All three Rx steps need a real guarantor; with no selection nothing happens.
                    if (guarId > 0)
                    {
                        HealthHistoryAlerts.PopupAlertForm.LaunchAlertDlg(guarId, HealthHistoryAlerts.HHALERTLOCATION.Prescriptions);
                        LegacyFuncs.PopupPatientAlert(this.Handle, guarId, EPatientAlertDisplayAreas.Rx);
                        RxPatView.LaunchRxPatView(guarId);
                    }
                    break;

                case "Office Journal":
                    // Guarantor 42 gives "/K=DTXOJ/V=42"; without a guarantor only the first part
                    // is sent.
                    sParams = "/K=DTXOJ";
                    if (guarId > 0)
                    {
                        sParams += "/V=" + guarId.ToString();
                    }
                    RallatoLauncherFuncs.LaunchPelneroApp("Journal.exe", sParams);
                    break;

                case "Document Center":
                    // Only a launch with a guarantor is tracked for exit. Without one the module
                    // opens plainly, and no icon is refreshed afterwards.
                    if (guarId > 0)
                    {
                        sParams = "/ID" + guarId.ToString();
                        LaunchPelneroFlagExit("DocCenter_Exited", "Document.Center.exe", sParams);
                    }
                    else
                    {
                        sParams = string.Empty;
                        RallatoLauncherFuncs.LaunchPelneroApp("Document.Center.exe", sParams);
                    }
                    break;

                case "Patient Picture":
                    sParams = "/ID" + guarId.ToString();
                    RallatoLauncherFuncs.LaunchPelneroApp(EPelneroModuleExtensions.GetApplicationString(EPelneroModule.PatientPicture), sParams);
                    break;

                case "Patient Alerts":
                    LegacyFuncs.SetupPatientAlert(this.Handle, guarId);
                    break;

                case "Enter Payment":
                    // The row index is remembered before RefreshAll reorders or shrinks the list.
                    // If the list now has fewer rows, for example index 7 with 5 rows left, the
                    // view scrolls to row 0.
                    int curAgreementRowIdx = PaymentAgreementListWelvavelCtrl.SelectedIndex;
                    EnterPayment();
                    RefreshAll();
                    PaymentAgreementListWelvavelCtrl.EnsureVisible((PaymentAgreementListWelvavelCtrl.GetObjectCount() > curAgreementRowIdx) ? curAgreementRowIdx : 0);
                    break;

                case "Print":
                    // Opens the print preview only when the user holds the print right for payment
                    // agreements.
                    if (Password.CheckRights(Rallato.Common.Security.EPermission.PrintPmtAgreements,1))
                    {
                        listViewPrinter.PrintPreview();
                    }  
                    break;

                case "Chat with Support":
                    // The feature flag decides between the chat application and the online-support
                    // page.
                    if(FeatuerFlipperHelper.FeatureFlipperHelper.IsFeatureEnabled("PelneroChatAvailable"))
                    {                    
                        RallatoLauncherFuncs.LaunchPelneroApp("CXOneChatBot.exe", "YOUR_CHAT_APP_ID HelpMenu PaymentAgreementManager");
                    }
                    else
                    {
                        RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.onlineSupport);
                    }                
                    break;
                case "Remote Assistance":
                    RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.remoteAssist);
                    break;

                case "Enhancement Request":
                    RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.enhanceRequest);
                    break;


                case "Pelnero Help":
                    // The help topic depends on the business region: Canada gets its own topic and
                    // every other region gets the US one.
                    if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
                    {
                        ContextSensitiveHelpController.OpenHelp(HelpTopic.DorroNia_CanadaHelp);
                    }
                    else
                    {
                        ContextSensitiveHelpController.OpenHelp(HelpTopic.DorroNia_USHelp);
                    }
                    break;
                case "About Pelnero":
                    HelpAboutForm.Launch(this);
                    return;
                default:
                    break;
            }

            DateTime endtime = System.DateTime.Now;

            TimeSpan runtime = endtime.Subtract(current);
        }

        private void pelneroResourceCenterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.resourceCenter);
        }

        /// <summary>
        /// Sets enabled state and icon images from the selected guarantor. It runs at load, on each
        /// selection change and after Refresh.
        /// </summary>
        private void UpdateToolbarMenu()
        {
            bool gotID = false;

            //Look for default Guarantor
            sendMessageToolStripMenuItem.Enabled = true;
            QuestionnairesBtn.Enabled = true;
            questionnairesToolStripMenuItem.Enabled = true;

            int GuarId = GetSelectedPmtAgreementRecordGuarId();

            if (GuarId != 0)
            {
                gotID = true;
                // Loads the guarantor so each icon can show whether notes, Rx, a picture, alerts,
                // questionnaires, health history or documents exist.
                Patient curPatient = new Patient(GuarId);

                ChangeGuarNoteToolbarColor(curPatient.HasGuarantorNote);
                ChangePrescriptionToolbarColor(curPatient.HasRx);

                // Asks for a 22x22 picture to fit the toolbar button. When it is null,
                // ChangePatPictToolbarColor falls back to the default icon.
                Image img = curPatient.GetPatientPicture(22, 22, false);

                ChangePatPictToolbarColor(img);
                ChangePatAlertToolbarColor(curPatient.HasPatientAlert);
                ChangeQuestionaireToolbarColor(curPatient.HasQuestionnaire);
                ChangeHealthHistoryToolbarColor(curPatient.HasHealthHistoryItems, curPatient.HasCriticalHealthHistoryItems);

                ChangeDocumentToolbarColor(curPatient.HasDocumentCenterAttachments);
            }
            else
            {
                gotID = false;
            }

            //cool you got an id, everything will enable
            QuickLettersBtn.Enabled = gotID;
            QuickLabelsBtn.Enabled = gotID;
            ContinuingCareBtn.Enabled = gotID;
            PrescriptionsBtn.Enabled = gotID;
            PatientPictureBtn.Enabled = gotID;
            PatientAlertsBtn.Enabled = gotID;
            MoreInformationBtn.Enabled = gotID;

            GuarantorNoteBtn.Enabled = gotID;
            EnterPaymentBtn.Enabled = gotID;
            ViewPaymentAgreementBtn.Enabled = gotID;
            SendMessageBtn.Enabled = gotID;

            quickLetterToolStripMenuItem.Enabled = gotID;
            quickLabelsToolStripMenuItem.Enabled = gotID;
            continuingCareToolStripMenuItem.Enabled = gotID;
            rxToolStripMenuItem.Enabled = gotID;
            patientPictureToolStripMenuItem.Enabled = gotID;
            patientAlertsToolStripMenuItem.Enabled = gotID;
            moreInformationToolStripMenuItem.Enabled = gotID;
            guarantorNoteToolStripMenuItem.Enabled = gotID;
            enterPaymentToolStripMenuItem.Enabled = gotID;
            viewPaymentAgreementToolStripMenuItem.Enabled = gotID;
            sendMessageToolStripMenuItem.Enabled = gotID;

            //count the rows, if there are more than 1, lets enable the hide button
            if (PaymentAgreementListWelvavelCtrl.SelectedObjects.Count > 1)
            {
                hideAccountToolStripMenuItem.Enabled = true;
            }
            else
            {
                hideAccountToolStripMenuItem.Enabled = gotID;
            }


            //context menus
            quickLettersToolStripMenuItem.Enabled = gotID;
            quickLabelsToolStripMenuItem1.Enabled = gotID;
            continuingCareToolStripMenuItem1.Enabled = gotID;
            prescriptionsToolStripMenuItem.Enabled = gotID;
            patientPictureToolStripMenuItem1.Enabled = gotID;
            patientAlertsToolStripMenuItem1.Enabled = gotID;
            moreInformationToolStripMenuItem1.Enabled = gotID;
            guarantorNoteToolStripMenuItem1.Enabled = gotID;
            enterPaymentToolStripMenuItem1.Enabled = gotID;
            viewPaymentAgreementToolStripMenuItem1.Enabled = gotID;
            sendMessageToolStripMenuItem1.Enabled = gotID;

            //count the rows, if there are more than 1, lets enable the hide button
            if (PaymentAgreementListWelvavelCtrl.SelectedObjects.Count > 1)
            {
                hidePaymentAgreementToolStripMenuItem.Enabled = true;
            }
            else
            {
                hidePaymentAgreementToolStripMenuItem.Enabled = gotID;
            }
        }
        #endregion

        #region EVENTS

        /// <summary>
        /// The item's Text is the dispatch key, so changing a caption in the designer changes which
        /// case in HandleItemClick runs. Separators and other item types give an empty name, which
        /// falls through to the default case.
        /// </summary>
        private void HandleMenuButtonItem_Click(object sender, EventArgs e)
        {
            // switch the text of the menu item, or the tool tip of the toolbar,
            // to get the name we want to compare to
            string itemName = string.Empty;
            if (sender is ToolStripMenuItem)
            {
                itemName = (sender as ToolStripMenuItem).Text;
            }
            else if (sender is ToolStripButton)
            {
                itemName = (sender as ToolStripButton).Text;
            }
            HandleItemClick(itemName);
        }

        /// <summary>
        /// Starts a module as its own process and attaches one of the *_Exited handlers, chosen by
        /// name, so an icon can be refreshed when that process ends.
        /// </summary>
        [Obsolete("was copied from some dead code elsewhere")]
        private void LaunchPelneroFlagExit(string ExitEvent, string a_Application, string a_ParamString)
        {
            //Find out where the exe's are
            string eFileStr = RegFuncs.GetAppSettingsString("General", "Exepath", @"C:\Pelnero\");

            // The file name is built by plain concatenation, so the stored path must end with a
            // separator.
            if (eFileStr == null)
            {
                eFileStr = @"C:\Pelnero\";
            }

            try
            {
                System.Diagnostics.Process demoProcess = new System.Diagnostics.Process();

                //dynamically change the executable to open, as well as the possible parameters
                demoProcess.StartInfo.FileName = eFileStr + a_Application;
                demoProcess.StartInfo.Arguments = a_ParamString;
                demoProcess.StartInfo.WorkingDirectory = eFileStr;
                demoProcess.EnableRaisingEvents = true;

                // Exited is raised on this form's thread, so the handlers can update toolbar
                // images directly.
                demoProcess.SynchronizingObject = this;

                // An event name not listed here attaches no handler, and the process then starts
                // untracked.
                switch (ExitEvent)
                {
                    case "Rx_Exited":
                        demoProcess.Exited += new EventHandler(Rx_Exited);
                        break;

                    case "Questionaire_Exited":
                        demoProcess.Exited += new EventHandler(Questionaire_Exited);
                        break;

                    case "HealthHistory_Exited":
                        demoProcess.Exited += new EventHandler(HealthHistory_Exited);
                        break;

                    case "DocCenter_Exited":
                        demoProcess.Exited += new EventHandler(DocCenter_Exited);
                        break;
                }

                // The process starts only when the executable passes the signature check. Any
                // exception while setting up or starting is swallowed.
                if (CertificateChecker.EnsureFileIsProperlySigned(demoProcess.StartInfo.FileName, false))
                {
                    demoProcess.Start();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Called directly after the notes editor returns, not from a process exit.
        /// </summary>
        private void GuarNote_Exited()
        {
            //Look for default Guarantor

            int GuarId = GetSelectedPmtAgreementRecordGuarId();
            if (GuarId != 0)
            {
                Patient curPatient = new Patient(GuarId);
                // if it moved to a Yes from a No
                ChangeGuarNoteToolbarColor(curPatient.HasGuarantorNote);
            }
        }

        /// <summary>
        /// Uses the guarantor selected at exit time, which can differ from the one the module was
        /// started for.
        /// </summary>
        private void Rx_Exited(object sender, EventArgs e)
        {
            //Look for default Guarantor
            int GuarId = GetSelectedPmtAgreementRecordGuarId();
            if (GuarId != 0)
            {
                Patient curPatient = new Patient(GuarId);
                // if it moved to a Yes from a No
                ChangePrescriptionToolbarColor(curPatient.HasRx);
            }
        }

        private void Questionaire_Exited(object sender, EventArgs e)
        {   //Look for default Guarantor
            int GuarId = GetSelectedPmtAgreementRecordGuarId();
            if (GuarId != 0)
            {
                Patient curPatient = new Patient(GuarId);
                // if it moved to a Yes from a No
                ChangeQuestionaireToolbarColor(curPatient.HasQuestionnaire);
            }
        }

        private void HealthHistory_Exited(object sender, EventArgs e)
        {
            //Look for default Guarantor
            int GuarId = GetSelectedPmtAgreementRecordGuarId();
            if (GuarId != 0)
            {
                Patient curPatient = new Patient(GuarId);
                // if it moved to a Yes from a No
                ChangeHealthHistoryToolbarColor(curPatient.HasHealthHistoryItems, curPatient.HasCriticalHealthHistoryItems);
            }
        }

        /// <summary>
        /// Unlike the other exit handlers, this one does not check for guarantor 0 before building
        /// the Patient.
        /// </summary>
        private void DocCenter_Exited(object sender, EventArgs e)
        {   //Look for default Guarantor
            Patient curPatient = new Patient(GetSelectedPmtAgreementRecordGuarId());
            ChangeDocumentToolbarColor(curPatient.HasDocumentCenterAttachments);
        }

        private void ChangeDocumentToolbarColor(bool bHasDoc)
        {
            if (bHasDoc)
            {
                //show the patient selected docs
                DocumentCenterBtn.Image = ResourcePNG.doccntrPatSelDocs;
            }
            else
            {
                //no docs, show no docs
                DocumentCenterBtn.Image = ResourcePNG.doccntr;
            }
        }

        private void ChangePatAlertToolbarColor(bool bHasPatAlert)
        {
            if (bHasPatAlert)
            {
                PatientAlertsBtn.Image = ResourcePNG.palerty;
            }
            else
            {
                PatientAlertsBtn.Image = ResourcePNG.palertn;
            }
        }

        private void ChangePatPictToolbarColor(Image patImage)
        {
            if (patImage != null)
            {
                PatientPictureBtn.Image = patImage;
            }
            else
            {
                PatientPictureBtn.Image = ResourcePNG.patImage_22x22;
            }
        }

        private void ChangeQuestionaireToolbarColor(bool bHasQuestionaire)
        {
            if (bHasQuestionaire)
            {
                QuestionnairesBtn.Image = ResourcePNG.patq_clr;
            }
            else
            {
                QuestionnairesBtn.Image = ResourcePNG.patq;
            }
        }

        /// <summary>
        /// Three states are possible: a critical item, a non-critical item, or nothing at all. A
        /// critical item wins over a non-critical one.
        /// </summary>
        private void ChangeHealthHistoryToolbarColor(bool bHasHealthHistory, bool hasCriticalHealthHistoryItem)
        {
            if (bHasHealthHistory)
            {
                if (hasCriticalHealthHistoryItem)
                {
                    HealthHistoryBtn.Image = ResourcePNG.healthhist;
                    return;
                }

                HealthHistoryBtn.Image = ResourcePNG.healthhistY;

            }
            else
            {
                HealthHistoryBtn.Image = ResourcePNG.healthhistW;
            }
        }

        private void ChangePrescriptionToolbarColor(bool bHasRx)
        {
            if (bHasRx)
            {
                PrescriptionsBtn.Image = ResourcePNG.RX_has_perscriptions_22;
            }
            else
            {
                PrescriptionsBtn.Image = ResourcePNG.RX_no_perscriptions_22;
            }
        }

        private void ChangeGuarNoteToolbarColor(bool bHasGuarNote)
        {
            if (bHasGuarNote)
            {
                GuarantorNoteBtn.Image = ResourcePNG.Guarantor_Notes_col_22;
            }
            else
            {
                GuarantorNoteBtn.Image = ResourcePNG.Guarantor_Notes_bw_22;
            }
        }


        private void PaymentAgreementListWelvavelCtrl_SelectionChanged(object sender, EventArgs e)
        {
            UpdateToolbarMenu();
        }

        /// <summary>
        /// Only the foreground colour changes; the text comes from each column's aspect.
        /// </summary>
        private void PaymentAgreementListWelvavelCtrl_FormatCell(object sender, FormatCellEventArgs e)
        {
            if (e.ColumnIndex == this.AmtPastDueCol.Index)
            {
                if ((e.Model as IPaymentAgreementWithData).AmtPastDue > 0)
                {
                    e.SubItem.ForeColor = Color.Red;
                }                
            }
            else if (e.ColumnIndex == this.MissedPaymentsCol.Index)
            {
                if ((e.Model as IPaymentAgreementWithData).NumberofPaymentsMissed > 0)
                {
                    e.SubItem.ForeColor = Color.Red;
                }
            }
            else if (e.ColumnIndex == this.CreditCardExpirationColumn.Index)
            {
                // A card counts as expired when its date is on or before today minus one month. On
                // the 15th, a date on the 1st of the previous month turns red, while one in the
                // current month does not.
                if (DateTime.Compare((e.Model as IPaymentAgreementWithData).ExpirationDate, DateTime.Today.AddMonths(-1)) <= 0)
                {  //It expired at beginning of month
                    e.SubItem.ForeColor = Color.Red;
                }
            }
            else if (e.ColumnIndex == this.LastCreditCardPaymentStatusColumn.Index)
            {
                var rec = e.Model as PaymentAgreementWithDataRecord;
                // When no status exists for the agreement, ?.Status is null, which differs from
                // Success. Rows that were never processed are therefore shown in red too.
                if (lastCreditCardPaymentStatuses.FirstOrDefault(pa => pa.AgreementId == rec.AgreementId)?.Status != ProcessStatus.Success)
                {
                    e.SubItem.ForeColor = Color.Red;
                }
                else
                {
                    e.SubItem.ForeColor = Color.Green;
                }
            }
        }

          private void CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
        {
            // The status column is narrow, so its tooltip shows the full message text.
            if (e.ColumnIndex == this.LastCreditCardPaymentStatusColumn.Index)
            {
                e.Text = e.SubItem.Text;
            }
        }

        private void PaymentAgreementListWelvavelCtrl_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (PaymentAgreementListWelvavelCtrl.FocusedItem != null)
                {
                    // The context menu opens only when the right-click lands on the focused row.
                    // Clicks on empty space show nothing.
                    if (PaymentAgreementListWelvavelCtrl.FocusedItem.Bounds.Contains(e.Location))
                    {
                        this.contextMenuStrip1.Show(Cursor.Position);
                    }
                }
                
            }
        }

        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
          
                // The menu is closed before dispatching, so it does not stay open over dialogs or
                // launched modules.
                contextMenuStrip1.Hide();
                // The clicked item is passed as the sender, so HandleMenuButtonItem_Click reads
                // its Text just as it would for a menu click.
                this.HandleMenuButtonItem_Click(e.ClickedItem, e);
            

        }
        #endregion

        #region SAVE/RESTORE (ISettingsEngineAware)

        public SettingsArray GetSaveSettings()
        {
            SettingsArray arr = new SettingsArray();


            // Saves the form's window information under the same "PaymentAgreementManager" key
            // that LaunchPaymentAgreementManager reads at startup.
            arr.AddFormInfo(this, true, true);

            return arr;
        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            settings.ApplyFormInfo(this);
        }

        private void PaymentAgreementManager_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Writes the startup file on close; the next launch reapplies it through
            // ApplySettingFile.
            SettingsEngine.GenerateSettingFile(this, "PaymentAgreementManager", ESettingFileType.Startup);
        }

        #endregion

        private void SetNotesColumnsImageDisplay()
        {
            // use image
            PaymentAgreementListWelvavelCtrl.SmallImageList = this.imageList1;

            AgreementNotesFlagCol.ImageGetter = delegate (object x)
            {
                // Indices 1 and 0 refer to the NOTE.png and NO_NOTE.png entries in imageList1.
                return (((IPaymentAgreementWithData)x).HasAgreementNote) ? 1 : 0;
            };

            GuarantorNotesFlagCol.ImageGetter = delegate (object y)
            {
                return (((IPaymentAgreementWithData)y).HasGuarantorNote) ? 1 : 0;
            };
        }

        protected override void WndProc(ref Message m)
        {
            // A message registered by the program brings this window to the front. base.WndProc
            // still runs for every message.
            if (m.Msg == Program._RALLATO_BRINGPAYMENTAGREEMENTMANAGERTOFRONT_MSG)
            {
                this.Activate();
            }
            else
            {
                ConsumeRegisteredRALLATOMessages(ref m);
            }
            base.WndProc(ref m);
        }

        private void ConsumeRegisteredRALLATOMessages(ref Message msg)
        {
            // For these two registered messages, WParam carries the guarantor id. The icon changes
            // only if it matches the selected row.
            if (msg.Msg == _patientPictureMsg || msg.Msg == _patAlertMessage)
            {
                //see if it just launched aptPatWindow
                int GuarId = GetSelectedPmtAgreementRecordGuarId();

                if (GuarId != 0)
                {
                    // see if this refers to that active patient
                    if ((int)msg.WParam == GuarId)
                    {
                        //refresh
                        Patient curPatient = new Patient(GuarId);

                        if (msg.Msg == _patientPictureMsg)
                        {
                            //update the icon...
                            Image patientPhoto = curPatient.GetPatientPicture(22, 22, false);
                            ChangePatPictToolbarColor(patientPhoto);
                        }
                        else if (msg.Msg == _patAlertMessage)
                        {
                            // update the icon
                            ChangePatAlertToolbarColor(curPatient.HasPatientAlert);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the columns from the designer layout only when no saved settings were applied.
        /// </summary>
        private void PaymentAgreementListWelvavelCtrl_Load(object sender, EventArgs e)
        {
            if (!settingsApplied)
            {
                PaymentAgreementListWelvavelCtrl.RebuildColumns();
            }
        }

        /// <summary>
        /// CheckOnClick flips Checked before Click fires, so Checked already holds the new state
        /// here.
        /// </summary>
        private void hideAgreementsWithZeroBalancesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (hideAgreementsWithZeroBalancesToolStripMenuItem.Checked)
            {
                PaymentAgreementListWelvavelCtrl.RemoveObjects(_noBalanceList);
            }
            else
            {
                PaymentAgreementListWelvavelCtrl.AddObjects(_noBalanceList);
            }
            // Reorders _currentList after the change, so later eligibility checks and refreshes
            // see the filtered, sorted set.
            SortList();
        }

        private void processCardButton_Click(object sender, EventArgs e)
        {
            var controller = ShowCreditCardPaymentAgreementsToProcessController.Factory.Make();
            // Charges every eligible agreement and keeps the returned per-agreement statuses for
            // the status column.
            lastCreditCardPaymentStatuses = controller.Execute(agreementsEligibleForPayment);

            // The status column is made visible only now that there are results to show.
            LastCreditCardPaymentStatusColumn.IsVisible = true;
            PaymentAgreementListWelvavelCtrl.RebuildColumns();

            // Reloads balances from storage, so paid agreements drop out of the eligible count.
            RefreshAll();
        }
    }
}
