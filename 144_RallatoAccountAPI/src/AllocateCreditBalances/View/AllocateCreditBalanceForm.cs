/*
 * Shows one family's credit balances as patient-and-provider rows in welvavelControl1, where the
 * Adjustment column is edited, and a per-provider family summary in welvavelControl2 that can be
 * expanded below it. User actions become events such as PatientSelectedEvent, FifoEvent and
 * OKPostEvent, and public Set... methods push data back into the controls. The static Launch
 * methods create the view and an AllocateCreditBalancePresenter and call SetPresenter before
 * ShowDialog, so handlers are attached before Load and Shown run. The rows in welvavelControl1 are
 * the shared working set: the offsetting total is the sum of their Adjustment values, and OK/Post
 * is enabled only when some adjustment is nonzero and that total is zero. Group headers are
 * tracked across group rebuilds to decide when to re-sort, and the window position is saved on
 * close and restored on load.
 */
using Rallato.AccountAPI.AllocateCreditBalance.Models;
using Rallato.AccountAPI.AllocateCreditBalances.Interfaces;
using Rallato.AccountAPI.AllocateCreditBalances.Managers;
using Rallato.AccountAPI.AllocateCreditBalances.Models;
using Rallato.AccountAPI.AllocateCreditBalance.Presenter;
using Rallato.AccountAPI.Properties;
using Rallato.Common.Finance;
using Rallato.Controls.Welvavel;
using Rallato.Shared.Nondb;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.AccountAPI.AllocateCreditBalances.View
{
    public partial class AllocateCreditBalanceForm : Form, IAllocateCreditBalanceForm
    {

        /// <summary>
        /// Button positions and form sizes for the collapsed and expanded family provider section,
        /// set once in the constructor and swapped by ExpanderBtn_Click and the Shown handler.
        /// Collapsing moves the buttons up 230 pixels (706 to 476), matching the 230 pixel height
        /// difference between the two sizes (780 and 550).
        /// </summary>
        private readonly Point PostBtnCollapsedLocation;
        private readonly Point PostBtnExpandedLocation;
        private readonly Point CancelBtnCollapsedLocation;
        private readonly Point CancelBtnExpandedLocation;
        private readonly Size FormCollapsedSize;
        private readonly Size FormExpandedSize;
        /// <summary>
        /// Distinct, sorted group header keys from the most recent AboutToCreateGroups; patient
        /// names or provider ids depending on the grouping column.
        /// </summary>
        private List<string> _listOfAllheaders;
        /// <summary>
        /// Snapshot of _listOfAllheaders taken in AfterCreatingGroups while _initialLoad is set;
        /// GroupsMatchHeaders compares new headers against it.
        /// </summary>
        private List<string> _previousGroupHeaders;
        /// <summary>
        /// When true, the next AfterCreatingGroups takes a fresh header snapshot and re-sorts the
        /// list, then clears it. Set by the constructor, ResetInitialLoad and whenever the headers
        /// change.
        /// </summary>
        private bool _initialLoad;
        /// <summary>
        /// True only until the first AboutToCreateGroups, which uses it to force _initialLoad on
        /// for the first group build.
        /// </summary>
        private bool _initialProvLoad;
        /// <summary>
        /// Set by ClearAllAdjustmentsBtn_Click while it rewrites every row, so
        /// AmountChangedDelegate ignores values during that time.
        /// </summary>
        private bool _listViewChanging;

        private AllocateManager _allocateManager;
        /// <summary>
        /// Used by AddItemToProviderBalanceList to turn a provider id into its display text.
        /// </summary>
        ProvidersModel providers = new ProvidersModel();

        /// <summary>
        /// The events raised inside this constructor have no subscribers yet, because Launch
        /// attaches the presenter only after construction returns.
        /// </summary>
        public AllocateCreditBalanceForm(int patId)
        {
            InitializeComponent();
            _listOfAllheaders = new List<string>();
            _previousGroupHeaders = new List<string>();
            _initialLoad = true;
            _initialProvLoad = true;
            IsFamilyProviderBalanceCollapsed = true;
            PostBtnCollapsedLocation = new Point(779, 476);
            PostBtnExpandedLocation = new Point(779, 706);
            CancelBtnCollapsedLocation = new Point(865, 476);
            CancelBtnExpandedLocation = new Point(865, 706);
            FormCollapsedSize = new Size(954, 550);
            FormExpandedSize = new Size(954, 780);

            _allocateManager = new AllocateManager();
            // Every sort request on welvavelControl2 replaces its ListViewItemSorter with a
            // ProviderComparer in the requested order.
            welvavelControl2.PrimarySortColumn = olvColProviderid;
            welvavelControl2.CustomSorter = delegate (OLVColumn column, SortOrder order)
            {
                welvavelControl2.ListViewItemSorter = new ProviderComparer(order);
            };
            // Must run after InitializeComponent, because it replaces the CellEditKeyEngine the
            // designer assigned.
            SetupWelvavelControl1ToWorkLikeExcel();
            // Edited Adjustment cells are handed to AmountChangedDelegate, which validates the
            // text and recomputes the row's new values.
            olvColAdjustments.AspectPutter = new AspectPutterDelegate(AmountChangedDelegate);

            InactiveProviderToolTip.SetToolTip(selectInactiveBtn, "Select Inactive Providers");
            ArchivedPatientsToolTip.SetToolTip(selectArchivedBtn, "Select Archived Patients");
            GuarantorEstimateToolTip.SetToolTip(SystemHelpBtn, "*The Guarantor Estimate is the estimated guarantor portion of the provider balance, \n" +
                "  based on pending dental insurance claims");
            toolTip3.SetToolTip(HelpBtn, "Help");
            toolTip4.SetToolTip(setupBtn, "Setup");

            FamilyComboBox.Focus();
            FamilyComboBox.SelectAll();
            // The list is still empty here, so the box shows the zero total formatted with "N".
            FillTotalOffsettingAdjBox();

            // Nothing is selected yet, so the priority button starts disabled.
            UpdatePrioritySelectedItems();
        }

        /// <summary>
        /// Rows sort by patient, then provider. The money key engine, Enter and Tab row changes and
        /// double-click activation give spreadsheet-style editing, matching the hint labels beside
        /// the list.
        /// </summary>
        private void SetupWelvavelControl1ToWorkLikeExcel()
        {
            welvavelControl1.PrimarySortColumn = olvColPatName;
            welvavelControl1.SecondarySortColumn = olvColProvider;

            MoneyCellEditKeyEngine myEngine = new MoneyCellEditKeyEngine();
            welvavelControl1.CellEditKeyEngine = myEngine;
            welvavelControl1.CellEditEnterChangesRows = true;
            welvavelControl1.CellEditTabChangesRows = true;
            welvavelControl1.CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick;
        }

        /// <summary>
        /// Does nothing for patient id 0. The dialog result is discarded.
        /// </summary>
        public static void Launch(int patid)
        {
            if (patid != 0)
            {
                IProvidersModel providersModel = new ProvidersModel();
                IPatientsModel patientModels = new PatientsModel(patid);
                AllocateCreditBalanceForm theView = new AllocateCreditBalanceForm(patid);
                AllocateCreditBalancePresenter acbPresenter = new AllocateCreditBalancePresenter();
                acbPresenter.SetPresenter(patid, theView, providersModel, patientModels, new List<IAdjustmentModel>());
                theView.ShowDialog();
            }
        }

        /// <summary>
        /// Returns DialogResult.None when patientId is 0. With a parent window the dialog is owned
        /// by it and kept out of the taskbar; otherwise it is shown without an owner.
        /// </summary>
        public static DialogResult Launch(IWin32Window parent, int patientId)
        {
            DialogResult result = DialogResult.None;
            if (patientId != 0)
            {
                ProvidersModel providersModel = new ProvidersModel();
                PatientsModel patientModels = new PatientsModel(patientId);
                AllocateCreditBalanceForm theView = new AllocateCreditBalanceForm(patientId);
                AllocateCreditBalancePresenter acbPresenter = new AllocateCreditBalancePresenter();
                acbPresenter.SetPresenter(patientId, theView, providersModel, patientModels, new List<IAdjustmentModel>());
                if (parent != null)
                {
                    theView.ShowInTaskbar = false;
                    result = theView.ShowDialog(parent);
                }
                else
                {
                    result = theView.ShowDialog();

                }
            }

            return result;

        }

        /// <summary>
        /// The GuarId of the first deleted adjustment serves as the patient id, and the whole list
        /// is handed to the presenter with the FifoToProvider allocation type. An empty list shows
        /// nothing.
        /// </summary>
        public static void Launch(List<IAdjustmentModel> deletedAdjustments)
        {
            if (deletedAdjustments.Count > 0)
            {
                int patId = deletedAdjustments[0].GuarId;
                IProvidersModel providersModel = new ProvidersModel();
                IPatientsModel patientModels = new PatientsModel(patId);
                AllocateCreditBalanceForm theView = new AllocateCreditBalanceForm(patId);
                AllocateCreditBalancePresenter acbPresenter = new AllocateCreditBalancePresenter();
                acbPresenter.SetPresenter(patId, theView, providersModel, patientModels, deletedAdjustments, EPaymentAllocationType.FifoToProvider);
                theView.ShowDialog();
            }
        }

        /// <summary>
        /// Passes both the new index and the displayed text to the presenter.
        /// </summary>
        private void FamilyComboBox_SelectedIndexChanged(object sender,
           EventArgs e)
        {
            if (PatientSelectedEvent != null)
            {
                PatientSelectedEvent(FamilyComboBox.SelectedIndex,
                    FamilyComboBox.Text);
            }
        }

        /// <summary>
        /// Clears the highlight that marks the allocation method last applied; manual edits and
        /// Clear All also call it, so a highlight only stands while no manual change has followed.
        /// </summary>
        private void DeSelectButtons()
        {
            GuarantorEstimateBtn.BackColor = SystemColors.Control;
            FifoBtn.BackColor = SystemColors.Control;
            PriorityToSelectedItemBtn.BackColor = SystemColors.Control;
        }

        private void HighlightButton(Button buttonToHighlight)
        {
            buttonToHighlight.BackColor = SystemColors.ActiveCaption;
        }

        /// <summary>
        /// The highlight is applied after the event, so a DeSelectButtons run during the event
        /// handling, for example through resetAllocationButtons, cannot remove it.
        /// </summary>
        private void GuarantorEstimateBtn_Click(object sender, EventArgs e)
        {
            GuarantorEstimateEvent?.Invoke();

            DeSelectButtons();
            HighlightButton(GuarantorEstimateBtn);
        }

        private void FifoBtn_Click(object sender, EventArgs e)
        {
            FifoEvent?.Invoke();

            DeSelectButtons();
            HighlightButton(FifoBtn);
        }

        private void PriorityToSelectedItemBtn_Click(object sender, EventArgs e)
        {
            PriorityToSelectedItemEvent?.Invoke();

            DeSelectButtons();
            HighlightButton(PriorityToSelectedItemBtn);
        }

        /// <summary>
        /// The new selection is every archived row plus whatever was already selected; for example
        /// with rows A (archived), B and C and B selected, A and B end up selected.
        /// </summary>
        private void SelectArchivedBtn_Click(object sender,
           EventArgs e)
        {
            IList preSelectedItems = welvavelControl1.SelectedObjects;
            List<IFillListView> fillListViewList = new List<IFillListView>();
            foreach (IFillListView item in welvavelControl1.Objects)
            {
                if (item.IsPatientArchived)
                {
                    fillListViewList.Add(item);
                }

            }

            foreach (IFillListView item in preSelectedItems)
            {
                fillListViewList.Add(item);
            }

            welvavelControl1.SelectedObjects = fillListViewList;
        }

        /// <summary>
        /// Same as the archived selection, but adds rows with inactive providers.
        /// </summary>
        private void SelectInactiveBtn_Click(object sender,
           EventArgs e)
        {
            IList preSelectedItems = welvavelControl1.SelectedObjects;
            List<IFillListView> fillListViewList = new List<IFillListView>();
            foreach (IFillListView item in welvavelControl1.Objects)
            {
                if (item.Inactive)
                {
                    fillListViewList.Add(item);
                }
            }

            foreach (IFillListView item in preSelectedItems)
            {
                fillListViewList.Add(item);
            }

            welvavelControl1.SelectedObjects = fillListViewList;
        }

        /// <summary>
        /// The box is disabled, so only code writes such as FillTotalOffsettingAdjBox can change
        /// its text and raise this.
        /// </summary>
        private void TextBoxOffsettingAdjTotal_TextChanged(object sender, EventArgs e)
        {
            if (OffsettingAdjTotalChangedEvent != null)
            {
                OffsettingAdjTotalChangedEvent(TextBoxOffsettingAdjTotal.Text);
            }
        }

        private void SetupBtn_Click(object sender,
           EventArgs e)
        {
            // Unlike the other events, SetupEvent passes the form as sender.
            SetupEvent?.Invoke(this, EventArgs.Empty);
        }

        private void HelpBtn_Click(object sender,
           EventArgs e)
        {
            HelpEvent?.Invoke();
        }

        private void CancelBtn_Click(object sender,
           EventArgs e)
        {
            // Closing runs AllocateCreditBalanceForm_FormClosing, which saves the window position.
            Close();
        }

        private void OKPostBtn_Click(object sender,
           EventArgs e)
        {
            // The button is only enabled through SetOkPostButton, so this fires only after that
            // method's conditions were met.
            OKPostEvent?.Invoke();
        }

        private void ClearAllAdjustmentsBtn_Click(object sender,
           EventArgs e)
        {
            // Asks for confirmation; anything other than OK leaves every row untouched.
            DialogResult authorize = MessageBox.Show("All of the amounts in the Adjustment\n" + "column will become 0.00.\n\n" +
               "Continue?", "Pelnero Dental Systems",
               MessageBoxButtons.OKCancel,
               MessageBoxIcon.Exclamation);
            if (authorize == DialogResult.OK)
            {
                // Every row is reset to adjustment 0.00 with its new balance and new estimate
                // equal to the current ones, then the list is rebuilt. The flag is cleared before
                // ClearAllAdjustmentsEvent so later edits are processed normally.
                _listViewChanging = true;
                DeSelectButtons();

                foreach (IFillListView item in welvavelControl1.Objects)
                {
                    item.Adjustment = 0.00m;
                    item.NewBalance = item.Balance;

                    item.NewGuarEst = item.GuarEst;
                }
                welvavelControl1.BuildList();
                _listViewChanging = false;
                ClearAllAdjustmentsEvent?.Invoke();
            }
        }

        /// <summary>
        /// Receives each edited Adjustment value. Nothing happens during Clear All or for null
        /// input, and invalid text keeps the previous adjustment. Example: Balance -50.00, GuarEst
        /// -20.00, typed "30" gives Adjustment 30.00, NewBalance -20.00 and NewGuarEst 10.00. The
        /// offsetting total is not recomputed here; ListViewChangedEvent lets the presenter react.
        /// </summary>
        private void AmountChangedDelegate(object rowObject, object newValue)
        {
            if (!_listViewChanging && rowObject != null && newValue != null)
            {
                ((IFillListView)rowObject).Adjustment = ValidatePayAmount(newValue.ToString(), ((IFillListView)rowObject).Adjustment);
                ((IFillListView)rowObject).NewBalance = ((IFillListView)rowObject).Balance +
                                                        ((IFillListView)
                                                            rowObject).Adjustment;

                ((IFillListView)rowObject).NewGuarEst =
                    ((IFillListView)rowObject).GuarEst +
                    ((IFillListView)rowObject).Adjustment;

                DeSelectButtons();

                ListViewChangedEvent?.Invoke();
            }
        }

        /// <summary>
        /// Items are appended to whatever the box already holds. Setting SelectedIndex raises
        /// SelectedIndexChanged and so PatientSelectedEvent; any exception, such as an index out of
        /// range, is written to the console and swallowed.
        /// </summary>
        public void SetPatientComboBox(int selectedPatientIndex, string[] patientsDisplayString)
        {
            try
            {
                FamilyComboBox.Items.AddRange(patientsDisplayString);
                FamilyComboBox.SelectedIndex = selectedPatientIndex;
                FamilyComboBox.SelectedText = FamilyComboBox.GetItemText(FamilyComboBox.SelectedItem);
            }
            catch (Exception ex)
            {
                Console.WriteLine(@"[E] " + ex.Message + @" ");

            }
        }

        /// <summary>
        /// Replaces all rows and shows the totals with the "N" format, for example 1234.5 as
        /// "1,234.50" under an English culture, then refreshes which buttons can be used.
        /// </summary>
        public void SetCreditBalanceWelvavelControl(List<IFillListView> list, decimal totalBalance, decimal totalGuarEst)
        {
            welvavelControl1.SetObjects(list);

            TextBoxBalance.Text = totalBalance.ToString("N");
            TextBoxGuarEst.Text = totalGuarEst.ToString("N");

            EnableFifoAndGuraEstButtons(totalBalance, totalGuarEst);
            EnableTheSelectButtons();
        }

        /// <summary>
        /// FIFO needs a nonzero total balance and the guarantor estimate method a nonzero total
        /// estimate.
        /// </summary>
        private void EnableFifoAndGuraEstButtons(decimal totalBalance, decimal totalGuarEst)
        {
            FifoBtn.Enabled = totalBalance != 0;
            GuarantorEstimateBtn.Enabled = totalGuarEst != 0;
        }

        /// <summary>
        /// AddTotalsFromList must run first so providers found only in welvavelControl1 rows also
        /// get summary rows. The family balance is summed from the incoming list only, so such
        /// added providers are not part of it.
        /// </summary>
        public void SetFamilyProviderBalancesWelvavelControl(List<IFillListView> list)
        {
            List<IFillListView> newList = AddTotalsFromList(list);
            CalculateNewBalanceForProviderList(newList);
            welvavelControl2.SetObjects(newList);
            SetFamilyBalanceControl(list);
        }

        private void SetFamilyBalanceControl(List<IFillListView> providerList)
        {
            decimal familyBalance = 0;
            foreach (IFillListView fillListView in providerList)
            {
                familyBalance += fillListView.Balance;
            }
            TextBoxFamBalance.Text = familyBalance.ToString("N");
        }

        /// <summary>
        /// Zeroes every provider's adjustment, then adds each row's adjustment to the provider with
        /// the same id (case-sensitive) and sets that provider's NewBalance. Example: provider P1
        /// balance -100.00 with rows adjusting 30.00 and 20.00 gives Adjustment 50.00 and
        /// NewBalance -50.00. Providers with no matching row keep adjustment 0 and their previous
        /// NewBalance.
        /// </summary>
        private void CalculateNewBalanceForProviderList(List<IFillListView> providerList)
        {
            foreach (IFillListView fillListView in providerList)
            {
                fillListView.Adjustment = 0M;
            }

            foreach (IFillListView listItem in welvavelControl1.Objects)
            {
                foreach (IFillListView fvListItem in providerList.Where(fvListItem => string.Compare(listItem.ProviderId,
                   fvListItem.ProviderId, false, CultureInfo.CurrentCulture) == 0))
                {
                    fvListItem.Adjustment += listItem.Adjustment;
                    fvListItem.NewBalance = fvListItem.Balance + fvListItem.Adjustment;
                    break;
                }
            }
        }

        /// <summary>
        /// Starts from a copy of the incoming provider list and appends one entry per provider id
        /// that appears in welvavelControl1 but not yet in the list. Because retList grows as
        /// entries are appended, a second row with the same new id finds the earlier copy, so each
        /// id is added once.
        /// </summary>
        private List<IFillListView> AddTotalsFromList(List<IFillListView> sourceList)
        {
            List<IFillListView> retList = new List<IFillListView>();

            foreach (IFillListView fillListView in sourceList)
            {
                retList.Add(fillListView);
            }

            bool itemFound = false;
            foreach (IFillListView viewItem in welvavelControl1.Objects)
            {
                itemFound = false;
                foreach (IFillListView listItem in retList)
                {
                    if (string.Compare(viewItem.ProviderId, listItem.ProviderId, false, CultureInfo.CurrentCulture) == 0)
                    {
                        itemFound = true;
                        break;
                    }
                }

                if (!itemFound)
                {
                    // The copy is added so that welvavelControl2 does not share a row object with
                    // welvavelControl1.
                    CreditBalanceModel newProvItem = CreditBalanceModel.Copy(viewItem);
                    retList.Add(newProvItem);
                }
            }

            return retList;
        }

        /// <summary>
        /// Each select button is enabled only when at least one row qualifies for it.
        /// </summary>
        private void EnableTheSelectButtons()
        {
            EnableSelectInactiveButton();
            EnableSelectArchivedButton();
        }

        private void EnableSelectInactiveButton()
        {
            bool enable = false;
            foreach (IFillListView item in welvavelControl1.Objects)
            {
                if (item.Inactive)
                {
                    enable = true;
                    break;
                }
            }

            selectInactiveBtn.Enabled = enable;
        }

        private void EnableSelectArchivedButton()
        {
            bool enable = false;
            foreach (IFillListView item in welvavelControl1.Objects)
            {
                if (item.IsPatientArchived)
                {
                    enable = true;
                    break;
                }
            }

            selectArchivedBtn.Enabled = enable;
        }

        /// <summary>
        /// The presenter reads the selection through this for the priority allocation.
        /// </summary>
        public IList GetSelectedCreditBalanceItems()
        {
            return welvavelControl1.SelectedObjects;
        }

        /// <summary>
        /// Text that does not parse leaves the button as it is. The "N" formatted total parses
        /// back, since decimal.TryParse accepts group separators. Example: "0.00" with no
        /// adjustments, or "5.00", disables the button and shows the error icon; "0.00" with
        /// adjustments of +30 and -30 enables it.
        /// </summary>
        public void SetOkPostButton(string amount)
        {
            if (Decimal.TryParse(amount, out var result))
            {
                if (HaveAdjustmentsBeenAdded() == false || result.Equals(new decimal(0)) == false)
                {
                    OkPostErrorProvider.SetError(OKPostBtn, "Adjustment amounts must be entered and the Offsetting Adjustments Total must be 0.00.");
                    OKPostBtn.Enabled = false;
                }
                else
                {
                    OkPostErrorProvider.Clear();
                    OKPostBtn.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Empty text means 0.00. Text that fails to parse, or lies outside plus or minus
        /// 9,999,999.99, returns the previous amount; for example "12345678" keeps the old value.
        /// Parsing uses the current culture.
        /// </summary>
        private decimal ValidatePayAmount(string inValue, decimal orgPmtAmt)
        {
            decimal retVal;

            try
            {
                retVal = inValue.Length == 0 ? 0.00m : decimal.Parse(inValue);
                if (retVal > 9999999.99m || retVal < -9999999.99m)
                {
                    retVal = orgPmtAmt;
                }
            }
            catch
            {
                retVal = orgPmtAmt;
            }

            return retVal;
        }

        /// <summary>
        /// Sums the row adjustments and shows the result; for example adjustments 30.00 and -30.00
        /// show "0.00". The event is raised directly as well as through the box's TextChanged
        /// handler.
        /// </summary>
        public void FillTotalOffsettingAdjBox()
        {
            decimal balance = GetTotalAdjustmentAmount();
            TextBoxOffsettingAdjTotal.Text = balance.ToString("N");

            if (OffsettingAdjTotalChangedEvent != null)
            {
                OffsettingAdjTotalChangedEvent(TextBoxOffsettingAdjTotal.Text);
            }
        }

        /// <summary>
        /// Returns 0 when the list has no objects collection.
        /// </summary>
        private decimal GetTotalAdjustmentAmount()
        {
            decimal totalAmount = 0;

            if (welvavelControl1.Objects != null)
            {
                foreach (CreditBalanceModel credBal in welvavelControl1.Objects)
                {
                    totalAmount += credBal.Adjustment;
                }
            }

            return totalAmount;
        }

        /// <summary>
        /// Builds the distinct, sorted header keys for the grouping column before groups are made,
        /// and sets a re-sort when they differ from the last snapshot.
        /// </summary>
        private void welvavelControl1_AboutToCreateGroups(object sender, CreateGroupsEventArgs e)
        {
            List<object> listGroups = new List<object>();
            List<string> listGroupKeys = new List<string>();
            List<string> listGroupsNoArchNoInact = new List<string>();
            List<string> listGroupsNameBalances = new List<string>();
            List<string> listGroupsImagesNab = new List<string>();
            List<string> listFooters = new List<string>();

            _listOfAllheaders = new List<string>();
            
            foreach (IFillListView item in welvavelControl1.Objects)
            {
                if (string.Compare("PatientName",
                    e.Parameters.GroupByColumn.AspectName, false, CultureInfo.CurrentCulture) == 0)
                {
                    _listOfAllheaders.Add(item.PatientName);
                }
                else
                {
                    _listOfAllheaders.Add(item.ProviderId);
                }
            }

            // After sorting, duplicates are adjacent; walking from the end lets RemoveAt work
            // without shifting unvisited entries. Example: Bob, Ann, Bob sorts to Ann, Bob, Bob
            // and ends as Ann, Bob.
            _listOfAllheaders.Sort();
            int i = 0;
            for (i = _listOfAllheaders.Count - 1; i >= 1; i--)
            {
                if (string.Compare(_listOfAllheaders[i], _listOfAllheaders[i - 1], false, CultureInfo.CurrentCulture) == 0)
                {
                    _listOfAllheaders.RemoveAt(i);
                }
            }

            // A changed set of headers, such as a newly added patient, makes the next
            // AfterCreatingGroups snapshot and re-sort.
            if (!GroupsMatchHeaders(_listOfAllheaders))
            {
                ResetInitialLoad();
            }

            //add header and footer to start of lists for the fake group that is in by it's self and ignores sorting
            listGroupKeys.Add("");
            listGroupsNoArchNoInact.Add("");
            listGroupsNameBalances.Add("");
            listFooters.Add("");
            listGroupsImagesNab.Add("");
            
            // Each header gets an entry in every parallel list, keeping them index-aligned after
            // the leading empty entries.
            foreach (string item in _listOfAllheaders)
            {
                listGroups.Add(item);
                listGroupKeys.Add(item);
                listGroupsNoArchNoInact.Add(item);
                listGroupsNameBalances.Add("");
                listGroupsImagesNab.Add("");
                // Each real group gets an "Add Provider" footer. Clicking it arrives in
                // welvavelControl1_GroupTaskClicked with the group header as the name.
                listFooters.Add("Add Provider");
            }

            olvColPatName.MakeGroupies(listGroups.ToArray(), listGroupsNoArchNoInact.ToArray(), listGroupsNameBalances.ToArray(), listGroupsImagesNab.ToArray(), listFooters.ToArray());
            // On the very first group build the snapshot and sort are forced even when
            // GroupsMatchHeaders found no change, as it does when both header lists are empty.
            if (_initialProvLoad)
            {
                _initialProvLoad = false;
                _initialLoad = true;
            }
        }

        /// <summary>
        /// True when both lists have the same count and every previous header appears in the new
        /// list. Both lists hold distinct entries, so this means the same set. Example: previous
        /// Ann, Bob and new Ann, Cal gives false.
        /// </summary>
        private bool GroupsMatchHeaders(List<string> listOfAllheaders)
        {
            bool retVal = true;

            if (_previousGroupHeaders.Count != listOfAllheaders.Count)
            {
                retVal = false;
            }

            if (retVal)
            {
                _previousGroupHeaders.Sort();
                foreach (string prevItem in _previousGroupHeaders)
                {
                    bool prevMatchFound = false;
                    foreach (string newItem in listOfAllheaders)
                    {
                        if (string.Compare(prevItem, newItem, false, CultureInfo.CurrentCulture) == 0)
                        {
                            prevMatchFound = true;
                        }
                    }
                    if (!prevMatchFound)
                    {
                        retVal = false;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Forces a header snapshot and re-sort on the next group build.
        /// </summary>
        public void ResetInitialLoad()
        {
            _initialLoad = true;
        }

        /// <summary>
        /// Handles the group footer click. When the list is sorted by patient name, the header
        /// names a patient: the first row with that name supplies the patient id, and
        /// _allocateManager.SelectProvider supplies a provider id; an empty provider id cancels.
        /// When sorted by provider, the header text goes straight to AddNewPayment. The wait cursor
        /// is shown while this runs.
        /// </summary>
        private void welvavelControl1_GroupTaskClicked(object sender, GroupTaskClickedEventArgs e)
        {
            int addPatId = 0;
            string selectedProvId = string.Empty;

            string addName = e.Group.Header;
            Cursor dfltCursor = Cursor.Current;
            Cursor = Cursors.WaitCursor;

            bool nameSort = true;
            if (string.Compare("ProvIdString",
                welvavelControl1.PrimarySortColumn.AspectName, false, CultureInfo.CurrentCulture) == 0)
            {
                nameSort = false;
            }

            if (nameSort)
            {
                IFillListView patitem = FindPatientByName(addName);
                if (patitem != null)
                {
                    addPatId = patitem.PatientId;
                    selectedProvId = _allocateManager.SelectProvider();
                }
            }

            if (((nameSort && (selectedProvId.Length > 0)) ||
               (!nameSort && (addName.Length > 0))))
            {
                AddNewPayment(selectedProvId, addPatId, addName);
            }

            Cursor = dfltCursor;
        }

        /// <summary>
        /// True when any row matches both the patient id and the provider id (case-sensitive).
        /// </summary>
        public bool IsProviderInList(string provId, int patId)
        {
            bool foundItem = false;
            foreach (IFillListView listItem in welvavelControl1.Objects)
            {
                if (listItem.PatientId == patId && string.Compare(listItem.ProviderId, provId, false, CultureInfo.CurrentCulture) == 0)
                {
                    foundItem = true;
                }
            }

            return foundItem;
        }

        /// <summary>
        /// A patient and provider pair already in the list is ignored. Otherwise the new row is
        /// added, selected, scrolled into view and its Adjustment cell opened for editing, so the
        /// amount can be typed straight away.
        /// </summary>
        public void AddNewPayment(string provId, int patId, string patName)
        {
            if (!IsProviderInList(provId, patId))
            {
                CreditBalanceModel newNab = AddItemToProviderBalanceList(provId, patId, patName);
                EnableTheSelectButtons();
                ListViewChangedEvent?.Invoke();
                welvavelControl1.SelectedObject = newNab;
                welvavelControl1.SelectedItem?.ListView.EnsureVisible(welvavelControl1.SelectedIndex);
                welvavelControl1.EditSubItem(welvavelControl1.SelectedItem, olvColAdjustments.Index);
            }
        }

        /// <summary>
        /// The new row carries only the patient, the provider, the provider's display text and the
        /// adjustment; its other values keep the model's defaults.
        /// </summary>
        private CreditBalanceModel AddItemToProviderBalanceList(string provId, int patId, string patName, decimal adjustment = 0m)
        {
            CreditBalanceModel newNab = new CreditBalanceModel();
            newNab.PatientName = patName;
            newNab.ProviderId = provId;
            newNab.ProvIdString = providers.GetProviderDisplayByProviderId(provId);
            newNab.PatientId = patId;
            newNab.Adjustment = adjustment;
            welvavelControl1.AddObject(newNab);
            return newNab;
        }

        /// <summary>
        /// Returns the first row whose patient name matches exactly, or null; if two patients share
        /// a name, the first row found wins.
        /// </summary>
        private IFillListView FindPatientByName(string patName)
        {
            IFillListView item = null;
            foreach (IFillListView listItem in welvavelControl1.Objects)
            {
                if (string.Compare(listItem.PatientName, patName, false, CultureInfo.CurrentCulture) == 0)
                {
                    item = listItem;
                    break;
                }
            }

            return item;
        }

        /// <summary>
        /// The flag is cleared before sorting, so a group rebuild that the sort may start does not
        /// take this branch again.
        /// </summary>
        private void welvavelControl1_AfterCreatingGroups(object sender, CreateGroupsEventArgs e)
        {
            if (_initialLoad)
            {
                _initialLoad = false;
                _previousGroupHeaders.Clear();
                foreach (string newItem in _listOfAllheaders)
                {
                    _previousGroupHeaders.Add(newItem);
                }
                welvavelControl1.Sort(e.Parameters.GroupByColumn.Text);
            }

            e.Canceled = false;
        }

        /// <summary>
        /// True as soon as one row has a nonzero adjustment; false for an empty list or a missing
        /// objects collection.
        /// </summary>
        private bool HaveAdjustmentsBeenAdded()
        {
            bool retVal = false;
            if (welvavelControl1.Objects != null)
            {
                foreach (IFillListView item in welvavelControl1.Objects)
                {
                    if (item.Adjustment != 0.00m)
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Raised by the form's controls; the presenter subscribes through SetPresenter.
        /// </summary>
        public event PatientSelectedDelegate PatientSelectedEvent;
        public event GuarantorEstimateDelegate GuarantorEstimateEvent;
        public event FifoDelegate FifoEvent;
        public event PriorityToSelectedItemDelegate PriorityToSelectedItemEvent;
        public event HelpDelegate HelpEvent;
        public event OKPostDelegate OKPostEvent;
        public event ClearAllAdjustmentsDelegate ClearAllAdjustmentsEvent;
        public event ListViewChangedDelegate ListViewChangedEvent;
        public event OffsettingAdjTotalChangedDelegate OffsettingAdjTotalChangedEvent;
        public event ItemSelectionChangedDelegate ItemSelectionChangedEvent;

        public event EventHandler SetupEvent;

        /// <summary>
        /// Every time the form is shown it starts collapsed with OK/Post disabled, then FormShown
        /// lets the presenter continue.
        /// </summary>
        private void AllocateCreditBalanceForm_Shown(object sender, EventArgs e)
        {
            SetOkPostButton("0.00");
            ExpanderBtn.Image = Resources.DetailsExpanded;
            OKPostBtn.Location = PostBtnCollapsedLocation;
            CancelBtn.Location = CancelBtnCollapsedLocation;
            welvavelControl2.Visible = false;
            Size = FormCollapsedSize;
            FormShown?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The list is new, but its items are the grid's own row objects, so changing them changes
        /// the rows.
        /// </summary>
        public List<IFillListView> GetListValues()
        {
            List<IFillListView> returnList = new List<IFillListView>();
            foreach (IFillListView item in welvavelControl1.Objects)
            {
                returnList.Add(item);
            }

            return returnList;
        }

        public event EventHandler FormShown;


        /// <summary>
        /// Starts true in the constructor and is flipped by ExpanderBtn_Click.
        /// </summary>
        public bool IsFamilyProviderBalanceCollapsed { get; set; }

        /// <summary>
        /// Reads and writes the value in the date picker.
        /// </summary>
        public DateTime AdjustmentDate
        {
            get
            {

                return dateTimePicker1.Value;
            }
            set { dateTimePicker1.Value = value; }
        }
        /// <summary>
        /// Forwards selection changes without arguments; the presenter reads the selection itself.
        /// </summary>
        private void welvavelControl1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            ItemSelectionChangedEvent?.Invoke();
        }

        /// <summary>
        /// Clears the method highlight and re-checks whether the priority button can be used.
        /// </summary>
        public void resetAllocationButtons()
        {
            DeSelectButtons();
            UpdatePrioritySelectedItems();
        }

        public void UpdatePrioritySelectedItems()
        {
            // Priority allocation needs at least one selected row.
            PriorityToSelectedItemBtn.Enabled = welvavelControl1.SelectedObjects.Count > 0;
        }

        /// <summary>
        /// Toggles between the two layouts; the expanded one shows welvavelControl2 and moves
        /// OK/Post and Cancel below it.
        /// </summary>
        private void ExpanderBtn_Click(object sender, EventArgs e)
        {
            if (IsFamilyProviderBalanceCollapsed)
            {
                ExpanderBtn.Image = Resources.DetailsCollapse;
                OKPostBtn.Location = PostBtnExpandedLocation;
                CancelBtn.Location = CancelBtnExpandedLocation;
                welvavelControl2.Visible = true;
                Size = FormExpandedSize;
                IsFamilyProviderBalanceCollapsed = false;
            }
            else
            {
                ExpanderBtn.Image = Resources.DetailsExpanded;
                OKPostBtn.Location = PostBtnCollapsedLocation;
                CancelBtn.Location = CancelBtnCollapsedLocation;
                welvavelControl2.Visible = false;
                Size = FormCollapsedSize;
                IsFamilyProviderBalanceCollapsed = true;
            }
        }

        /// <summary>
        /// Both branches order groups with AllocateBalanceProviderComparer; when grouped by patient
        /// name, rows inside a group are ordered by ProviderComparer in the secondary sort order.
        /// Other columns keep the control's default comparers.
        /// </summary>
        private void welvavelControl1_BeforeCreatingGroups(object sender, CreateGroupsEventArgs e)
        {
            //This sets up sorting when all users select the same primary sort.
            if (e.Parameters.PrimarySort.AspectName == "ProvIdString")
            {
                e.Parameters.GroupComparer = new AllocateBalanceProviderComparer(e.Parameters.PrimarySortOrder);
            }

            if (e.Parameters.PrimarySort.AspectName == "PatientName")
            {
                e.Parameters.GroupComparer = new AllocateBalanceProviderComparer(e.Parameters.PrimarySortOrder);
                e.Parameters.ItemComparer = new ProviderComparer(e.Parameters.SecondarySortOrder);
            }
        }

        /// <summary>
        /// Only the provider column gets a custom group comparer here.
        /// </summary>
        private void welvavelControl2_BeforeCreatingGroups(object sender, CreateGroupsEventArgs e)
        {
            //This sets up sorting when all users select the same primary sort.
            if (e.Parameters.PrimarySort.AspectName == "ProvIdString")
            {
                e.Parameters.GroupComparer = new AllocateBalanceProviderComparer(e.Parameters.PrimarySortOrder);
            }
        }

        /// <summary>
        /// Reads the saved "x,y" position, defaulting to "0,0"; the stored text must hold two
        /// comma-separated integers. The form goes there only if one of its four corners lies on
        /// some screen, otherwise to 0,0. Example: position 3000,200 on a single 1920 by 1080
        /// screen has every corner to the right of it, so the form opens at 0,0.
        /// </summary>
        private void AllocateCreditBalanceForm_Load(object sender, EventArgs e)
        {
            //Verify that the form will appear on a visible screen
            bool showForm = false;

            // Allocate Credit Balance location, not the FIFO to Provider location
            string[] savedLocation = RegFuncs.GetAppSettingsString("LEDGER", "AllocateCreditBalanceScreenLocation", "0,0").Split(',');
            int formLeftX = int.Parse(savedLocation[0]);
            int formRightXMax = formLeftX + this.Width;
            int formTopY = int.Parse(savedLocation[1]);
            int formBottomY = formTopY + this.Height;

            foreach (Screen curScreen in Screen.AllScreens)
            {
                if (curScreen.Bounds.Contains(formLeftX, formTopY) ||
                    curScreen.Bounds.Contains(formRightXMax, formTopY) ||
                    curScreen.Bounds.Contains(formRightXMax, formBottomY) ||
                    curScreen.Bounds.Contains(formLeftX, formBottomY))
                {
                    // if any corner is in a saved screen location, we can show the form with these settings
                    showForm = true;
                    break;
                }
            }

            // This takes effect because the designer sets StartPosition to Manual.
            Location = showForm ? new Point(formLeftX, formTopY) : new Point(0, 0);
        }

        /// <summary>
        /// The position is saved on every close, and the next Load checks it against the connected
        /// screens.
        /// </summary>
        private void AllocateCreditBalanceForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Now save the location of the window
            RegFuncs.WriteAppSettings("LEDGER", "AllocateCreditBalanceScreenLocation", string.Format("{0},{1}", Location.X, Location.Y));
        }
    }
}
