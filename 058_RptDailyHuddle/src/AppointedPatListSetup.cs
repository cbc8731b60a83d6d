/*
 * Runs a dialog that edits the daily huddle report's filter options: which report sections appear,
 * their order, and the parameters each section uses. The constructor fills the combo and list
 * boxes from m_databaseData and m_filter, and then SetHuddleOptions pushes a HuddleOptions into
 * the controls. When OK passes validation, SaveHuddleOptions writes the controls back, but only if
 * m_somethingChanged is set. m_tmpSectionsAndOrderSavedOrder holds the section enum for each row
 * of the checked list, and it must stay parallel with those rows because captions, move buttons
 * and group-box enabling all index into both. m_listBoxChanging stops the "All" checkbox and list
 * box handlers from reacting while the code itself changes selections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Rallato.Common.Helpers;
using Rallato.PORep;
using Rallato.PORep.Misc;
using Rallato.ReportBase;
using RptDailyHuddle.Properties;

namespace RptDailyHuddle
{
    /// <summary>
    /// Modal setup form. Its result reaches callers through DialogResult, the m_somethingChanged
    /// flag, and the options object held by the DatabaseData passed in.
    /// </summary>
    public class AppointedPatListSetup : Form
    {
        /// <summary>
        /// Guard flag. While it is true, CheckBoxChanged, ListBoxIndexChanged and the section
        /// ItemCheck handler do nothing. Programmatic SetSelected and Checked calls raise the same
        /// events as user clicks, and without the guard an "All" checkbox and its list box would
        /// keep flipping each other.
        /// </summary>
        private bool m_listBoxChanging;
        /// <summary>
        /// Source of the appointment types, statuses, billing types, continuing care records and
        /// the default section enum order.
        /// </summary>
        private DatabaseData m_databaseData;
        /// <summary>
        /// Same object as m_databaseData.m_filterOptions, assigned in the constructor. It supplies
        /// the caption format strings, date-unit names and phone types.
        /// </summary>
        private HuddleOptions m_filter;
        /// <summary>
        /// Set by nearly every change handler. The constructor resets it after loading, so it
        /// reflects only user edits, and btnOK_Click skips saving when it is still false.
        /// </summary>
        public bool m_somethingChanged { get; private set; }
        /// <summary>
        /// Working copy of the section order. Index i is the section shown in row i of
        /// checkedListBoxSectionOrder, and the list is copied into the options only on save.
        /// </summary>
        private List<EHuddleSectionAndOrder> m_tmpSectionsAndOrderSavedOrder;
        /// <summary>
        /// Win32 list box message LB_SETTABSTOPS. wParam is the number of tab stops and lParam
        /// points to an int array of positions in dialog units.
        /// </summary>
        private const int LB_SETTABSTOPS = 402;

        /// <summary>
        /// Passing ref to the first array element hands the native call the address of the whole
        /// array, so SendMessage reads wParam consecutive ints starting there.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(int hWnd, int wMsg, int wParam, ref int lParam);


        #region Methods


        /// <summary>
        /// Order matters: all lists and combos must be filled before SetHuddleOptions, because it
        /// checks saved indexes against Items.Count and skips any that are out of range.
        /// </summary>
        public AppointedPatListSetup(DatabaseData databaseData)
        {
            InitializeComponent();

            m_databaseData = databaseData;
            // Kept as a shortcut; FillContCareListBox also rebuilds IDsForContinuingCareTypes on
            // this object.
            m_filter = databaseData.m_filterOptions;
            m_tmpSectionsAndOrderSavedOrder = new List<EHuddleSectionAndOrder>();

            // Consent and questionnaire combos default to index 2 here, so m_dateTypes needs at
            // least four entries, or the assignment throws ArgumentOutOfRangeException.
            FillComboBoxes();
            FillContCareListBox();
            FillApptTypesListBox();
            FillPhoneNumTypesListBox();
            FillApptStatusesListBox();
            FillBillingTypesListBox();

            // Cleared before loading so the guard starts from a known state; SetHuddleOptions sets
            // it again for its own duration.
            m_listBoxChanging = false;
            SetHuddleOptions(m_databaseData.m_filterOptions);
            // Runs before any row is selected, so SelectedIndex is -1 and the buttons take the
            // "both enabled" branch until the user picks a row.
            EnableUpDownButtons();
            // ItemCheck was suppressed while rows were added, so this pass enables or disables
            // every section's option group to match the loaded check states.
            EnableGroupBoxes();
            // Loading raised ValueChanged and SelectedIndexChanged events that set the flag, so it
            // is cleared here to mean "changed by the user".
            m_somethingChanged = false;
        }

        /// <summary>
        /// Pushes a saved HuddleOptions into the controls. m_listBoxChanging stays true throughout,
        /// so setting an "All" checkbox does not clear list selections and selecting items does not
        /// untick "All". Selections are only added, never cleared, so the lists are expected to
        /// start unselected.
        /// </summary>
        public void SetHuddleOptions(HuddleOptions options)
        {
            m_listBoxChanging = true;
            int i = 0;

            // Each list follows one pattern: when "All" is on, the stored indexes are ignored;
            // otherwise each index below Items.Count is selected and larger ones are skipped
            // silently.
            checkBoxAllApptTypes.Checked = options.AllAppointmentTypes;
            if (options.AllAppointmentTypes == false)
            {
                for (i = 0; i < options.AppointmentTypesSelected.Count; i++)
                {
                    if (options.AppointmentTypesSelected[i] < listBoxAppointmentTypes.Items.Count)
                    {
                        listBoxAppointmentTypes.SetSelected(options.AppointmentTypesSelected[i], true);
                    }
                }
            }

            checkBoxAllPhoneNumTypes.Checked = options.AllPhoneNumberTypes;
            if (options.AllPhoneNumberTypes == false)
            {
                for (i = 0; i < options.PhoneNumberTypesSelected.Count; i++)
                {
                    if (options.PhoneNumberTypesSelected[i] < listBoxPhoneNumTypes.Items.Count)
                    {
                        listBoxPhoneNumTypes.SetSelected(options.PhoneNumberTypesSelected[i], true);
                    }
                }
            }

            checkBoxAllApptStatuses.Checked = options.AllApptStatusesSelected;
            if (options.AllApptStatusesSelected == false)
            {
                for (i = 0; i < options.ApptStatusesSelected.Count; i++)
                {
                    if (options.ApptStatusesSelected[i] < listBoxAppointmentStatuses.Items.Count)
                    {
                        listBoxAppointmentStatuses.SetSelected(options.ApptStatusesSelected[i], true);
                    }
                }
            }

            checkBoxAllCCTypes.Checked = options.AllContinuingCareTypes;
            if (options.AllContinuingCareTypes == false)
            {
                for (i = 0; i < options.ContinuingCareTypesSelected.Count; i++)
                {
                    if (options.ContinuingCareTypesSelected[i] < listBoxCCTypes.Items.Count)
                    {
                        listBoxCCTypes.SetSelected(options.ContinuingCareTypesSelected[i], true);
                    }
                }
            }

            checkBoxAllBillingTypes.Checked = options.AllBillingTypes;
            if (options.AllBillingTypes == false)
            {
                // Billing types are stored 1-based to match the " 1:" labels in
                // FillBillingTypesListBox. A saved 1 selects row 0, and a saved 0 or a value above
                // the row count is skipped.
                for (i = 0; i < options.BillingTypesSelected.Count; i++)
                {
                    if (options.BillingTypesSelected[i] >= 1 && options.BillingTypesSelected[i] <= listBoxBillingTypes.Items.Count)
                    {
                        listBoxBillingTypes.SetSelected(options.BillingTypesSelected[i] - 1, true);
                    }
                }
            }

            // These setters clamp the value to the control's range and update the unit plurals;
            // the captions that use them are rebuilt at the end of this method.
            MissedAppointments = options.MissedAppts;
            ConsentDate = options.ConsentDateNum;

            // The unit combo is set after the number, and only when the stored index is in range;
            // otherwise the default from FillComboBoxes stays.
            if (options.ConsentDateType < comboBoxConsentDate.Items.Count)
            {
                comboBoxConsentDate.SelectedIndex = options.ConsentDateType;
            }

            Questionnaire = options.ResponseNum;

            if (options.ResponseType < comboBoxQuestionnaire.Items.Count)
            {
                comboBoxQuestionnaire.SelectedIndex = options.ResponseType;
            }

            Birthday = options.BirthdayNum;

            if (options.BirthdayType < comboBoxBirthday.Items.Count)
            {
                comboBoxBirthday.SelectedIndex = options.BirthdayType;
            }

            // Shown in the money format that OutputConvertNumericTextBox also uses, which
            // decimal.Parse in SaveHuddleOptions reads back.
            textBoxAccountBalance.Text = Utilities.GetMoneyString(options.AccountBalance);

            // SortOptions code: 0 by provider, 1 by date/time, and any other value falls to by
            // patient.
            if (options.SortOptions == 0)
            {
                radioByProvider.Checked = true;
            }
            else if (options.SortOptions == 1)
            {
                radioByDateTime.Checked = true;
            }
            else
            {
                radioByPatient.Checked = true;
            }

            // UseAppointmentsFor code: 1 tomorrow only, 2 both days, and anything else today only.
            // SaveHuddleOptions uses the same mapping in reverse.
            if (options.UseAppointmentsFor == 1)
            {
                checkBoxToday.Checked = false;
                checkBoxTomorrow.Checked = true;
            }
            else if (options.UseAppointmentsFor == 2)
            {
                checkBoxToday.Checked = true;
                checkBoxTomorrow.Checked = true;
            }
            else
            {
                checkBoxToday.Checked = true;
                checkBoxTomorrow.Checked = false;
            }

            // Done last, so each section caption is formatted with the counts, units, phone types
            // and balance set above.
            FillSortOrderListBox(options.SectionsAndOrderSavedOrder, options.SectionsAndOrderCheckState);
            m_listBoxChanging = false;
        }

        /// <summary>
        /// Reverse of SetHuddleOptions. Each selection list is cleared and then rebuilt from the
        /// selected rows, and it stays empty when its "All" box is ticked.
        /// </summary>
        public void SaveHuddleOptions(ref HuddleOptions filterOptions)
        {
            int i = 0;

            filterOptions.AllAppointmentTypes = checkBoxAllApptTypes.Checked;
            filterOptions.AppointmentTypesSelected.Clear();
            if (checkBoxAllApptTypes.Checked == false)
            {
                for (i = 0; i < listBoxAppointmentTypes.Items.Count; i++)
                {
                    if (listBoxAppointmentTypes.GetSelected(i) == true)
                    {
                        filterOptions.AppointmentTypesSelected.Add(i);
                    }
                }
            }

            filterOptions.AllPhoneNumberTypes = checkBoxAllPhoneNumTypes.Checked;
            filterOptions.PhoneNumberTypesSelected.Clear();
            if (checkBoxAllPhoneNumTypes.Checked == false)
            {
                for (i = 0; i < listBoxPhoneNumTypes.Items.Count; i++)
                {
                    if (listBoxPhoneNumTypes.GetSelected(i) == true)
                    {
                        filterOptions.PhoneNumberTypesSelected.Add(i);
                    }
                }
            }

            filterOptions.AllApptStatusesSelected = checkBoxAllApptStatuses.Checked;
            filterOptions.ApptStatusesSelected.Clear();
            if (checkBoxAllApptStatuses.Checked == false)
            {
                for (i = 0; i < listBoxAppointmentStatuses.Items.Count; i++)
                {
                    if (listBoxAppointmentStatuses.GetSelected(i) == true)
                    {
                        filterOptions.ApptStatusesSelected.Add(i);
                    }
                }
            }

            filterOptions.AllContinuingCareTypes = checkBoxAllCCTypes.Checked;
            filterOptions.ContinuingCareTypesSelected.Clear();
            if (checkBoxAllCCTypes.Checked == false)
            {
                for (i = 0; i < listBoxCCTypes.Items.Count; i++)
                {
                    if (listBoxCCTypes.GetSelected(i) == true)
                    {
                        filterOptions.ContinuingCareTypesSelected.Add(i);
                    }
                }
            }

            filterOptions.AllBillingTypes = checkBoxAllBillingTypes.Checked;
            filterOptions.BillingTypesSelected.Clear();
            if (checkBoxAllBillingTypes.Checked == false)
            {
                for (i = 0; i < listBoxBillingTypes.Items.Count; i++)
                {
                    if (listBoxBillingTypes.GetSelected(i) == true)
                    {
                        // Stored as i + 1 to keep billing types 1-based. For example, selecting
                        // the third row saves 3.
                        filterOptions.BillingTypesSelected.Add(i + 1);
                    }
                }
            }

            filterOptions.MissedAppts = MissedAppointments;

            filterOptions.ConsentDateNum = ConsentDate;
            // Consent and questionnaire unit indexes are stored as combo positions, which sit one
            // below their m_dateTypes index; GetSortOrderString adds the 1 back when formatting.
            filterOptions.ConsentDateType = comboBoxConsentDate.SelectedIndex;

            filterOptions.ResponseNum = Questionnaire;
            filterOptions.ResponseType = comboBoxQuestionnaire.SelectedIndex;

            filterOptions.BirthdayNum = Birthday;
            filterOptions.BirthdayType = comboBoxBirthday.SelectedIndex;

            try
            {
                // decimal.Parse uses the current culture and accepts thousands separators, so
                // money-formatted text such as "1,250.00" parses. Any parse failure stores 10
                // instead.
                filterOptions.AccountBalance = decimal.Parse(textBoxAccountBalance.Text);
            }
            catch 
            {
                filterOptions.AccountBalance = 10;
            }

            if (radioByProvider.Checked)
                filterOptions.SortOptions = 0;
            else if (radioByDateTime.Checked)
                filterOptions.SortOptions = 1;
            else
                filterOptions.SortOptions = 2;

            // Ticking neither day falls to code 0 (today only); btnOK_Click rejects that
            // combination before this runs.
            if (checkBoxTomorrow.Checked == true && checkBoxToday.Checked == false)
            {
                filterOptions.UseAppointmentsFor = 1;
            }
            else if (checkBoxToday.Checked == true && checkBoxTomorrow.Checked == true)
            {
                filterOptions.UseAppointmentsFor = 2;
            }
            else
            {
                filterOptions.UseAppointmentsFor = 0;
            }

            // Saves the row order and check states last, from the working list and the checked
            // list box.
            SaveSortOrderListBox(ref filterOptions);
        }

        /// <summary>
        /// Splits m_dateTypes between combos. Birthday gets entries 0 to 2, while consent and
        /// questionnaire get entry 1 onward. Combo index n therefore means m_dateTypes[n] for
        /// birthday but m_dateTypes[n + 1] for the other two.
        /// </summary>
        private void FillComboBoxes()
        {
            int i = 0;
            foreach (string timeType in m_filter.m_dateTypes)
            {
                if (i < 3)
                {
                    comboBoxBirthday.Items.Add(timeType);
                }

                if (i > 0)
                {
                    comboBoxConsentDate.Items.Add(timeType);
                    comboBoxQuestionnaire.Items.Add(timeType);
                }
                i++;
            }

            // Default index 2 selects m_dateTypes[2] for birthday and m_dateTypes[3] for consent
            // and questionnaire.
            comboBoxBirthday.SelectedIndex = 2;
            comboBoxConsentDate.SelectedIndex = 2;
            comboBoxQuestionnaire.SelectedIndex = 2;
        }

        /// <summary>
        /// Builds the section rows. The saved order is copied into the working list first, then
        /// padded from the default enum order at the same positions. For example, a saved order of
        /// 3 entries with 17 captions takes defaults 3 to 16. One row is then added per caption,
        /// taking its check state from checkedStateList, or ticked when that list is shorter.
        /// </summary>
        private void FillSortOrderListBox(List<EHuddleSectionAndOrder> sortOrderList, List<bool> checkedStateList)
        {
            int i = 0;
            m_tmpSectionsAndOrderSavedOrder.Clear();
            foreach (EHuddleSectionAndOrder srtOrder in sortOrderList)
            {
                m_tmpSectionsAndOrderSavedOrder.Add(srtOrder);
            }

            // Padding stops at whichever of the caption array or the default enum array is
            // shorter. Row creation below reads the working list up to the caption count, so it
            // must be at least that long.
            for (i = m_tmpSectionsAndOrderSavedOrder.Count; i < m_filter.m_reportSectionsAndOrderTextCapital.Length && i < m_databaseData.m_huddleSectionsAndOrderEnums.Length; i++)
            {
                m_tmpSectionsAndOrderSavedOrder.Add(m_databaseData.m_huddleSectionsAndOrderEnums[i]);
            }

            string tempSrtOrderString;
            for (i = 0; i < m_filter.m_reportSectionsAndOrderTextCapital.Length; i++)
            {
                tempSrtOrderString = GetSortOrderString(m_tmpSectionsAndOrderSavedOrder[i]);

                checkedListBoxSectionOrder.Items.Add(tempSrtOrderString);
                // Rows beyond the saved check states are treated as ticked, so sections that are
                // not yet in a saved configuration appear enabled.
                if (i < checkedStateList.Count)
                {
                    checkedListBoxSectionOrder.SetItemChecked(i, checkedStateList[i]);
                }
                else
                {
                    checkedListBoxSectionOrder.SetItemChecked(i, true);
                }
            }
        }

        /// <summary>
        /// Refreshes one row's caption after an option it displays changes. It finds the row by
        /// locating the section in the working list, which works only because that list and the
        /// rows share positions. It does nothing while the working list is empty, as during the
        /// constructor's first load.
        /// </summary>
        private void ResetSortOrderString(EHuddleSectionAndOrder selection)
        {
            int i = 0;
            bool typeFound = false;

            for (i = 0; i < m_tmpSectionsAndOrderSavedOrder.Count && typeFound == false; i++)
            {
                if (selection == m_tmpSectionsAndOrderSavedOrder[i])
                {
                    typeFound = true;
                    string tempsrtOrderString = GetSortOrderString(selection);
                    checkedListBoxSectionOrder.Items[i] = tempsrtOrderString;
                }
            }
        }

        /// <summary>
        /// Copies the working order and then every row's check state, so both saved lists have one
        /// entry per row in the same order.
        /// </summary>
        private void SaveSortOrderListBox(ref HuddleOptions filterOptions)
        {
            filterOptions.SectionsAndOrderSavedOrder.Clear();
            foreach (EHuddleSectionAndOrder srtOrder in m_tmpSectionsAndOrderSavedOrder)
            {
                filterOptions.SectionsAndOrderSavedOrder.Add(srtOrder);
            }

            filterOptions.SectionsAndOrderCheckState.Clear();
            int i = 0;
            for (i = 0; i < checkedListBoxSectionOrder.Items.Count; i++)
            {
                filterOptions.SectionsAndOrderCheckState.Add(checkedListBoxSectionOrder.GetItemChecked(i));
            }
        }


        #endregion //Methods

        #region Properties
        

        /// <summary>
        /// Wraps the numeric control so callers get an int. The setter clamps rather than throws,
        /// and needs no plural update because its label text is fixed.
        /// </summary>
        public int MissedAppointments
        {
            get
            {
                return (int)UpDownMissedAppts.Value;
            }
            set
            {
                SetUpdown(UpDownMissedAppts, value);
            }
        }

        /// <summary>
        /// The setter applies plurals itself as well, because ValueChanged does not fire when the
        /// assigned value equals the current one.
        /// </summary>
        public int ConsentDate
        {
            get
            {
                return (int)UpDownConsentDate.Value;
            }
            set
            {
                SetUpdown(UpDownConsentDate, value);
                ChangeToPlural((int)UpDownConsentDate.Value, comboBoxConsentDate);
            }
        }

        public int Questionnaire
        {
            get
            {
                return (int)UpDownQuestionnaire.Value;
            }
            set
            {
                SetUpdown(UpDownQuestionnaire, value);
                ChangeToPlural((int)UpDownQuestionnaire.Value, comboBoxQuestionnaire);
            }
        }

        public int Birthday
        {
            get
            {
                return (int)UpDownBirthday.Value;
            }
            set
            {
                SetUpdown(UpDownBirthday, value);
                ChangeToPlural((int)UpDownBirthday.Value, comboBoxBirthday);
            }
        }


        #endregion //Properties

        #region Methods

        /// <summary>
        /// Clamps to the control's Minimum and Maximum, because assigning an out-of-range Value to
        /// a NumericUpDown throws. With the designer's range of 1 to 99, a saved 0 becomes 1 and a
        /// saved 150 becomes 99.
        /// </summary>
        private void SetUpdown(NumericUpDown upDownCtrl, decimal value)
        {
            if (value < upDownCtrl.Minimum)
            {
                upDownCtrl.Value = upDownCtrl.Minimum;
            }
            else if (value > upDownCtrl.Maximum)
            {
                upDownCtrl.Value = upDownCtrl.Maximum;
            }
            else
            {
                upDownCtrl.Value = value;
            }
        }

        /// <summary>
        /// Returns the display caption for a section. The enum's integer value indexes
        /// m_reportSectionsAndOrderTextCapital, so the caption array must follow the enum's value
        /// order. Sections with a parameter use their caption as a format string with {0}, filled
        /// from the current control values.
        /// </summary>
        private string GetSortOrderString(EHuddleSectionAndOrder selection)
        {
            string tempSortOrderString = string.Empty;
            string tempStringToDisplay = string.Empty;
            int selctionOrder = ((int)selection);

            switch(selection)
            {
                case EHuddleSectionAndOrder.PatientsWithMoreThan_MissedAppointments:
                    tempSortOrderString = m_filter.m_reportSectionsAndOrderTextCapital[selctionOrder];
                    if (MissedAppointments == 1)
                    {
                        // Drops the caption's last character when the count is 1, the same
                        // singular rule ChangeToPlural applies to the time units.
                        tempSortOrderString = tempSortOrderString.Substring(0, (tempSortOrderString.Length - 1));
                    }
                    tempStringToDisplay = string.Format(tempSortOrderString, MissedAppointments);
                    break;

                case EHuddleSectionAndOrder.PatientsWithBirthdayWithin:
                    tempSortOrderString = m_filter.m_reportSectionsAndOrderTextCapital[selctionOrder];
                    // Birthday combo positions equal m_dateTypes indexes, so SelectedIndex is
                    // passed unchanged.
                    tempStringToDisplay = string.Format(tempSortOrderString, m_filter.GetTimeString(Birthday, comboBoxBirthday.SelectedIndex));
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveConsentDate_ago:
                    tempSortOrderString = m_filter.m_reportSectionsAndOrderTextCapital[selctionOrder];
                    // The + 1 maps the combo position back to the m_dateTypes index, because this
                    // combo starts at m_dateTypes[1]. For example, combo index 2 passes 3.
                    tempStringToDisplay = string.Format(tempSortOrderString, m_filter.GetTimeString(ConsentDate, comboBoxConsentDate.SelectedIndex + 1));
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago:
                    tempSortOrderString = m_filter.m_reportSectionsAndOrderTextCapital[selctionOrder];
                    tempStringToDisplay = string.Format(tempSortOrderString, m_filter.GetTimeString(Questionnaire, comboBoxQuestionnaire.SelectedIndex + 1));
                    break;

                case EHuddleSectionAndOrder.PatientsWhoDoNotHave_PhoneNum:
                    tempSortOrderString = m_filter.m_reportSectionsAndOrderTextCapital[selctionOrder];
                    tempStringToDisplay = string.Format(tempSortOrderString, GetPhoneTypesString());
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size:
                    tempSortOrderString = m_filter.m_reportSectionsAndOrderTextCapital[selctionOrder];
                    tempStringToDisplay = string.Format(tempSortOrderString, textBoxAccountBalance.Text);
                    break;

                default:
                    tempStringToDisplay = m_filter.m_reportSectionsAndOrderTextCapital[selctionOrder];
                    break;
            }

            // Falls back to the unformatted caption if formatting produced an empty string; for
            // sections without a parameter both strings are the same caption anyway.
            if (tempStringToDisplay.Length < 1)
            {
                tempStringToDisplay = tempSortOrderString;
            }
            
            return tempStringToDisplay;
        }

        /// <summary>
        /// Joins the chosen phone types with commas and puts "or" before the last one; with "All"
        /// ticked every type counts. For example, selecting three types A, B and C gives "A, B or
        /// C", and a single type gives just its name. The first pass counts the chosen types so the
        /// second pass knows which one is last.
        /// </summary>
        private string GetPhoneTypesString()
        {
            string returnString = string.Empty;
            int i = 0;
            int phoneTypesSelectedCount = 0;
            // Loops over m_filter.PhoneNumberTypes, the same array that filled the list box, so
            // list row i and array entry i name the same type.
            for (i = 0; i < m_filter.PhoneNumberTypes.Length; i++)
            {
                if (listBoxPhoneNumTypes.GetSelected(i) == true || checkBoxAllPhoneNumTypes.Checked == true)
                {
                    phoneTypesSelectedCount++;
                }
            }

            int phoneTypeCounter = 0;
            for (i = 0; i < m_filter.PhoneNumberTypes.Length; i++)
            {
                if (listBoxPhoneNumTypes.GetSelected(i) == true || checkBoxAllPhoneNumTypes.Checked == true)
                {
                    phoneTypeCounter++;
                    if (phoneTypeCounter > 1)
                    {
                        if (phoneTypeCounter == phoneTypesSelectedCount)
                        {
                            returnString += " or ";
                        }
                        else
                        {
                            returnString += ", ";
                        }
                    }

                    returnString += m_filter.PhoneNumberTypes[i];
                }
            }

            return returnString;
        }

        /// <summary>
        /// Swaps the selected row with the one above, in both the working list and the list box,
        /// keeping them parallel. The working list is swapped first, so the ItemCheck raised by
        /// SetItemChecked at the new position maps to the moved section. Row 0 or no selection does
        /// nothing.
        /// </summary>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            int selectedIndex = checkedListBoxSectionOrder.SelectedIndex;
            object selectedItem = checkedListBoxSectionOrder.SelectedItem;

            if (selectedIndex > 0)
            {
                EHuddleSectionAndOrder tempSortOrderObj = m_tmpSectionsAndOrderSavedOrder[selectedIndex];
                m_tmpSectionsAndOrderSavedOrder[selectedIndex] = m_tmpSectionsAndOrderSavedOrder[selectedIndex - 1];
                m_tmpSectionsAndOrderSavedOrder[selectedIndex - 1] = tempSortOrderObj;

                // The check state is read before RemoveAt because a removed and reinserted item
                // comes back unchecked.
                bool tempCheckState = checkedListBoxSectionOrder.GetItemChecked(selectedIndex);
                checkedListBoxSectionOrder.Items.RemoveAt(selectedIndex);
                checkedListBoxSectionOrder.Items.Insert(selectedIndex - 1, selectedItem);
                checkedListBoxSectionOrder.SelectedIndex = (selectedIndex - 1);
                checkedListBoxSectionOrder.SetItemChecked((selectedIndex - 1), tempCheckState);
                EnableUpDownButtons();
            }
        }

        /// <summary>
        /// Mirror of btnMoveUp_Click. The bounds check rejects no selection (-1) and the last row,
        /// so index + 1 is always a valid row.
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            int selectedIndex = checkedListBoxSectionOrder.SelectedIndex;
            object selectedItem = checkedListBoxSectionOrder.SelectedItem;

            if (selectedIndex > -1 && selectedIndex < checkedListBoxSectionOrder.Items.Count - 1)
            {
                EHuddleSectionAndOrder tempSortOrderObj = m_tmpSectionsAndOrderSavedOrder[selectedIndex];
                m_tmpSectionsAndOrderSavedOrder[selectedIndex] = m_tmpSectionsAndOrderSavedOrder[selectedIndex + 1];
                m_tmpSectionsAndOrderSavedOrder[selectedIndex + 1] = tempSortOrderObj;

                bool tempCheckState = checkedListBoxSectionOrder.GetItemChecked(selectedIndex);
                checkedListBoxSectionOrder.Items.RemoveAt(selectedIndex);
                checkedListBoxSectionOrder.Items.Insert(selectedIndex + 1, selectedItem);
                checkedListBoxSectionOrder.SelectedIndex = (selectedIndex + 1);
                checkedListBoxSectionOrder.SetItemChecked((selectedIndex + 1), tempCheckState);
                EnableUpDownButtons();
            }
        }

        /// <summary>
        /// Enables Move Up and Move Down to fit the selected row. With fewer than two rows both are
        /// disabled. With no selection both stay enabled, and the click handlers' index checks then
        /// do nothing.
        /// </summary>
        private void EnableUpDownButtons()
        {
            int tempItemIndex = checkedListBoxSectionOrder.SelectedIndex;
            int tempItemCount = checkedListBoxSectionOrder.Items.Count;

            if (tempItemCount <= 1)
            {
                btnMoveUp.Enabled = false;
                btnMoveDown.Enabled = false;
            }
            else if (tempItemIndex == (tempItemCount - 1))
            {
                btnMoveUp.Enabled = true;
                btnMoveDown.Enabled = false;
            }
            else if (tempItemIndex == 0)
            {
                btnMoveUp.Enabled = false;
                btnMoveDown.Enabled = true;
            }
            else
            {
                btnMoveUp.Enabled = true;
                btnMoveDown.Enabled = true;
            }
        }

        /// <summary>
        /// Sets two tab stops before filling, so the "\t" in each row lines descriptions up in a
        /// second column. Row i corresponds to IDsForContinuingCareTypes[i], which is rebuilt here
        /// in the same order, so a saved row index can be mapped to a recall ID.
        /// </summary>
        private void FillContCareListBox()
        {
            int[] columnTabStops = {60,80};
            string tempStringForList = string.Empty;
            // Reading Handle creates the native list box if it does not exist yet, so the message
            // reaches a real window.
            SendMessage(listBoxCCTypes.Handle.ToInt32(), LB_SETTABSTOPS, columnTabStops.Length, ref columnTabStops[0]);
    
            m_filter.IDsForContinuingCareTypes.Clear();
            foreach (RecallTypeRecord ccType in m_databaseData.ContinuingCareTypes)
            {
                tempStringForList = string.Format("{0} {1}",ccType.Name, "\t" + ccType.Description);
                listBoxCCTypes.Items.Add(tempStringForList);
                m_filter.IDsForContinuingCareTypes.Add((int)ccType.RecallId);
            }
        }

        private void FillApptTypesListBox()
        {
            listBoxAppointmentTypes.Items.Add("<none>");

            foreach (DefApptCodeRecord apptType in m_databaseData.AppointmentTypes)
            {
                listBoxAppointmentTypes.Items.Add(apptType.Description);
            }
        }

        /// <summary>
        /// Numbers rows from 1, and the labels match the 1-based values SaveHuddleOptions stores.
        /// Numbers below 10 get a leading space, giving " 9: ..." and "10: ...".
        /// </summary>
        private void FillBillingTypesListBox()
        {
            string tempStringForList = string.Empty;
            int i = 0;
            foreach (DefBillingTypeRecord billingType in m_databaseData.BillingTypes)
            {
                i++;

                //First and second digits need to be aligned
                //Using " 1:" instead of none is the better of the two evils!
                if (i < 10)
                {
                    tempStringForList = string.Format(" {0}: {1}", i, billingType.Description);
                }
                else
                {
                    tempStringForList = string.Format("{0}: {1}", i, billingType.Description);
                }

                listBoxBillingTypes.Items.Add(tempStringForList);
            }
        }

        private void FillPhoneNumTypesListBox()
        {
            foreach (string phoneType in m_filter.PhoneNumberTypes)
            {
                listBoxPhoneNumTypes.Items.Add(phoneType);
            }
        }

        private void FillApptStatusesListBox()
        {
            int[] columnTabStops = { 60, 80 };
            SendMessage(listBoxAppointmentStatuses.Handle.ToInt32(), LB_SETTABSTOPS, columnTabStops.Length, ref columnTabStops[0]);
            
            listBoxAppointmentStatuses.Items.Add("<none>");
            
            char[] letters;
            string description;
            string[] words;
            
            foreach (DefRsStatusRecord apptStatus in m_databaseData.AppointmentStatuses)
            {
                // An empty description splits to one empty word, which gives a row holding only a
                // tab; a null Description would throw.
                words = apptStatus.Description.Split(' ');
                letters = words[0].ToCharArray();
                description = String.Empty;
                
                for (int i = 1; i < letters.Length; i++)
                {
                    description += letters[i].ToString();
                }

                description += "\t";
                
                for (int i = 1; i < words.Length; i++)
                {
                    if (words[i].Length > 0)
                    {
                        description += words[i] + " ";
                    }
                }

                listBoxAppointmentStatuses.Items.Add(description);
            }

        }

        /// <summary>
        /// Keeps an "All" checkbox and its list consistent. Ticking "All" clears every selection.
        /// Unticking it selects only the first row, so the list never ends up empty while "All" is
        /// off, which ListBoxIndexChanged would read as "All" again. The guard stops the
        /// SelectedIndexChanged events raised here from re-entering.
        /// </summary>
        private void CheckBoxChanged(CheckBox checkBoxAll, ListBox theListBox)
        {
            if (m_listBoxChanging == false)
            {
                m_somethingChanged = true;
                m_listBoxChanging = true;
                if (checkBoxAll.Checked == true)
                {
                    for(int i=0; i < theListBox.Items.Count; i++)
                    {
                        theListBox.SetSelected(i, false);
                    }
                }
                else
                {
                    for (int i = 0; i < theListBox.Items.Count; i++)
                    {
                        theListBox.SetSelected(i, false);
                    }
                    if (theListBox.Items.Count > 0)
                    {
                        theListBox.SetSelected(0, true);
                    }
                }
                m_listBoxChanging = false;
            }
        }

        /// <summary>
        /// Reverse direction: clearing every selection in a list ticks its "All" box, and any
        /// selection unticks it. The guard keeps the resulting CheckedChanged from also changing
        /// the list.
        /// </summary>
        private void ListBoxIndexChanged(CheckBox checkBoxAll, ListBox theListBox)
        {
            if (m_listBoxChanging == false)
            {
                m_somethingChanged = true;
                m_listBoxChanging = true;
                if (theListBox.SelectedIndices.Count == 0)
                {
                    checkBoxAll.Checked = true;
                }
                else
                {
                    checkBoxAll.Checked = false;
                }
                m_listBoxChanging = false;
            }
        }

        private void checkBoxAllApptTypes_CheckedChanged(object sender, EventArgs e)
        {
            CheckBoxChanged(checkBoxAllApptTypes, listBoxAppointmentTypes);
        }

        private void listBoxAppointmentTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListBoxIndexChanged(checkBoxAllApptTypes, listBoxAppointmentTypes);
        }

        private void checkBoxAllCCTypes_CheckedChanged(object sender, EventArgs e)
        {
            CheckBoxChanged(checkBoxAllCCTypes, listBoxCCTypes);
        }

        private void listBoxCCTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListBoxIndexChanged(checkBoxAllCCTypes, listBoxCCTypes);
        }

        private void checkBoxAllPhoneNumTypes_CheckedChanged(object sender, EventArgs e)
        {
            CheckBoxChanged(checkBoxAllPhoneNumTypes, listBoxPhoneNumTypes);
        }

        /// <summary>
        /// Besides syncing "All", refreshes the phone section's caption, because that caption lists
        /// the chosen phone types.
        /// </summary>
        private void listBoxPhoneNumTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListBoxIndexChanged(checkBoxAllPhoneNumTypes, listBoxPhoneNumTypes);
            ResetSortOrderString(EHuddleSectionAndOrder.PatientsWhoDoNotHave_PhoneNum);
        }

        private void checkBoxAllApptStatuses_CheckedChanged(object sender, EventArgs e)
        {
            CheckBoxChanged(checkBoxAllApptStatuses, listBoxAppointmentStatuses);
        }

        private void listBoxAppointmentStatuses_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListBoxIndexChanged(checkBoxAllApptStatuses, listBoxAppointmentStatuses);
        }

        /// <summary>
        /// Accepts only digits, '.' and ','. It rejects null, empty, text starting with a comma,
        /// and a lone "." or ",". For example, "1,234.50" passes, while "-5" and "12a" fail.
        /// ValidateNumericTextBox checks the value with decimal.Parse afterwards.
        /// </summary>
        private bool IsNumeric(string text)
        {
            if (text == null || text.Length < 1 || text[0] == ',')
            {
                return false;
            }

            for (int i = 0; i < text.Length; i++)
            {
                if (IsNumeric(text[i]) == true ||
                    (text[i].ToString() == ".") ||
                    (text[i].ToString() == ","))
                {
                    if (text[i].ToString() == "." && text.Length == 1)
                    {
                        return false;
                    }
                    else if (text[i].ToString() == "," && text.Length == 1)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        private bool IsNumeric(char Letter)
        {
            return Char.IsDigit(Letter);
        }

        /// <summary>
        /// Requires non-empty text that passes IsNumeric and parses to at least zero. Otherwise it
        /// shows a message, focuses the box and selects its text so it can be retyped, and returns
        /// false. A parse exception takes the same path through the catch.
        /// </summary>
        private bool ValidateNumericTextBox(TextBox textBox)
        {
            try
            {
                if (textBox.Text.Equals("") == false && IsNumeric(textBox.Text.ToString()) == true && decimal.Parse(textBox.Text.ToString()) >= 0.00M)
                {
                    return true;
                }
                else
                {
                    MessageBox.Show("Invalid amount.", StringManager.GetString("PelneroDentalSystems"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    textBox.Focus();
                    textBox.SelectAll();
                    return false;
                }
            }
            catch
            {
                MessageBox.Show("Invalid amount.", StringManager.GetString("PelneroDentalSystems"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                textBox.Focus();
                textBox.SelectAll();
                return false;
            }
        }

        /// <summary>
        /// Called only after ValidateNumericTextBox succeeded, so the Parse here is expected to
        /// succeed. Rewriting Text raises TextChanged, which refreshes the balance caption.
        /// </summary>
        private void OutputConvertNumericTextBox(TextBox textBox)
        {
            decimal amount = decimal.Parse(textBox.Text.ToString());

            //This will format the text the way the user should expect it "##,###.##"
            textBox.Text = Utilities.GetMoneyString(amount);
        }

        /// <summary>
        /// Selects the whole number when a spin box gets focus, so typing replaces the value.
        /// </summary>
        private void EnterUpDownControl(object sender, EventArgs e)
        {
            (sender as NumericUpDown).Select(0, (sender as UpDownBase).Text.Length);
        }

        /// <summary>
        /// Shared handler for the sort radio buttons and the day checkboxes.
        /// </summary>
        private void SomethingChanged(object sender, EventArgs e)
        {
            m_somethingChanged = true;
        }

        /// <summary>
        /// Checks run in order: at least one section ticked, at least one day ticked, then a valid
        /// balance. Each failure shows a message, moves focus and returns without closing. Options
        /// are saved only if something changed; then the dialog closes with OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (AtLeastOneCheckBoxSelected() == false)
            {
                MessageBox.Show("At least one Report Section must be selected.  Please select one or more Report Sections.", "Daily Huddle Report",
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                checkedListBoxSectionOrder.Select();
                checkedListBoxSectionOrder.SelectedIndex = 0;
                return;
            }

            if (checkBoxToday.Checked == false && checkBoxTomorrow.Checked == false)
            {
                MessageBox.Show("\"Today\" and/or \"Tomorrow\" must be selected to determine which appointments to use for the report.", "Daily Huddle Report",
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                checkBoxToday.Select();
                checkBoxToday.Focus();
                // Sends Shift+Tab and then Tab, moving focus back one control and forward again so
                // it lands on the Today checkbox through the keyboard.
                SendKeys.Send("+{TAB}");
                SendKeys.Send("{TAB}");
                return;
            }

            if (ValidateNumericTextBox(textBoxAccountBalance))
            {
                OutputConvertNumericTextBox(textBoxAccountBalance);
            }
            else
            {
                return;
            }

            if (m_somethingChanged)
            {
                // Writes into the options held by m_databaseData through a local variable, because
                // a ref argument needs a variable.
                HuddleOptions savedFilterOptions = m_databaseData.m_filterOptions;
                SaveHuddleOptions(ref savedFilterOptions);
            }

            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Stops at the first ticked row; an empty list returns false.
        /// </summary>
        private bool AtLeastOneCheckBoxSelected()
        {
            bool item1Checked = false;
            for (int i = 0; i < checkedListBoxSectionOrder.Items.Count && item1Checked == false; i++)
            {
                if (checkedListBoxSectionOrder.GetItemChecked(i) == true)
                    item1Checked = true;
            }

            return item1Checked;
        }

        /// <summary>
        /// Any selection change counts as a change and updates the move buttons for the new row.
        /// </summary>
        private void checkedListBoxSortOrder_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_somethingChanged = true;
            EnableUpDownButtons();
        }

        /// <summary>
        /// Refreshes the balance caption on every keystroke; the caption shows the raw text before
        /// OK reformats it.
        /// </summary>
        private void textBoxAccountBalance_TextChanged(object sender, EventArgs e)
        {
            m_somethingChanged = true;            
            ResetSortOrderString(EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size);
        }

        private void UpDownMissedAppts_ValueChanged(object sender, EventArgs e)
        {
            m_somethingChanged = true;
            ResetSortOrderString(EHuddleSectionAndOrder.PatientsWithMoreThan_MissedAppointments);
        }

        /// <summary>
        /// Changing the number refreshes the caption and switches the unit names between singular
        /// and plural; the combo handler below only refreshes the caption.
        /// </summary>
        private void UpDownConsentDate_ValueChanged(object sender, EventArgs e)
        {
            m_somethingChanged = true;
            ResetSortOrderString(EHuddleSectionAndOrder.PatientsWhoHaveConsentDate_ago);
            ChangeToPlural((int)UpDownConsentDate.Value, comboBoxConsentDate);
        }

        private void comboBoxConsentDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_somethingChanged = true;
            ResetSortOrderString(EHuddleSectionAndOrder.PatientsWhoHaveConsentDate_ago);
        }

        private void UpDownQuestionnaire_ValueChanged(object sender, EventArgs e)
        {
            m_somethingChanged = true;
            ResetSortOrderString(EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago);
            ChangeToPlural((int)UpDownQuestionnaire.Value, comboBoxQuestionnaire);
        }

        private void comboBoxQuestionnaire_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_somethingChanged = true;
            ResetSortOrderString(EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago);
        }

        private void UpDownBirthday_ValueChanged(object sender, EventArgs e)
        {
            m_somethingChanged = true;
            ResetSortOrderString(EHuddleSectionAndOrder.PatientsWithBirthdayWithin);
            ChangeToPlural((int)UpDownBirthday.Value, comboBoxBirthday);
        }

        private void comboBoxBirthday_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_somethingChanged = true;
            ResetSortOrderString(EHuddleSectionAndOrder.PatientsWithBirthdayWithin);
        }

        private void listBoxBillingTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListBoxIndexChanged(checkBoxAllBillingTypes, listBoxBillingTypes);
        }

        private void checkBoxAllBillingTypes_CheckedChanged(object sender, EventArgs e)
        {
            CheckBoxChanged(checkBoxAllBillingTypes, listBoxBillingTypes);
        }

        /// <summary>
        /// Sets m_somethingChanged only when some row actually goes from unticked to ticked; each
        /// SetItemChecked also raises ItemCheck, which enables the matching option group.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            int i = 0;
            for (i = 0; i < checkedListBoxSectionOrder.Items.Count; i++)
            {
                if (checkedListBoxSectionOrder.GetItemChecked(i) == false)
                {
                    m_somethingChanged = true;
                }
                checkedListBoxSectionOrder.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Mirror of btnSelectAll_Click. It flags a change only if a ticked row is cleared, and
        /// ItemCheck disables the option groups as rows are unticked.
        /// </summary>
        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            int i = 0;
            for (i = 0; i < checkedListBoxSectionOrder.Items.Count; i++)
            {
                if (checkedListBoxSectionOrder.GetItemChecked(i) == true)
                {
                    m_somethingChanged = true;
                }
                checkedListBoxSectionOrder.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// ItemCheck fires before the change is applied, so GetItemChecked still returns the old
        /// state and inverting it gives the new one. For example, ticking an unticked row passes
        /// true. It is skipped under the guard, and EnableGroupBoxes handles the initial load.
        /// </summary>
        private void checkedListBoxSectionOrder_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (m_listBoxChanging == false)
            {
                bool itemIsChecked = checkedListBoxSectionOrder.GetItemChecked(e.Index);
                itemIsChecked = !itemIsChecked;

                EnableGroupBox(e.Index, itemIsChecked);
            }
        }

        /// <summary>
        /// Applies every row's current check state to its option controls.
        /// </summary>
        private void EnableGroupBoxes()
        {
            bool itemIsChecked = false;
            for (int i = 0; i < checkedListBoxSectionOrder.Items.Count; i++)
            {
                itemIsChecked = checkedListBoxSectionOrder.GetItemChecked(i);

                EnableGroupBox(i, itemIsChecked);
            }
        }

        /// <summary>
        /// Looks up the section at the given row through the working list and enables or disables
        /// the controls that set its parameters. Unticking the birthday row, for instance, greys
        /// out its group, number and unit combo. Sections without parameters fall through to
        /// default and change nothing.
        /// </summary>
        private void EnableGroupBox(int index, bool enabled)
        {
            switch (m_tmpSectionsAndOrderSavedOrder[index])
            {
                case EHuddleSectionAndOrder.AppointmentsWithSelectedStatus:
                    listBoxAppointmentStatuses.Enabled = enabled;
                    checkBoxAllApptStatuses.Enabled = enabled;
                    groupBoxApptStatus.Enabled = enabled;
                    break;

                case EHuddleSectionAndOrder.AppointmentsWithSelectedType:
                    groupBoxApptTypes.Enabled = enabled;
                    listBoxAppointmentTypes.Enabled = enabled;
                    checkBoxAllApptTypes.Enabled = enabled;
                    break;

                case EHuddleSectionAndOrder.PatientsWithMoreThan_MissedAppointments:
                    groupBoxMissedAppts.Enabled = enabled;
                    UpDownMissedAppts.Enabled = enabled;
                    labelMissedAppts.Enabled = enabled;
                    break;

                case EHuddleSectionAndOrder.PatientsWithBirthdayWithin:
                    groupBoxBirthday.Enabled = enabled;
                    comboBoxBirthday.Enabled = enabled;
                    UpDownBirthday.Enabled = enabled;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveOverdueContinuingCareWithNoFutureAppointment:
                    groupBoxContinuingCare.Enabled = enabled;
                    listBoxCCTypes.Enabled = enabled;
                    checkBoxAllCCTypes.Enabled = enabled;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveConsentDate_ago:
                    groupBoxConsentDate.Enabled = enabled;
                    UpDownConsentDate.Enabled = enabled;
                    comboBoxConsentDate.Enabled = enabled;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago:
                    groupBoxQuestionnaire.Enabled = enabled;
                    UpDownQuestionnaire.Enabled = enabled;
                    comboBoxQuestionnaire.Enabled = enabled;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoDoNotHave_PhoneNum:
                    groupBoxPhoneNumTypes.Enabled = enabled;
                    listBoxPhoneNumTypes.Enabled = enabled;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size:
                    groupBoxBalance.Enabled = enabled;
                    textBoxAccountBalance.Enabled = enabled;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveSelectedBillingType:
                    groupBoxBillingTypes.Enabled = enabled;
                    listBoxBillingTypes.Enabled = enabled;
                    checkBoxAllBillingTypes.Enabled = enabled;
                    break;

                //These don't have option lists to disable
                case EHuddleSectionAndOrder.PatientsWhoHaveMedicalAlerts:
                case EHuddleSectionAndOrder.PatientsWhoHavePatientFamilyAlerts:
                case EHuddleSectionAndOrder.PatientsWhoHaveNoteInFamilyFile:
                case EHuddleSectionAndOrder.PatientsWhoHaveFamilyMemberWithNoFutureAppointment:
                case EHuddleSectionAndOrder.PatientsWhoHaveNoEmailAddress:
                case EHuddleSectionAndOrder.PatientsWithInsuranceAndEligibilityStatusThatIsNotEligible:
                case EHuddleSectionAndOrder.PatientsWhoHaveNoInsurance:
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds or removes a trailing "s" on every unit in the combo to fit the amount. For
        /// example, with 3 "Week" becomes "Weeks", and with 1 "Weeks" becomes "Week". Amounts of 0
        /// or less leave the items unchanged. Every item needs at least one character, because
        /// Substring(Length - 1) throws on an empty string.
        /// </summary>
        private void ChangeToPlural(int upDownAmount, ComboBox timeComboBox)
        {
            int i = 0;
            for (i = 0; i < timeComboBox.Items.Count; i++)
            {
                string timeString = (string)timeComboBox.Items[i];
                string lastCharInString = timeString.Substring(timeString.Length - 1, 1);
                
                if (upDownAmount == 1 && string.Compare("s", lastCharInString) == 0)
                {
                    timeString = timeString.Substring(0, (timeString.Length - 1));
                }
                else if (upDownAmount > 1 && string.Compare("s", lastCharInString) != 0)
                {
                    timeString += "s";
                }

                timeComboBox.Items[i] = timeString;
            }
        }

        /// <summary>
        /// Rebuilds the rows from Enum.GetValues, which returns the enum values in ascending order,
        /// with every row ticked. The enum must have at least as many values as there are captions.
        /// The options then return to their defaults, and the control events raised mark the dialog
        /// as changed and refresh captions.
        /// </summary>
        private void btnRestoreDefaults_Click(object sender, EventArgs e)
        {
            m_tmpSectionsAndOrderSavedOrder.Clear();
            foreach (EHuddleSectionAndOrder enumVal in Enum.GetValues(typeof(EHuddleSectionAndOrder)))
            {
                m_tmpSectionsAndOrderSavedOrder.Add(enumVal);
            }
            // The guard is off here, so each SetItemChecked below raises ItemCheck and re-enables
            // that row's option group.
            checkedListBoxSectionOrder.Items.Clear();

            int i = 0;
            string tempSrtOrderString;
            for (i = 0; i < m_filter.m_reportSectionsAndOrderTextCapital.Length; i++)
            {
                tempSrtOrderString = GetSortOrderString(m_tmpSectionsAndOrderSavedOrder[i]);

                checkedListBoxSectionOrder.Items.Add(tempSrtOrderString);
                checkedListBoxSectionOrder.SetItemChecked(i, true);
            }

            radioByProvider.Checked = true;
            checkBoxToday.Checked = true;
            checkBoxTomorrow.Checked = false;
            UpDownMissedAppts.Value = 1;
            UpDownConsentDate.Value = 1;
            comboBoxConsentDate.SelectedIndex = 2;
            UpDownBirthday.Value = 1;
            comboBoxBirthday.SelectedIndex = 2;
            UpDownQuestionnaire.Value = 1;
            comboBoxQuestionnaire.SelectedIndex = 2;
            // Same default balance that textBoxAccountBalance_Leave restores for an empty box.
            textBoxAccountBalance.Text = "10.00";

            // With the guard off, ticking each "All" box runs CheckBoxChanged, which clears that
            // list's selections.
            checkBoxAllApptTypes.Checked = true;
            checkBoxAllPhoneNumTypes.Checked = true;
            checkBoxAllApptStatuses.Checked = true;
            checkBoxAllCCTypes.Checked = true;
            checkBoxAllBillingTypes.Checked = true;
        }

        /// <summary>
        /// Leaving the box empty puts back "10.00", so OK's validation does not reject an empty
        /// field.
        /// </summary>
        private void textBoxAccountBalance_Leave(object sender, EventArgs e)
        {
            if(textBoxAccountBalance.Text.Length < 1)
            {
                textBoxAccountBalance.Text = "10.00";
            }
        }

        private void btnHelp_Click_1(object sender, EventArgs e)
        {
            ContextSensitiveHelpController.OpenHelp(HelpTopic.DailyHuddleReport);
        }


        #endregion //Methods

        #region Windows Form Designer generated code

        /// <summary>
        /// Container that Dispose cleans up.
        /// </summary>
        private IContainer components = null;
        private CheckedListBox checkedListBoxSectionOrder;
        private GroupBox groupBox1;
        private Button btnMoveDown;
        private Button btnMoveUp;
        private Button btnCancel;
        private Button btnOK;
        private GroupBox groupBox2;
        private RadioButton radioByPatient;
        private RadioButton radioByDateTime;
        private RadioButton radioByProvider;
        private GroupBox groupBoxApptTypes;
        private ListBox listBoxAppointmentTypes;
        private GroupBox groupBoxContinuingCare;
        private ListBox listBoxCCTypes;
        private CheckBox checkBoxAllApptTypes;
        private CheckBox checkBoxAllCCTypes;
        private GroupBox groupBoxPhoneNumTypes;
        private ListBox listBoxPhoneNumTypes;
        private CheckBox checkBoxAllPhoneNumTypes;
        private GroupBox groupBoxApptStatus;
        private CheckBox checkBoxAllApptStatuses;
        private ListBox listBoxAppointmentStatuses;
        private GroupBox groupBoxConsentDate;
        private ComboBox comboBoxConsentDate;
        private NumericUpDown UpDownConsentDate;
        private GroupBox groupBoxQuestionnaire;
        private ComboBox comboBoxQuestionnaire;
        private NumericUpDown UpDownQuestionnaire;
        private GroupBox groupBoxBirthday;
        private ComboBox comboBoxBirthday;
        private NumericUpDown UpDownBirthday;
        private GroupBox groupBoxBalance;
        private TextBox textBoxAccountBalance;
        private GroupBox groupBoxMissedAppts;
        private NumericUpDown UpDownMissedAppts;
        private Label labelMissedAppts;
        private GroupBox groupBox12;
        private CheckBox checkBoxTomorrow;
        private CheckBox checkBoxToday;
        private GroupBox groupBoxBillingTypes;
        private ListBox listBoxBillingTypes;
        private CheckBox checkBoxAllBillingTypes;
        private Button btnRemoveAll;
        private Button btnSelectAll;
        private Button btnRestoreDefaults;
        private Button btnHelp;

        /// <summary>
        /// Disposes the designer container and then lets Form release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires each event to the handlers above. The four spin boxes
        /// range from 1 to 99, which is the range SetUpdown clamps to. Cancel is both CancelButton
        /// and DialogResult.Cancel, so Escape closes without saving. OK has no DialogResult and
        /// closes only through btnOK_Click after its checks. ControlBox is off, so the title bar
        /// has no close button.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkedListBoxSectionOrder = new CheckedListBox();
            this.groupBox1 = new GroupBox();
            this.btnRemoveAll = new Button();
            this.btnSelectAll = new Button();
            this.btnMoveDown = new Button();
            this.btnMoveUp = new Button();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.groupBox2 = new GroupBox();
            this.radioByPatient = new RadioButton();
            this.radioByDateTime = new RadioButton();
            this.radioByProvider = new RadioButton();
            this.groupBoxApptTypes = new GroupBox();
            this.checkBoxAllApptTypes = new CheckBox();
            this.listBoxAppointmentTypes = new ListBox();
            this.groupBoxContinuingCare = new GroupBox();
            this.checkBoxAllCCTypes = new CheckBox();
            this.listBoxCCTypes = new ListBox();
            this.groupBoxPhoneNumTypes = new GroupBox();
            this.listBoxPhoneNumTypes = new ListBox();
            this.checkBoxAllPhoneNumTypes = new CheckBox();
            this.groupBoxApptStatus = new GroupBox();
            this.checkBoxAllApptStatuses = new CheckBox();
            this.listBoxAppointmentStatuses = new ListBox();
            this.groupBoxConsentDate = new GroupBox();
            this.comboBoxConsentDate = new ComboBox();
            this.UpDownConsentDate = new NumericUpDown();
            this.groupBoxQuestionnaire = new GroupBox();
            this.comboBoxQuestionnaire = new ComboBox();
            this.UpDownQuestionnaire = new NumericUpDown();
            this.groupBoxBirthday = new GroupBox();
            this.comboBoxBirthday = new ComboBox();
            this.UpDownBirthday = new NumericUpDown();
            this.groupBoxBalance = new GroupBox();
            this.textBoxAccountBalance = new TextBox();
            this.groupBoxMissedAppts = new GroupBox();
            this.labelMissedAppts = new Label();
            this.UpDownMissedAppts = new NumericUpDown();
            this.groupBox12 = new GroupBox();
            this.checkBoxTomorrow = new CheckBox();
            this.checkBoxToday = new CheckBox();
            this.groupBoxBillingTypes = new GroupBox();
            this.listBoxBillingTypes = new ListBox();
            this.checkBoxAllBillingTypes = new CheckBox();
            this.btnRestoreDefaults = new Button();
            this.btnHelp = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBoxApptTypes.SuspendLayout();
            this.groupBoxContinuingCare.SuspendLayout();
            this.groupBoxPhoneNumTypes.SuspendLayout();
            this.groupBoxApptStatus.SuspendLayout();
            this.groupBoxConsentDate.SuspendLayout();
            ((ISupportInitialize)(this.UpDownConsentDate)).BeginInit();
            this.groupBoxQuestionnaire.SuspendLayout();
            ((ISupportInitialize)(this.UpDownQuestionnaire)).BeginInit();
            this.groupBoxBirthday.SuspendLayout();
            ((ISupportInitialize)(this.UpDownBirthday)).BeginInit();
            this.groupBoxBalance.SuspendLayout();
            this.groupBoxMissedAppts.SuspendLayout();
            ((ISupportInitialize)(this.UpDownMissedAppts)).BeginInit();
            this.groupBox12.SuspendLayout();
            this.groupBoxBillingTypes.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkedListBoxSectionOrder
            // 
            this.checkedListBoxSectionOrder.CheckOnClick = true;
            this.checkedListBoxSectionOrder.FormattingEnabled = true;
            this.checkedListBoxSectionOrder.Location = new Point(6, 19);
            this.checkedListBoxSectionOrder.Name = "checkedListBoxSectionOrder";
            this.checkedListBoxSectionOrder.Size = new Size(411, 379);
            this.checkedListBoxSectionOrder.TabIndex = 2;
            this.checkedListBoxSectionOrder.ThreeDCheckBoxes = true;
            this.checkedListBoxSectionOrder.ItemCheck += new ItemCheckEventHandler(this.checkedListBoxSectionOrder_ItemCheck);
            this.checkedListBoxSectionOrder.SelectedIndexChanged += new EventHandler(this.checkedListBoxSortOrder_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnRemoveAll);
            this.groupBox1.Controls.Add(this.btnSelectAll);
            this.groupBox1.Controls.Add(this.btnMoveDown);
            this.groupBox1.Controls.Add(this.btnMoveUp);
            this.groupBox1.Controls.Add(this.checkedListBoxSectionOrder);
            this.groupBox1.Location = new Point(7, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(506, 411);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select Report &Sections && Order";
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.Location = new Point(426, 147);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new Size(75, 23);
            this.btnRemoveAll.TabIndex = 6;
            this.btnRemoveAll.Text = "Remove All";
            this.btnRemoveAll.UseVisualStyleBackColor = true;
            this.btnRemoveAll.Click += new EventHandler(this.btnRemoveAll_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new Point(426, 117);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new Size(75, 23);
            this.btnSelectAll.TabIndex = 5;
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new EventHandler(this.btnSelectAll_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Location = new Point(425, 48);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new Size(75, 23);
            this.btnMoveDown.TabIndex = 4;
            this.btnMoveDown.Text = "Move Down";
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Location = new Point(425, 19);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new Size(75, 23);
            this.btnMoveUp.TabIndex = 3;
            this.btnMoveUp.Text = "Move Up";
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new EventHandler(this.btnMoveUp_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(794, 677);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOK.Location = new Point(713, 677);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioByPatient);
            this.groupBox2.Controls.Add(this.radioByDateTime);
            this.groupBox2.Controls.Add(this.radioByProvider);
            this.groupBox2.Location = new Point(7, 429);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(261, 95);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Sort Options";
            // 
            // radioByPatient
            // 
            this.radioByPatient.AutoSize = true;
            this.radioByPatient.Location = new Point(7, 68);
            this.radioByPatient.Name = "radioByPatient";
            this.radioByPatient.Size = new Size(172, 17);
            this.radioByPatient.TabIndex = 2;
            this.radioByPatient.TabStop = true;
            this.radioByPatient.Text = "By Patient and then Date/Time";
            this.radioByPatient.UseVisualStyleBackColor = true;
            this.radioByPatient.CheckedChanged += new EventHandler(this.SomethingChanged);
            // 
            // radioByDateTime
            // 
            this.radioByDateTime.AutoSize = true;
            this.radioByDateTime.Location = new Point(7, 44);
            this.radioByDateTime.Name = "radioByDateTime";
            this.radioByDateTime.Size = new Size(172, 17);
            this.radioByDateTime.TabIndex = 1;
            this.radioByDateTime.TabStop = true;
            this.radioByDateTime.Text = "By Date/Time and then Patient";
            this.radioByDateTime.UseVisualStyleBackColor = true;
            this.radioByDateTime.CheckedChanged += new EventHandler(this.SomethingChanged);
            // 
            // radioByProvider
            // 
            this.radioByProvider.AutoSize = true;
            this.radioByProvider.Location = new Point(7, 20);
            this.radioByProvider.Name = "radioByProvider";
            this.radioByProvider.Size = new Size(217, 17);
            this.radioByProvider.TabIndex = 0;
            this.radioByProvider.TabStop = true;
            this.radioByProvider.Text = "By Provider, Date/Time and then Patient";
            this.radioByProvider.UseVisualStyleBackColor = true;
            this.radioByProvider.CheckedChanged += new EventHandler(this.SomethingChanged);
            // 
            // groupBoxApptTypes
            // 
            this.groupBoxApptTypes.Controls.Add(this.checkBoxAllApptTypes);
            this.groupBoxApptTypes.Controls.Add(this.listBoxAppointmentTypes);
            this.groupBoxApptTypes.Location = new Point(519, 13);
            this.groupBoxApptTypes.Name = "groupBoxApptTypes";
            this.groupBoxApptTypes.Size = new Size(165, 128);
            this.groupBoxApptTypes.TabIndex = 7;
            this.groupBoxApptTypes.TabStop = false;
            this.groupBoxApptTypes.Text = "Select Appointment TYPEs*";
            // 
            // checkBoxAllApptTypes
            // 
            this.checkBoxAllApptTypes.AutoSize = true;
            this.checkBoxAllApptTypes.Location = new Point(7, 20);
            this.checkBoxAllApptTypes.Name = "checkBoxAllApptTypes";
            this.checkBoxAllApptTypes.Size = new Size(37, 17);
            this.checkBoxAllApptTypes.TabIndex = 1;
            this.checkBoxAllApptTypes.Text = "All";
            this.checkBoxAllApptTypes.UseVisualStyleBackColor = true;
            this.checkBoxAllApptTypes.CheckedChanged += new EventHandler(this.checkBoxAllApptTypes_CheckedChanged);
            // 
            // listBoxAppointmentTypes
            // 
            this.listBoxAppointmentTypes.FormattingEnabled = true;
            this.listBoxAppointmentTypes.Location = new Point(7, 47);
            this.listBoxAppointmentTypes.Name = "listBoxAppointmentTypes";
            this.listBoxAppointmentTypes.SelectionMode = SelectionMode.MultiSimple;
            this.listBoxAppointmentTypes.Size = new Size(140, 69);
            this.listBoxAppointmentTypes.TabIndex = 0;
            this.listBoxAppointmentTypes.SelectedIndexChanged += new EventHandler(this.listBoxAppointmentTypes_SelectedIndexChanged);
            // 
            // groupBoxContinuingCare
            // 
            this.groupBoxContinuingCare.Controls.Add(this.checkBoxAllCCTypes);
            this.groupBoxContinuingCare.Controls.Add(this.listBoxCCTypes);
            this.groupBoxContinuingCare.Location = new Point(519, 343);
            this.groupBoxContinuingCare.Name = "groupBoxContinuingCare";
            this.groupBoxContinuingCare.Size = new Size(351, 193);
            this.groupBoxContinuingCare.TabIndex = 8;
            this.groupBoxContinuingCare.TabStop = false;
            this.groupBoxContinuingCare.Text = "Select CONTINUING CARE* Types";
            // 
            // checkBoxAllCCTypes
            // 
            this.checkBoxAllCCTypes.AutoSize = true;
            this.checkBoxAllCCTypes.Location = new Point(11, 20);
            this.checkBoxAllCCTypes.Name = "checkBoxAllCCTypes";
            this.checkBoxAllCCTypes.Size = new Size(37, 17);
            this.checkBoxAllCCTypes.TabIndex = 1;
            this.checkBoxAllCCTypes.Text = "All";
            this.checkBoxAllCCTypes.UseVisualStyleBackColor = true;
            this.checkBoxAllCCTypes.CheckedChanged += new EventHandler(this.checkBoxAllCCTypes_CheckedChanged);
            // 
            // listBoxCCTypes
            // 
            this.listBoxCCTypes.FormattingEnabled = true;
            this.listBoxCCTypes.Location = new Point(11, 47);
            this.listBoxCCTypes.Name = "listBoxCCTypes";
            this.listBoxCCTypes.SelectionMode = SelectionMode.MultiSimple;
            this.listBoxCCTypes.Size = new Size(320, 134);
            this.listBoxCCTypes.TabIndex = 0;
            this.listBoxCCTypes.SelectedIndexChanged += new EventHandler(this.listBoxCCTypes_SelectedIndexChanged);
            // 
            // groupBoxPhoneNumTypes
            // 
            this.groupBoxPhoneNumTypes.Controls.Add(this.listBoxPhoneNumTypes);
            this.groupBoxPhoneNumTypes.Controls.Add(this.checkBoxAllPhoneNumTypes);
            this.groupBoxPhoneNumTypes.Location = new Point(690, 13);
            this.groupBoxPhoneNumTypes.Name = "groupBoxPhoneNumTypes";
            this.groupBoxPhoneNumTypes.Size = new Size(180, 128);
            this.groupBoxPhoneNumTypes.TabIndex = 9;
            this.groupBoxPhoneNumTypes.TabStop = false;
            this.groupBoxPhoneNumTypes.Text = "Select PHONE* Number Types";
            // 
            // listBoxPhoneNumTypes
            // 
            this.listBoxPhoneNumTypes.FormattingEnabled = true;
            this.listBoxPhoneNumTypes.Location = new Point(10, 48);
            this.listBoxPhoneNumTypes.Name = "listBoxPhoneNumTypes";
            this.listBoxPhoneNumTypes.SelectionMode = SelectionMode.MultiSimple;
            this.listBoxPhoneNumTypes.Size = new Size(150, 69);
            this.listBoxPhoneNumTypes.TabIndex = 1;
            this.listBoxPhoneNumTypes.SelectedIndexChanged += new EventHandler(this.listBoxPhoneNumTypes_SelectedIndexChanged);
            // 
            // checkBoxAllPhoneNumTypes
            // 
            this.checkBoxAllPhoneNumTypes.AutoSize = true;
            this.checkBoxAllPhoneNumTypes.Location = new Point(20, 18);
            this.checkBoxAllPhoneNumTypes.Name = "checkBoxAllPhoneNumTypes";
            this.checkBoxAllPhoneNumTypes.Size = new Size(37, 17);
            this.checkBoxAllPhoneNumTypes.TabIndex = 0;
            this.checkBoxAllPhoneNumTypes.Text = "All";
            this.checkBoxAllPhoneNumTypes.UseVisualStyleBackColor = true;
            this.checkBoxAllPhoneNumTypes.CheckedChanged += new EventHandler(this.checkBoxAllPhoneNumTypes_CheckedChanged);
            // 
            // groupBoxApptStatus
            // 
            this.groupBoxApptStatus.Controls.Add(this.checkBoxAllApptStatuses);
            this.groupBoxApptStatus.Controls.Add(this.listBoxAppointmentStatuses);
            this.groupBoxApptStatus.Location = new Point(519, 147);
            this.groupBoxApptStatus.Name = "groupBoxApptStatus";
            this.groupBoxApptStatus.Size = new Size(351, 190);
            this.groupBoxApptStatus.TabIndex = 10;
            this.groupBoxApptStatus.TabStop = false;
            this.groupBoxApptStatus.Text = "Select Appointment STATUSes*";
            // 
            // checkBoxAllApptStatuses
            // 
            this.checkBoxAllApptStatuses.AutoSize = true;
            this.checkBoxAllApptStatuses.Location = new Point(12, 20);
            this.checkBoxAllApptStatuses.Name = "checkBoxAllApptStatuses";
            this.checkBoxAllApptStatuses.Size = new Size(37, 17);
            this.checkBoxAllApptStatuses.TabIndex = 1;
            this.checkBoxAllApptStatuses.Text = "All";
            this.checkBoxAllApptStatuses.UseVisualStyleBackColor = true;
            this.checkBoxAllApptStatuses.CheckedChanged += new EventHandler(this.checkBoxAllApptStatuses_CheckedChanged);
            // 
            // listBoxAppointmentStatuses
            // 
            this.listBoxAppointmentStatuses.FormattingEnabled = true;
            this.listBoxAppointmentStatuses.Location = new Point(12, 47);
            this.listBoxAppointmentStatuses.Name = "listBoxAppointmentStatuses";
            this.listBoxAppointmentStatuses.SelectionMode = SelectionMode.MultiSimple;
            this.listBoxAppointmentStatuses.Size = new Size(319, 134);
            this.listBoxAppointmentStatuses.TabIndex = 0;
            this.listBoxAppointmentStatuses.SelectedIndexChanged += new EventHandler(this.listBoxAppointmentStatuses_SelectedIndexChanged);
            // 
            // groupBoxConsentDate
            // 
            this.groupBoxConsentDate.Controls.Add(this.comboBoxConsentDate);
            this.groupBoxConsentDate.Controls.Add(this.UpDownConsentDate);
            this.groupBoxConsentDate.Location = new Point(276, 429);
            this.groupBoxConsentDate.Name = "groupBoxConsentDate";
            this.groupBoxConsentDate.Size = new Size(237, 59);
            this.groupBoxConsentDate.TabIndex = 11;
            this.groupBoxConsentDate.TabStop = false;
            this.groupBoxConsentDate.Text = "&CONSENT* Date older than:";
            // 
            // comboBoxConsentDate
            // 
            this.comboBoxConsentDate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxConsentDate.FormattingEnabled = true;
            this.comboBoxConsentDate.Location = new Point(69, 25);
            this.comboBoxConsentDate.Name = "comboBoxConsentDate";
            this.comboBoxConsentDate.Size = new Size(121, 21);
            this.comboBoxConsentDate.TabIndex = 1;
            this.comboBoxConsentDate.SelectedIndexChanged += new EventHandler(this.comboBoxConsentDate_SelectedIndexChanged);
            // 
            // UpDownConsentDate
            // 
            this.UpDownConsentDate.Location = new Point(25, 25);
            this.UpDownConsentDate.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.UpDownConsentDate.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.UpDownConsentDate.Name = "UpDownConsentDate";
            this.UpDownConsentDate.Size = new Size(38, 20);
            this.UpDownConsentDate.TabIndex = 0;
            this.UpDownConsentDate.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.UpDownConsentDate.ValueChanged += new EventHandler(this.UpDownConsentDate_ValueChanged);
            this.UpDownConsentDate.Enter += new EventHandler(this.EnterUpDownControl);
            // 
            // groupBoxQuestionnaire
            // 
            this.groupBoxQuestionnaire.Controls.Add(this.comboBoxQuestionnaire);
            this.groupBoxQuestionnaire.Controls.Add(this.UpDownQuestionnaire);
            this.groupBoxQuestionnaire.Location = new Point(276, 503);
            this.groupBoxQuestionnaire.Name = "groupBoxQuestionnaire";
            this.groupBoxQuestionnaire.Size = new Size(237, 59);
            this.groupBoxQuestionnaire.TabIndex = 12;
            this.groupBoxQuestionnaire.TabStop = false;
            this.groupBoxQuestionnaire.Text = "&QUESTIONNAIRE* Response older than:";
            // 
            // comboBoxQuestionnaire
            // 
            this.comboBoxQuestionnaire.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxQuestionnaire.FormattingEnabled = true;
            this.comboBoxQuestionnaire.Location = new Point(70, 25);
            this.comboBoxQuestionnaire.Name = "comboBoxQuestionnaire";
            this.comboBoxQuestionnaire.Size = new Size(121, 21);
            this.comboBoxQuestionnaire.TabIndex = 1;
            this.comboBoxQuestionnaire.SelectedIndexChanged += new EventHandler(this.comboBoxQuestionnaire_SelectedIndexChanged);
            // 
            // UpDownQuestionnaire
            // 
            this.UpDownQuestionnaire.Location = new Point(25, 25);
            this.UpDownQuestionnaire.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.UpDownQuestionnaire.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.UpDownQuestionnaire.Name = "UpDownQuestionnaire";
            this.UpDownQuestionnaire.Size = new Size(38, 20);
            this.UpDownQuestionnaire.TabIndex = 0;
            this.UpDownQuestionnaire.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.UpDownQuestionnaire.ValueChanged += new EventHandler(this.UpDownQuestionnaire_ValueChanged);
            this.UpDownQuestionnaire.Enter += new EventHandler(this.EnterUpDownControl);
            // 
            // groupBoxBirthday
            // 
            this.groupBoxBirthday.Controls.Add(this.comboBoxBirthday);
            this.groupBoxBirthday.Controls.Add(this.UpDownBirthday);
            this.groupBoxBirthday.Location = new Point(276, 575);
            this.groupBoxBirthday.Name = "groupBoxBirthday";
            this.groupBoxBirthday.Size = new Size(237, 59);
            this.groupBoxBirthday.TabIndex = 13;
            this.groupBoxBirthday.TabStop = false;
            this.groupBoxBirthday.Text = "BIRTHDAY* within:";
            // 
            // comboBoxBirthday
            // 
            this.comboBoxBirthday.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxBirthday.FormattingEnabled = true;
            this.comboBoxBirthday.Location = new Point(69, 24);
            this.comboBoxBirthday.Name = "comboBoxBirthday";
            this.comboBoxBirthday.Size = new Size(121, 21);
            this.comboBoxBirthday.TabIndex = 1;
            this.comboBoxBirthday.SelectedIndexChanged += new EventHandler(this.comboBoxBirthday_SelectedIndexChanged);
            // 
            // UpDownBirthday
            // 
            this.UpDownBirthday.Location = new Point(24, 24);
            this.UpDownBirthday.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.UpDownBirthday.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.UpDownBirthday.Name = "UpDownBirthday";
            this.UpDownBirthday.Size = new Size(38, 20);
            this.UpDownBirthday.TabIndex = 0;
            this.UpDownBirthday.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.UpDownBirthday.ValueChanged += new EventHandler(this.UpDownBirthday_ValueChanged);
            this.UpDownBirthday.Enter += new EventHandler(this.EnterUpDownControl);
            // 
            // groupBoxBalance
            // 
            this.groupBoxBalance.Controls.Add(this.textBoxAccountBalance);
            this.groupBoxBalance.Location = new Point(276, 648);
            this.groupBoxBalance.Name = "groupBoxBalance";
            this.groupBoxBalance.Size = new Size(237, 51);
            this.groupBoxBalance.TabIndex = 14;
            this.groupBoxBalance.TabStop = false;
            this.groupBoxBalance.Text = "Account BALANCE* o&ver:";
            // 
            // textBoxAccountBalance
            // 
            this.textBoxAccountBalance.Location = new Point(20, 20);
            this.textBoxAccountBalance.MaxLength = 10;
            this.textBoxAccountBalance.Name = "textBoxAccountBalance";
            this.textBoxAccountBalance.Size = new Size(100, 20);
            this.textBoxAccountBalance.TabIndex = 0;
            this.textBoxAccountBalance.TextAlign = HorizontalAlignment.Right;
            this.textBoxAccountBalance.TextChanged += new EventHandler(this.textBoxAccountBalance_TextChanged);
            this.textBoxAccountBalance.Leave += new EventHandler(this.textBoxAccountBalance_Leave);
            // 
            // groupBoxMissedAppts
            // 
            this.groupBoxMissedAppts.Controls.Add(this.labelMissedAppts);
            this.groupBoxMissedAppts.Controls.Add(this.UpDownMissedAppts);
            this.groupBoxMissedAppts.Location = new Point(7, 609);
            this.groupBoxMissedAppts.Name = "groupBoxMissedAppts";
            this.groupBoxMissedAppts.Size = new Size(261, 51);
            this.groupBoxMissedAppts.TabIndex = 15;
            this.groupBoxMissedAppts.TabStop = false;
            this.groupBoxMissedAppts.Text = "Number of &MISSED* Appointments";
            // 
            // labelMissedAppts
            // 
            this.labelMissedAppts.AutoSize = true;
            this.labelMissedAppts.Location = new Point(59, 23);
            this.labelMissedAppts.Name = "labelMissedAppts";
            this.labelMissedAppts.Size = new Size(107, 13);
            this.labelMissedAppts.TabIndex = 1;
            this.labelMissedAppts.Text = "Missed Appointments";
            // 
            // UpDownMissedAppts
            // 
            this.UpDownMissedAppts.Location = new Point(13, 20);
            this.UpDownMissedAppts.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.UpDownMissedAppts.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.UpDownMissedAppts.Name = "UpDownMissedAppts";
            this.UpDownMissedAppts.Size = new Size(40, 20);
            this.UpDownMissedAppts.TabIndex = 0;
            this.UpDownMissedAppts.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.UpDownMissedAppts.ValueChanged += new EventHandler(this.UpDownMissedAppts_ValueChanged);
            this.UpDownMissedAppts.Enter += new EventHandler(this.EnterUpDownControl);
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.checkBoxTomorrow);
            this.groupBox12.Controls.Add(this.checkBoxToday);
            this.groupBox12.Location = new Point(7, 530);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new Size(261, 73);
            this.groupBox12.TabIndex = 16;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "&Use Appointments for:";
            // 
            // checkBoxTomorrow
            // 
            this.checkBoxTomorrow.AutoSize = true;
            this.checkBoxTomorrow.Location = new Point(6, 47);
            this.checkBoxTomorrow.Name = "checkBoxTomorrow";
            this.checkBoxTomorrow.Size = new Size(73, 17);
            this.checkBoxTomorrow.TabIndex = 4;
            this.checkBoxTomorrow.Text = "Tomorrow";
            this.checkBoxTomorrow.UseVisualStyleBackColor = true;
            this.checkBoxTomorrow.CheckedChanged += new EventHandler(this.SomethingChanged);
            // 
            // checkBoxToday
            // 
            this.checkBoxToday.AutoSize = true;
            this.checkBoxToday.Location = new Point(6, 23);
            this.checkBoxToday.Name = "checkBoxToday";
            this.checkBoxToday.Size = new Size(56, 17);
            this.checkBoxToday.TabIndex = 3;
            this.checkBoxToday.Text = "Today";
            this.checkBoxToday.UseVisualStyleBackColor = true;
            this.checkBoxToday.CheckedChanged += new EventHandler(this.SomethingChanged);
            // 
            // groupBoxBillingTypes
            // 
            this.groupBoxBillingTypes.Controls.Add(this.listBoxBillingTypes);
            this.groupBoxBillingTypes.Controls.Add(this.checkBoxAllBillingTypes);
            this.groupBoxBillingTypes.Location = new Point(519, 542);
            this.groupBoxBillingTypes.Name = "groupBoxBillingTypes";
            this.groupBoxBillingTypes.Size = new Size(351, 126);
            this.groupBoxBillingTypes.TabIndex = 17;
            this.groupBoxBillingTypes.TabStop = false;
            this.groupBoxBillingTypes.Text = "Select BILLING* Types";
            // 
            // listBoxBillingTypes
            // 
            this.listBoxBillingTypes.FormattingEnabled = true;
            this.listBoxBillingTypes.Location = new Point(12, 48);
            this.listBoxBillingTypes.Name = "listBoxBillingTypes";
            this.listBoxBillingTypes.SelectionMode = SelectionMode.MultiSimple;
            this.listBoxBillingTypes.Size = new Size(319, 69);
            this.listBoxBillingTypes.TabIndex = 1;
            this.listBoxBillingTypes.SelectedIndexChanged += new EventHandler(this.listBoxBillingTypes_SelectedIndexChanged);
            // 
            // checkBoxAllBillingTypes
            // 
            this.checkBoxAllBillingTypes.AutoSize = true;
            this.checkBoxAllBillingTypes.Location = new Point(12, 25);
            this.checkBoxAllBillingTypes.Name = "checkBoxAllBillingTypes";
            this.checkBoxAllBillingTypes.Size = new Size(37, 17);
            this.checkBoxAllBillingTypes.TabIndex = 0;
            this.checkBoxAllBillingTypes.Text = "All";
            this.checkBoxAllBillingTypes.UseVisualStyleBackColor = true;
            this.checkBoxAllBillingTypes.CheckedChanged += new EventHandler(this.checkBoxAllBillingTypes_CheckedChanged);
            // 
            // btnRestoreDefaults
            // 
            this.btnRestoreDefaults.Location = new Point(519, 676);
            this.btnRestoreDefaults.Name = "btnRestoreDefaults";
            this.btnRestoreDefaults.Size = new Size(101, 23);
            this.btnRestoreDefaults.TabIndex = 18;
            this.btnRestoreDefaults.Text = "&Restore Defaults";
            this.btnRestoreDefaults.UseVisualStyleBackColor = true;
            this.btnRestoreDefaults.Click += new EventHandler(this.btnRestoreDefaults_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Image = Resources.help;
            this.btnHelp.Location = new Point(7, 667);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new Size(32, 32);
            this.btnHelp.TabIndex = 19;
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click_1);
            // 
            // AppointedPatListSetup
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(881, 712);
            this.ControlBox = false;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnRestoreDefaults);
            this.Controls.Add(this.groupBoxBillingTypes);
            this.Controls.Add(this.groupBox12);
            this.Controls.Add(this.groupBoxMissedAppts);
            this.Controls.Add(this.groupBoxBalance);
            this.Controls.Add(this.groupBoxBirthday);
            this.Controls.Add(this.groupBoxQuestionnaire);
            this.Controls.Add(this.groupBoxConsentDate);
            this.Controls.Add(this.groupBoxApptStatus);
            this.Controls.Add(this.groupBoxPhoneNumTypes);
            this.Controls.Add(this.groupBoxContinuingCare);
            this.Controls.Add(this.groupBoxApptTypes);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "AppointedPatListSetup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Scheduled Patients Setup";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBoxApptTypes.ResumeLayout(false);
            this.groupBoxApptTypes.PerformLayout();
            this.groupBoxContinuingCare.ResumeLayout(false);
            this.groupBoxContinuingCare.PerformLayout();
            this.groupBoxPhoneNumTypes.ResumeLayout(false);
            this.groupBoxPhoneNumTypes.PerformLayout();
            this.groupBoxApptStatus.ResumeLayout(false);
            this.groupBoxApptStatus.PerformLayout();
            this.groupBoxConsentDate.ResumeLayout(false);
            ((ISupportInitialize)(this.UpDownConsentDate)).EndInit();
            this.groupBoxQuestionnaire.ResumeLayout(false);
            ((ISupportInitialize)(this.UpDownQuestionnaire)).EndInit();
            this.groupBoxBirthday.ResumeLayout(false);
            ((ISupportInitialize)(this.UpDownBirthday)).EndInit();
            this.groupBoxBalance.ResumeLayout(false);
            this.groupBoxBalance.PerformLayout();
            this.groupBoxMissedAppts.ResumeLayout(false);
            this.groupBoxMissedAppts.PerformLayout();
            ((ISupportInitialize)(this.UpDownMissedAppts)).EndInit();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.groupBoxBillingTypes.ResumeLayout(false);
            this.groupBoxBillingTypes.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
