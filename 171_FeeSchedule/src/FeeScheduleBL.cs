/*
 * Entry points for the fee-schedule screens: opening the maintenance dialog over a native window,
 * showing comparison results, running automatic fee changes, launching the treatment-plan fee
 * update and clearing a schedule. Each ShowFeeScheduleChanges overload funnels into the
 * four-argument version, which builds a comparison view model from an original ID, a post ID and
 * optional settings. AutoChanges_BtnClick shows results only after its settings dialog returns OK.
 * DeleteFeeSchedule writes zero amounts and a blank name inside one transaction.
 */
using System;
using Rallato.PORep.Finance;

namespace FeeSchedule
{
    /// <summary>
    /// Input for CreateNewFeeSchedule: the ID to create, the schedule to copy from, whether to
    /// start blank, and the new name.
    /// </summary>
    internal struct NewFeeScheduleInfo
    {
        internal int NewFeeScheduleID { get; set; }
        internal int OrgFeeScheduleID { get; set; }
        internal bool StartAsBlankFeeSchedule { get; set; }
        internal string NewFeeScheduleName { get; set; }
    }


    /// <summary>
    /// Class implements the business functions for fee schedules.
    /// </summary>
    public class FeeScheduleBL
    {
        /// <summary>
        /// Display the fee schedule maintenance form.
        /// </summary>
        public static void LaunchFeeScheduleMaintenanceForm(IntPtr hWnd)
        {
            // The native owner window is disabled so it takes no input while the dialog is open.
            // The finally block re-enables it even if building or showing the form throws.
            Rallato.Common.WinInvoke.User32.EnableWindow(hWnd, false);
            ThreadHelper.RunInSTAThread(
                delegate
                {
                    try
                    {
                        Rallato.PORep.ViewModels.FeeScheduleListViewModel viewModel = new Rallato.PORep.ViewModels.FeeScheduleListViewModel(new Pelnero.DataAccess.Faircom.ConnectionDao());
                        FeeScheduleMaintenance form = new FeeScheduleMaintenance(ref viewModel);
                        form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                        // Wrapping hWnd in a NativeWindow lets a native handle serve as the dialog
                        // owner, which CenterParent needs to position the form.
                        System.Windows.Forms.NativeWindow window = new System.Windows.Forms.NativeWindow();
                        window.AssignHandle(hWnd);
                        form.ShowDialog(window);
                    }
                    finally
                    {
                        Rallato.Common.WinInvoke.User32.EnableWindow(hWnd, true);
                    }
                }
            );
        }


        /// <summary>
        /// Display the change results form.
        /// </summary>
        public static bool ShowFeeScheduleChanges(int editID, FeeScheduleChangeResultsFormStyles style)
        {
            // Viewing one schedule compares it with itself, with no auto-change settings.
            return ShowFeeScheduleChanges(editID, editID, null, style);
        }


        public static bool ShowFeeScheduleChanges(int orig, int post, FeeScheduleChangeResultsFormStyles style)
        {
            return ShowFeeScheduleChanges(orig, post, null, style);
        }


        public static bool ShowFeeScheduleChanges(int orig, int post, AutoFeeChangeSettings settings, FeeScheduleChangeResultsFormStyles style)
        {
            try
            {
                ICompareFeeScheduleViewModel vm = new CompareFeeScheduleViewModel(new Pelnero.DataAccess.Faircom.ConnectionDao(), orig, post, settings);
                FeeScheduleChangeResultsForm form = new FeeScheduleChangeResultsForm(style);
                form.ViewModel = vm;
                // Returns true once the dialog closes. Any exception while building or showing it
                // is written to the console and yields false.
                form.ShowDialog();

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error encountered showing change results: " + ex.Message);
            }

            return false;
        }


        internal static void New_BtnClick()
        {
            NewFeeScheduleViewModel vm = new NewFeeScheduleViewModel();
        }


        internal static void View_Edit_BtnClick(int feeSchedule)
        {
            ShowFeeScheduleChanges(feeSchedule, FeeScheduleChangeResultsFormStyles.ViewEdit);
        }


        internal static void AutoChanges_BtnClick(int feeSchedule)
        {
            AutoFeeScheduleChangesForm form = new AutoFeeScheduleChangesForm();
            form.Settings = new AutoFeeChangeSettings();
            form.ViewModel = new AutoFeeScheduleViewModel(feeSchedule);

            // Results are shown only on OK. They use form.Settings as the dialog left it, with the
            // same ID as both original and post.
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ShowFeeScheduleChanges(feeSchedule, feeSchedule, form.Settings, FeeScheduleChangeResultsFormStyles.AutoChanges);
            }
        }


        internal static void TxPlanFees_BtnClick()
        {
            Rallato.POAssist.Patient patient = new Rallato.POAssist.Patient();
            bool showPatientOptions = false;

            // Launched with no owner and an empty patient object. The updated showPatientOptions
            // value is not read afterwards.
            Rallato.Shared.Forms.UpdateFeesForm.Launch(null, Rallato.Common.EPelneroModule.TxPlanner, patient, ref showPatientOptions);
        }


        internal static void CreateNewFeeSchedule(NewFeeScheduleInfo nfsi)
        {
            AutoFeeChangeSettings settings = new AutoFeeChangeSettings();
            // The new schedule's ID is passed below as both original and post. The settings carry
            // the copy source, the blank flag and the new name.
            settings.CopyFromScheduleID = nfsi.OrgFeeScheduleID;
            settings.ShowSourceAsBlank = nfsi.StartAsBlankFeeSchedule;
            settings.TargetNewName = nfsi.NewFeeScheduleName;

            ICompareFeeScheduleViewModel vm = new CompareFeeScheduleViewModel(new Pelnero.DataAccess.Faircom.ConnectionDao(), nfsi.NewFeeScheduleID, nfsi.NewFeeScheduleID, settings);
        }


        internal static void DeleteFeeSchedule(FeeScheduleNamesRecord record)
        {
            // The fee rows are loaded before the connection opens. All the updates that follow run
            // inside one transaction.
            Rallato.Persist.Core.Connection conn = new Rallato.Persist.Core.Manager().CreateConnection();

            Rallato.Persist.EntityCollection<FeeschedRecord> feesched = FeeschedRecord.LoadBySchedId(record.FeeScheduleId);

            conn.Open();
            conn.BeginTransaction();

            // Deleting a schedule keeps its rows and sets both amounts to zero. A schedule with no
            // rows skips straight to the name step.
            foreach (FeeschedRecord schedFee in feesched)
            {
                schedFee.Amount = 0.00m;
                schedFee.Amount2 = 0.00m;
                schedFee.Update(conn);
            }

            // The name is blanked only when the record's key value has not changed.
            if (! record.KeyValueChanged)
            {
                record.Name = string.Empty;
                record.Update(conn);
            }

            conn.Commit();
            conn.Close();
            conn.Dispose();
        }
    }
}
