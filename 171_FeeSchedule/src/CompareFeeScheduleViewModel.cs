/*
 * Holds a side-by-side comparison of an original fee schedule, a new schedule being edited, and
 * the office default schedule, with one row per eligible procedure code. Load stores the two ids
 * and calls Reload. Reload reads the office default id, the three schedule records and the
 * per-code fees over one connection, then ApplySettings may filter and adjust the rows from
 * imported or automatic settings. Row IsDirty changes are relayed as Dirty, which gates
 * CopyEnabled, saving and the close prompt in IsValid. SaveNewFees writes every row and the new
 * schedule record in one transaction, then rebuilds everything through Reload.
 */
using Rallato.Common.Forms;
using Rallato.Persist.Common;
using Rallato.PORep;
using Rallato.PORep.Finance;
using Rallato.PORep.Misc;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace FeeSchedule
{
    public class CompareFeeScheduleViewModel : ICompareFeeScheduleViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Supplies a fresh connection for each Reload and each save; no connection is held between
        /// calls.
        /// </summary>
        private IConnectionDao connectionDao;

        /// <summary>
        /// Replaced rather than edited in place by LoadProcedureFees, ApplySettings and SortBy, so
        /// a caller holding an earlier list reference keeps the old rows and order.
        /// </summary>
        public List<CompareFeeScheduleRow> FeeData { get; private set; }
        private short originalFeeScheduleId;
        private short newFeeScheduleId;
        private short officeFeeScheduleId;

        /// <summary>
        /// After LoadFeeSchedules these are never null: a missing database record is replaced by a
        /// new record carrying only its id, so the getters below can dereference them freely.
        /// </summary>
        private FeeScheduleNamesRecord originalFeeSchedule;
        private FeeScheduleNamesRecord newFeeSchedule;
        private FeeScheduleNamesRecord officeFeeSchedule;

        /// <summary>
        /// Only the new schedule's name is checked; IsValid uses this to refuse a save with a blank
        /// name.
        /// </summary>
        public bool FeeNameIsValid { get { return !string.IsNullOrWhiteSpace(this.newFeeSchedule.Name); } }
        /// <summary>
        /// Unsaved fee changes count even while the new schedule name is blank, so closing still
        /// prompts and CopyEnabled turns false; a schedule record change counts only with a name.
        /// </summary>
        public bool Dirty { get { return FeeData.Any(row => row.IsDirty) || (newFeeSchedule.Dirty && FeeNameIsValid); } }
        /// <summary>
        /// Recomputed on every read, so binding code sees it change only when
        /// PropertyChanged("CopyEnabled") is raised, as ChangeName and SaveNewFees do.
        /// </summary>
        public bool CopyEnabled { get { return !Dirty; } }

        /// <summary>
        /// The Applied flag stops ApplySettings from running the same settings twice; Reload
        /// replaces a null argument with an already-applied instance, so a plain reload applies
        /// nothing.
        /// </summary>
        private AutoFeeChangeSettings savedSettings;

        private string UnsavedChangesExitMessage = "Changes have been made to the fee schedule name and/or the fee amount for one or more procedure codes.  Save Changes?";

        public event PropertyChangedEventHandler PropertyChanged;

        public CompareFeeScheduleViewModel(IConnectionDao connectionDao, int origFeeID, int newFeeID, AutoFeeChangeSettings settings = null)
        {
            this.connectionDao = connectionDao;
            // All database loading happens here, so a constructed view model already has FeeData
            // and all three schedule records.
            Load(origFeeID, newFeeID, settings);
        }

        public void Load(int origFeeId, int newFeeId, AutoFeeChangeSettings settings = null)
        {
            // The int ids are narrowed to short with an explicit cast to match the record key
            // type.
            originalFeeScheduleId = (short)origFeeId;
            newFeeScheduleId = (short)newFeeId;
            Reload(settings);
        }

        public void Reload(AutoFeeChangeSettings settings = null)
        {
            this.savedSettings = settings ?? new AutoFeeChangeSettings() { Applied = true };
            // Order matters: LoadOfficeFeeId must set officeFeeScheduleId before the other two
            // loads query that schedule.
            using (IConnection conn = connectionDao.Get())
            {
                LoadOfficeFeeId(conn);
                LoadFeeSchedules(conn);
                LoadProcedureFees(conn);
            }
            // Runs after the connection is disposed because it only changes rows already in
            // memory.
            ApplySettings();
        }

        private void LoadOfficeFeeId(IConnection conn)
        {
            // Falls back to 1 when no option row exists; if the row exists but its value does not
            // parse, TryParse writes 0, so the id becomes 0 rather than 1.
            short officeDefID = 1;
            OptionsRecord feeScheduleOption = conn.GetEntity<OptionsRecord>("FeeSchedule", "OfficeDefault");
            if (feeScheduleOption != null)
            {
                short.TryParse(feeScheduleOption.Optionvalue, out officeDefID);
            }
            officeFeeScheduleId = officeDefID;
        }

        private void LoadFeeSchedules(IConnection conn)
        {
            // A placeholder record lets a schedule that has no name row yet still be shown and
            // later saved; SaveNewFees picks insert or update from its KeyValueChanged flag.
            originalFeeSchedule = conn.GetEntity<FeeScheduleNamesRecord>(originalFeeScheduleId);
            if (null == originalFeeSchedule)
            {
                originalFeeSchedule = new FeeScheduleNamesRecord()
                {
                    FeeScheduleId = originalFeeScheduleId
                };
            }
            newFeeSchedule = conn.GetEntity<FeeScheduleNamesRecord>(newFeeScheduleId);
            if (null == newFeeSchedule)
            {
                newFeeSchedule = new FeeScheduleNamesRecord()
                {
                    FeeScheduleId = newFeeScheduleId
                };
            }
            officeFeeSchedule = conn.GetEntity<FeeScheduleNamesRecord>(officeFeeScheduleId);
            if (null == officeFeeSchedule)
            {
                officeFeeSchedule = new FeeScheduleNamesRecord()
                {
                    FeeScheduleId = officeFeeScheduleId
                };
            }
        }

        private void LoadProcedureFees(IConnection conn)
        {
            this.FeeData = new List<CompareFeeScheduleRow>();
            // All four lists are read once, and each FirstOrDefault below scans a whole fee list,
            // so the work grows with codes times fees.
            List<ProcedureCodeRecord> procCodes = conn.GetEntities<ProcedureCodeRecord>();
            List<FeeschedRecord> originalFees = conn.GetEntities<FeeschedRecord>("SelBySchedId", originalFeeScheduleId);
            List<FeeschedRecord> newFees = conn.GetEntities<FeeschedRecord>("SelBySchedId", newFeeScheduleId);
            List<FeeschedRecord> myOfficeFees = conn.GetEntities<FeeschedRecord>("SelBySchedId", officeFeeScheduleId);
            foreach (ProcedureCodeRecord procCode in procCodes)
            {
                // Codes with Condition 1, multi-code codes and Category 0 get no row, so they are
                // never shown, exported or saved here.
                if (procCode.Condition != 1 && !procCode.MultiCodeEnabled && procCode.Category != 0)
                {
                    // When a schedule has several records for one code, the first in list order is
                    // used.
                    FeeschedRecord origFee = originalFees.FirstOrDefault(rec => rec.ProcCodeId == procCode.CodeId);
                    // A missing fee becomes a new unsaved record tied to this code and schedule,
                    // so every row always holds three non-null fee records.
                    if (null == origFee)
                    {
                        origFee = new FeeschedRecord()
                        {
                            ProcCodeId = procCode.CodeId,
                            FeeSchedCategoryId = originalFeeScheduleId
                        };
                    }
                    FeeschedRecord newFee = newFees.FirstOrDefault(rec => rec.ProcCodeId == procCode.CodeId);
                    if (null == newFee)
                    {
                        newFee = new FeeschedRecord()
                        {
                            ProcCodeId = procCode.CodeId,
                            FeeSchedCategoryId = newFeeScheduleId
                        };
                    }
                    FeeschedRecord myOfficeFee = myOfficeFees.FirstOrDefault(rec => rec.ProcCodeId == procCode.CodeId);
                    if (null == myOfficeFee)
                    {
                        myOfficeFee = new FeeschedRecord()
                        {
                            ProcCodeId = procCode.CodeId,
                            FeeSchedCategoryId = officeFeeScheduleId
                        };
                    }
                    CompareFeeScheduleRow row = new CompareFeeScheduleRow(procCode, origFee, newFee, myOfficeFee);
                    // Rows built by a later Reload get their own subscription; the old rows are
                    // simply dropped with the old list.
                    row.PropertyChanged += new PropertyChangedEventHandler(RowChanged_IsDirty);

                    FeeData.Add(row);
                }
            }
        }

        // do after loading and when reloading
        private void ApplySettings()
        {
            // Settings passed in unapplied, such as an import, take effect once and are then
            // marked Applied.
            if (!savedSettings.Applied)
            {
                if (!string.IsNullOrEmpty(savedSettings.TargetNewName))
                {
                    this.newFeeSchedule.Name = savedSettings.TargetNewName;
                }
                // Rows outside the settings' procedure range are removed from FeeData, so
                // SaveNewFees never saves them; they come back only after the next Reload.
                this.FeeData = this.FeeData.Where(row => savedSettings.ProcedureBetween(row.ProcedureId)).ToList();
                foreach(CompareFeeScheduleRow row in this.FeeData)
                {
                    // The new fee is derived from the original fee, not from the current new fee,
                    // and the office-fee flag from the row's current value.
                    row.NewFee = savedSettings.AdjustedAmount(row.OriginalFee, row.ProcedureId);
                    row.UseOfficeFee = savedSettings.AdjustedUseOfficeFee(row.UseOfficeFee, row.ProcedureId);
                }
                savedSettings.Applied = true;
            }
        }

        void RowChanged_IsDirty(object sender, PropertyChangedEventArgs e)
        {
            // Other row property changes are ignored; only IsDirty affects the view model's Dirty.
            if (sender != null && e?.PropertyName == "IsDirty")
            {
                OnPropertyChanged("Dirty");
            }
        }

        #region IFeeScheduleViewModel Implementation

        public string OriginalFeeName { get { return originalFeeSchedule.DisplayName; } }
        /// <summary>
        /// Example: schedule 3 with display name "Standard Fees" gives "Fee #3\nStandard
        /// F\nBEFORE", as only the first ten characters are kept.
        /// </summary>
        public string OriginalFeeColumnName { get { return string.Format("Fee #{0}\n{1}\nBEFORE", originalFeeSchedule.FeeScheduleId, new string(OriginalFeeName.Take(10).ToArray())); } }
        public short OriginalFeeScheduleId { get { return originalFeeSchedule.FeeScheduleId; } }
        public string NewFeeName { get { return newFeeSchedule.DisplayName; } }
        public string NewFeeColumnName { get { return string.Format("Fee #{0}\n{1}\nAFTER", newFeeSchedule.FeeScheduleId, new string(NewFeeName.Take(10).ToArray())); } }
        public short NewFeeScheduleId { get { return newFeeSchedule.FeeScheduleId; } }
        public string OfficeFeeName { get { return officeFeeSchedule.Name; } }
        /// <summary>
        /// True when the schedule being compared from is the office default one.
        /// </summary>
        public bool OfficeFeeEdit { get { return originalFeeScheduleId == officeFeeScheduleId; } }

        /// <summary>
        /// An unknown property name leaves the order unchanged; OrderBy is stable, so rows with
        /// equal keys keep their current relative order.
        /// </summary>
        public void SortBy(string property, ListSortDirection direction)
        {
            if (property == "AdaCode")
            {
                FeeData = (direction == ListSortDirection.Ascending ? FeeData.OrderBy(dat => dat.AdaCode) : FeeData.OrderByDescending(dat => dat.AdaCode)).ToList();
            }
            else if (property == "OriginalFee")
            {
                FeeData = (direction == ListSortDirection.Ascending ? FeeData.OrderBy(dat => dat.OriginalFee) : FeeData.OrderByDescending(dat => dat.OriginalFee)).ToList();
            }
            else if (property == "NewFee")
            {
                FeeData = (direction == ListSortDirection.Ascending ? FeeData.OrderBy(dat => dat.NewFee) : FeeData.OrderByDescending(dat => dat.NewFee)).ToList();
            }
            else if (property == "Difference")
            {
                FeeData = (direction == ListSortDirection.Ascending ? FeeData.OrderBy(dat => dat.Difference) : FeeData.OrderByDescending(dat => dat.Difference)).ToList();
            }
        }

        /// <summary>
        /// Writes one line per row in current FeeData order with six quoted fields and no header
        /// line; ImporterExporter adds the headers.
        /// </summary>
        public string FeeScheduleCompareReport(string delimiter)
        {
            StringBuilder outText = new StringBuilder();
            foreach (var line in FeeData)
            {
                var lineItems = getRowItems(line).Select(li => "\"" + li + "\"");
                outText.AppendLine(string.Join(delimiter, lineItems));
            }
            return outText.ToString();
        }

        private List<string> getRowItems(CompareFeeScheduleRow row)
        {
            return new List<string>
            {
                row.AdaCode,
                row.AbbrevDescription,
                row.Description,
                formatFee(row.OriginalFee, row.OriginalUseOfficeFee),
                formatFee(row.NewFee, row.UseOfficeFee),
                formatFee(row.Difference, false)
            };
        }

        /// <summary>
        /// Example: 1234.5 with the office flag gives "1,234.50*"; separators follow the current
        /// culture, and the import parser strips the "*" again.
        /// </summary>
        private string formatFee(decimal fee, bool useOfficeFee)
        {
            string denoter = useOfficeFee ? "*" : "";
            return string.Format("{0:#,##0.00}{1}", fee, denoter);
        }


        // false if this already had that name
        public bool ChangeName(string newName)
        {
            var result = false;
            // Case-insensitive, so changing "fees" to "FEES" returns false and keeps the old
            // spelling.
            if (0 != string.Compare(newFeeSchedule.Name, newName, StringComparison.OrdinalIgnoreCase))
            {
                newFeeSchedule.Name = newName;
                OnPropertyChanged("NewFeeName");
                OnPropertyChanged("NewFeeColumnName");
                OnPropertyChanged("Dirty");
                OnPropertyChanged("CopyEnabled");
                result = true;
            }
            return result;
        }

        // note difference
        public decimal UpdateProcedureFee(int procID, decimal newValue)
        {
            // Returns 0 both when no row has this id (for example one filtered out by
            // ApplySettings) and when the real difference is zero.
            CompareFeeScheduleRow row = FeeData.FirstOrDefault(r => r.ProcedureId == procID);
            if (null != row)
            {
                row.NewFee = newValue;
                return row.Difference;
            }
            return 0;
        }

        // reset newFeeSchedule fees
        public void ClearFees()
        {
            foreach (CompareFeeScheduleRow row in FeeData)
            {
                row.NewFee = 0;
            }
        }

        // delete the newest fee schedule entity
        public void DeleteNewFeeSchedule()
        {
            // Works only on the schedule record; FeeData and the change events are left as they
            // are.
            FeeScheduleBL.DeleteFeeSchedule(newFeeSchedule);
        }

        public bool SaveNewFees()
        {
            bool success;
            // Nothing to save returns false without touching the database, the same value as a
            // failed save.
            if (Dirty)
            {
                IConnection conn = null;
                try
                {
                    // This connection is not in a using block; on an exception the catch disposes
                    // it.
                    conn = connectionDao.Get();
                    // Opening and beginning the transaction before any write lets the rows and the
                    // schedule record commit together.
                    conn.Open();
                    conn.BeginTransaction();
                    FeeData.ForEach(row => row.Save(conn));
                    if (newFeeSchedule.Dirty)
                    {
                        if (newFeeSchedule.KeyValueChanged)
                        {
                            conn.InsertEntity(newFeeSchedule);
                        }
                        else
                        {
                            conn.UpdateEntity(newFeeSchedule);
                        }
                    }
                    conn.Commit();
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                    // Reload with no settings rebuilds FeeData from the database, so rows dropped
                    // by an import filter return and all rows start clean.
                    Reload();
                    OnPropertyChanged("Dirty");
                    OnPropertyChanged("CopyEnabled");
                    success = true;
                }
                catch (Exception ex)
                {
                    // The failure is written only to the console; callers learn of it through the
                    // false return.
                    Console.WriteLine("Error encountered while saving fee schedule data: " + ex.Message);
                    if (conn != null)
                    {
                        conn.Dispose();
                    }
                    success = false;
                }
            }
            else
            {
                return false;
            }
            return success;
        }

        public bool IsValid()
        {
            // The return value means the form may close: No discards changes and returns true,
            // Cancel returns false, Yes returns the save result.
            if (Dirty)
            {
                MessageDetails messageBody = new MessageDetails
                {
                    Buttons = MessageBoxButtons.YesNoCancel,
                    Icon = MessageBoxIcon.Question,
                    Text = UnsavedChangesExitMessage,
                    Title = "Fee Schedule Maintenance"
                };

                MessageProvider mp = new MessageProvider();
                DialogResult result = mp.Show(messageBody);

                if (result == DialogResult.Yes)
                {
                    // Dirty can be true from fee edits alone while the name is blank, so the user
                    // is told to fix the name and the form stays open.
                    if (!this.FeeNameIsValid)
                    {
                        MessageDetails errorMessage = new MessageDetails()
                        {
                            Text = "There is insufficient information to save the current schedule.  Please make the needed changes before proceeding.",
                            Title = "Fee Schedule Maintenance",
                            Buttons = MessageBoxButtons.OK,
                            Icon = MessageBoxIcon.Error
                        };

                        MessageProvider messageProvider = new MessageProvider();
                        messageProvider.Show(errorMessage);

                        return false;
                    }
                    else
                    {
                        return SaveNewFees();
                    }
                }
                else if (result == DialogResult.No)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
