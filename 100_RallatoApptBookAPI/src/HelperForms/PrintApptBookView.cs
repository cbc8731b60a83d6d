/*
 * Runs a modal dialog that prints appointment-book views. The user picks providers, operatories,
 * nine display lines, an hour range and any of day, week or month views, then the dialog writes
 * one report record per checked view. The Print button launches an external print program, and the
 * Batch button leaves the records unprinted. Change handlers copy each control's state into the
 * currently selected theme object, and ApplyPrintOptions pushes a theme back into the controls.
 * ImChangingMyself and m_listBoxChanging stop those two directions from feeding each other.
 * Validation runs before printing or batching, on OK, and again in FormClosing, which cancels the
 * close while the data is invalid.
 */
using Infragistics.Win.Misc;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.WinInvoke;
using Rallato.Controls.Core.Misc;
using Rallato.Persist;
using Rallato.PORep;
using Rallato.PORep.Misc;
using Rallato.PORep.Practice;
using Rallato.SettingsEngine;
using Rallato.SettingsEngine.Themes;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Rallato.XMLEngine;
using Rallato.Common.Interfaces;
using Rallato.Common.Progress;

namespace Rallato.ApptBook.API.HelperForms
{
	/// <summary>
	/// Summary description for PrintApptBookView.
	/// </summary>
	public class PrintApptBookView : ThemeFormBaseEx, ISettingsManagerEx, ISettingEngineAware
	{
		/// <summary>
		/// Read only in the constructor, to fetch the practice info once.
		/// </summary>
		private PracticeRscUseRec m_practiceRscUseRec;
		/// <summary>
		/// Only its time unit is used, copied into the record's time block. When this is null the
		/// block starts at 0, which FillReportRec then replaces with 2.
		/// </summary>
		private PracticeInfo m_practiceInfo;

		/// <summary>
		/// Batch saves use this status. DoPrint builds its print status from the literal 7 plus the
		/// station id times 256, not from REPORTSTATUS_SCHEDULED.
		/// </summary>
		private const int REPORTSTATUS_UNPRINTED = 0;
		private const int REPORTSTATUS_SCHEDULED = 7;
		/// <summary>
		/// Caps both the provider and the operatory counts, both in the report record and in the
		/// strings stored in the theme. Selections past the first 20 are dropped.
		/// </summary>
		private const int MAX_PROVIDERS = 20;

		/// <summary>
		/// Set while code itself changes list selections or the All check boxes. The list-box and
		/// All-check-box handlers then only store values in the theme and do not flip each other
		/// back.
		/// </summary>
		private bool m_listBoxChanging;
		/// <summary>
		/// Registered window message id read in the constructor. A value of zero skips the
		/// broadcast after records are inserted.
		/// </summary>
		private uint batchProcessorMessage;

		/// <summary>
		/// Backing field for CurrentTheme; it stays null until the getter first fills it with the
		/// default theme.
		/// </summary>
		private XMLPrintApptBookViewOptions _currentTheme;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListBox listBoxProviders;
		private System.Windows.Forms.GroupBox groupBoxProviders;
		private System.Windows.Forms.CheckBox checkBoxAllProv;
		private System.Windows.Forms.GroupBox groupBoxOperatories;
		private System.Windows.Forms.CheckBox checkBoxAllOps;
		private System.Windows.Forms.ListBox listBoxOperatories;
		private System.Windows.Forms.GroupBox groupBoxPrintView;
		private System.Windows.Forms.GroupBox groupBoxDisplayInfo;
		private System.Windows.Forms.ComboBox comboBoxLine1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ComboBox comboBoxLine8;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox comboBoxLine7;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox comboBoxLine6;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox comboBoxLine5;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox comboBoxLine4;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox comboBoxLine3;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox comboBoxLine2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBoxLine9;
		private System.Windows.Forms.CheckBox checkBoxPrintAmount;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButtonEndPM;
		private System.Windows.Forms.RadioButton radioButtonEndAM;
		private System.Windows.Forms.RadioButton radioButtonStartPM;
		private System.Windows.Forms.RadioButton radioButtonStartAM;
		private System.Windows.Forms.CheckBox checkBoxTimeAtRight;
		private System.Windows.Forms.CheckBox checkBoxPerfectDay;
		private System.Windows.Forms.CheckBox checkBoxDayNote;
		private System.Windows.Forms.CheckBox checkBoxApptColors;
		private System.Windows.Forms.Panel RadioButtonPanel;
		private System.Windows.Forms.TextBox textBoxStartHr;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox textBoxEndHr;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox checkBoxMonthView;
		private System.Windows.Forms.CheckBox checkBoxWeekView;
		private System.Windows.Forms.CheckBox checkBoxDayView;
		private System.Windows.Forms.CheckBox checkBoxExcludeHrs;
		private System.Windows.Forms.CheckBox checkBoxDisplayPrintDlg;
		private System.Windows.Forms.CheckBox checkBoxDoNotClose;
		private Infragistics.Win.Misc.UltraButton ultraButtonBatch;
		private Infragistics.Win.Misc.UltraButton UltraButtonPrint;
		private Rallato.Controls.RallatoDateTimePicker rallatoDateTimePicker1;
		private Rallato.Controls.Core.Misc.RallatoErrorProvider rallatoErrorProvider1;

		private XMLPrintApptBookViewOptions m_previousSettingsClass = new XMLPrintApptBookViewOptions();
		/// <summary>
		/// True for the Print button and false for Batch; DoPrint branches on it to choose between
		/// launching the printer and saving only.
		/// </summary>
		private bool m_printDocument = true;

		/// <summary>
		/// InitializeComponent must run before FillDialog because the list and combo boxes are
		/// filled here. The report date comes from the saved app setting; an empty or unparsable
		/// value makes DateTime.Parse throw, and the catch falls back to today.
		/// </summary>
		public PrintApptBookView()
		{
			batchProcessorMessage = RegisteredMessageConstants.GetBatchProcessorMessage();

			m_practiceRscUseRec = new PracticeRscUseRec();			

			InitializeComponent();
			m_practiceInfo = m_practiceRscUseRec.GetPracticeInfo();
			FillDialog();				
			string dateVal = RegFuncs.GetAppSettingsString("APPTBOOK", "ApptViewDate", "");
			DateTime dtVal = DateTime.Today;
			try
			{
				dtVal = DateTime.Parse(dateVal);
			}
			catch
			{
				dtVal = DateTime.Today;
			}				
			rallatoDateTimePicker1.Value = dtVal;

			ImChangingMyself = false;
		}
		
		/// <summary>
		/// Builds a fresh dialog and shows it modally; nothing is returned to the caller.
		/// </summary>
		public static void Launch()
		{
			PrintApptBookView dlgPrintApptBk = new PrintApptBookView();
			dlgPrintApptBk.ShowDialog();
		}

		#region ISettingsManagerEx Implementation

		/// <summary>
		/// On first read, falls back to element 0 of GetDefaultThemes, so it is never null through
		/// the getter. The setter casts, so a theme of any other class throws InvalidCastException.
		/// </summary>
		public IThemeEx CurrentTheme
		{
			get
			{
				if (_currentTheme == null)
				{
					_currentTheme = (XMLPrintApptBookViewOptions)GetDefaultThemes()[0];
				}
				return _currentTheme;
			}
			set
			{
				_currentTheme = (XMLPrintApptBookViewOptions)value;
			}
		}

		/// <summary>
		/// Returns a new single-item list on every call; CurrentTheme relies on it holding at least
		/// one element.
		/// </summary>
		public List<IThemeEx> GetDefaultThemes()
		{
			return new List<IThemeEx>() { XMLPrintApptBookViewOptions.AppointmentBookView };
		}

		/// <summary>
		/// Fixed key under which this dialog's themes are stored.
		/// </summary>
		public string ThemeKey
		{
			get { return "PrintApptBookViewOptions"; }
		}

		public EThemeManagerFlavor Flavor
		{
			get { return EThemeManagerFlavor.GlobalThemeManager; }
		}

		public Type ThemeClassType
		{
			get { return typeof(XMLPrintApptBookViewOptions); }
		}

		#endregion

		/// <summary>
		/// Called by the base form when a theme is chosen; the cast requires the theme to be of the
		/// print-options class.
		/// </summary>
		protected override void ApplyThemeToDialog(ITheme theme)
		{
			ApplyPrintOptions((XMLPrintApptBookViewOptions)theme);
		}

		/// <summary>
		/// Inserts a separate new record for each checked view, so one click yields up to three
		/// records that differ only in view type and dates. The broadcast is posted even if no view
		/// was checked. The return value is always false, and callers ignore it.
		/// </summary>
		private bool SaveReportApptRecord(short reportStatus)
		{
			ReportApptRecord reportApptRec;
			PrintViewTypes eReportType = PrintViewTypes.DAY_VIEW_TYPE;
			if (checkBoxDayView.Checked)
			{
				reportApptRec = new ReportApptRecord();
				eReportType = PrintViewTypes.DAY_VIEW_TYPE;
				FillReportRec(ref reportApptRec, eReportType, reportStatus);
				reportApptRec.Insert();
			}
			if (checkBoxWeekView.Checked)
			{
				reportApptRec = new ReportApptRecord();
				eReportType = PrintViewTypes.WEEK_VIEW_TYPE;
				FillReportRec(ref reportApptRec, eReportType, reportStatus);
				reportApptRec.Insert();
			}
			if (checkBoxMonthView.Checked)
			{
				reportApptRec = new ReportApptRecord();
				eReportType = PrintViewTypes.MONTH_VIEW_TYPE;
				FillReportRec(ref reportApptRec, eReportType, reportStatus);
				reportApptRec.Insert();				
			}
			if (batchProcessorMessage != 0)
			{
				Win32.PostMessage(Win32.HWND_BROADCAST, batchProcessorMessage, 0, 0);
			}
			return false;
		}

		/// <summary>
		/// Order matters only in that all three fillers must run once before any theme is applied.
		/// Calling them again would append duplicate items.
		/// </summary>
		public void FillDialog()
		{
			FillProviderListBox();
			FillOperatoryListBox();
			FillApptDisplayBoxes();
			
		}

		/// <summary>
		/// The flag keeps the list's SelectedIndexChanged handler from toggling the All box while
		/// items are re-selected. ListBox.FindString returns the first item that starts with the
		/// text, ignoring case. Ids that match no item are skipped.
		/// </summary>
		private void SelectProviders(string providerString)
		{			
			//Split string into individual prov ids
			m_listBoxChanging = true;
			listBoxProviders.SelectedItems.Clear();
			string[] provIds = providerString.Split(',');
			for (int i = 0; i < provIds.Length; i++)
			{
				//I use a for loop to avoid sorting
				int provIndex = listBoxProviders.FindString(provIds[i]);
				if (provIndex >= 0)
				{
					listBoxProviders.SetSelected(provIndex, true);
				}
			}
			m_listBoxChanging = false;
		}

		/// <summary>
		/// Joins ids with commas, for example "AB,CD". With All checked it lists every item in list
		/// order rather than the selection, and both cases stop after MAX_PROVIDERS entries.
		/// </summary>
		private string GetProvStringFromListBox()
		{
			int numSelected;
			string provString = string.Empty;
			if (checkBoxAllProv.Checked)
			{
				numSelected = listBoxProviders.Items.Count;
			}
			else
			{
				numSelected = listBoxProviders.SelectedItems.Count;
			}
			if (numSelected > MAX_PROVIDERS)
			{
				numSelected = MAX_PROVIDERS;
			}
			for (int i = 0; i < numSelected; i++)
			{
				string provId = string.Empty;
				if (checkBoxAllProv.Checked)
				{
					provId = listBoxProviders.GetItemText(listBoxProviders.Items[i]);
				}
				else
				{
					provId = listBoxProviders.GetItemText(listBoxProviders.SelectedItems[i]);
				}

				if (provString.Length > 0)
				{
					provString += ",";
				}
				provString += provId;
			}

			return provString;
		}

		/// <summary>
		/// When none of the saved ids match a current item, All is checked so every operatory
		/// prints. Because the flag is set, the All handler only updates the theme and leaves the
		/// now-empty selection alone.
		/// </summary>
		private void SelectOperatories(string operatoryString)
		{
			//Function is complicated by the fact that the user can invalidate
			//the entire list of operatories by message. To handle this, we 
			//check to see if there are operatories selected and, if not, default
			//to all being printed.
			m_listBoxChanging = true;
			listBoxOperatories.SelectedItems.Clear();
			string[] arrResourceids = operatoryString.Split(',');
			bool anySelected = false;
			for (int i = 0; i < arrResourceids.Length; i++)
			{
				//I use a for loop to avoid sorting
				int resourceIndex = listBoxOperatories.FindString(arrResourceids[i]);
				if (resourceIndex >= 0)
				{
					listBoxOperatories.SetSelected(resourceIndex, true);
					anySelected = true;
				}
			}
			if (!anySelected)
			{
				checkBoxAllOps.Checked = true;
			}
			m_listBoxChanging = false;
		}
		
		/// <summary>
		/// Same joining rule as the provider string, including the cap of MAX_PROVIDERS entries.
		/// </summary>
		private string GetOperatoryStringFromListBox()
		{
			int numSelected;
			string opString = string.Empty;
			if (checkBoxAllOps.Checked)
			{
				numSelected = listBoxOperatories.Items.Count;
			}
			else
			{
				numSelected = listBoxOperatories.SelectedItems.Count;
			}
			if (numSelected > MAX_PROVIDERS)
			{
				numSelected = MAX_PROVIDERS;
			}
			for (int i = 0; i < numSelected; i++)
			{
				string opid = string.Empty;
				if (checkBoxAllOps.Checked)
				{
					opid = listBoxOperatories.GetItemText(listBoxOperatories.Items[i]);
				}
				else
				{
					opid = listBoxOperatories.GetItemText(listBoxOperatories.SelectedItems[i]);
				}

				if (opString.Length > 0)
				{
					opString += ",";
				}
				opString += opid;
			}

			return opString;
		}

		/// <summary>
		/// All nine lines offer the same choices, so any line can show any field.
		/// </summary>
		private void FillApptDisplayBoxes()
		{
			FillComboBox(comboBoxLine1);
			FillComboBox(comboBoxLine2);
			FillComboBox(comboBoxLine3);
			FillComboBox(comboBoxLine4);
			FillComboBox(comboBoxLine5);
			FillComboBox(comboBoxLine6);
			FillComboBox(comboBoxLine7);
			FillComboBox(comboBoxLine8);
			FillComboBox(comboBoxLine9);
		}

		/// <summary>
		/// Each item is a Tuple whose Item1 is shown and whose Item2 byte is the code saved in the
		/// theme and in the record. SetLineDisplay finds items by code, not by position, so the
		/// order here can change but the codes must not. The region only changes the label of code
		/// 9. No item is selected here; a selection comes only from applying a theme or from the
		/// user.
		/// </summary>
		private void FillComboBox(ComboBox cb)
		{			
			//Item1: Display text
			//Item2: Enum value
			cb.Items.Add(new Tuple<string, byte>("[none]", 0));
			cb.Items.Add(new Tuple<string, byte>("Add'l Provider", 14));
			cb.Items.Add(new Tuple<string, byte>("Age", 18));
			cb.Items.Add(new Tuple<string, byte>("Amount", 5));
			cb.Items.Add(new Tuple<string, byte>("Appt Reason", 2));
			cb.Items.Add(new Tuple<string, byte>("Appt Type", 6));
			cb.Items.Add(new Tuple<string, byte>("Appt Status", 22));
			cb.Items.Add(new Tuple<string, byte>("Birthdate", 19));
			cb.Items.Add(new Tuple<string, byte>("CC Attached", 23));
			cb.Items.Add(new Tuple<string, byte>("Chart Num", 11));
			cb.Items.Add(new Tuple<string, byte>("Email", 17));
			cb.Items.Add(new Tuple<string, byte>("Guarantor Name", 21));
			cb.Items.Add(new Tuple<string, byte>("Mobile Phone", 15));
			cb.Items.Add(new Tuple<string, byte>("Name", 1));
			cb.Items.Add(new Tuple<string, byte>("Name/Pref.", 12));
			cb.Items.Add(new Tuple<string, byte>("Home Phone", 3));
			cb.Items.Add(new Tuple<string, byte>("Other Phone", 16));
			cb.Items.Add(new Tuple<string, byte>("Pref. Name", 10));
			cb.Items.Add(new Tuple<string, byte>("Primary Ins.", 20));
			cb.Items.Add(new Tuple<string, byte>("Provider", 4));
			cb.Items.Add(new Tuple<string, byte>("Referred By", 13));
			if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada)
			{
				cb.Items.Add(new Tuple<string, byte>("SIN #", 9));
			}
			else
			{
				cb.Items.Add(new Tuple<string, byte>("Soc. Sec. #", 9));
			}
			cb.Items.Add(new Tuple<string, byte>("Staff", 7));
			cb.Items.Add(new Tuple<string, byte>("Work Phone", 8));
			cb.DisplayMember = "Item1";
			cb.ValueMember = "Item2";
		}

		/// <summary>
		/// Lists only providers that are not inactive and whose type is Dentist or Hygenist, in the
		/// order LoadAll returns them. The list shows the ProviderId strings that later go into the
		/// record.
		/// </summary>
		private void FillProviderListBox()
		{
			List<ProviderRecord> providerList = (List<ProviderRecord>)Persist.EntityCollection<ProviderRecord>.LoadAll();
			foreach (ProviderRecord providerInfo in providerList)
			{
				if ((!providerInfo.Inactive) && ((providerInfo.ProviderType == EProviderType.Dentist) || (providerInfo.ProviderType == EProviderType.Hygenist)))
				{
					listBoxProviders.Items.Add(providerInfo.ProviderId);
				}
			}
		}

		/// <summary>
		/// Sorted with RscOpRecord's own comparison before the ids are listed.
		/// </summary>
		private void FillOperatoryListBox()
		{
			List<RscOpRecord> operatoryList = (List<RscOpRecord>)Persist.EntityCollection<RscOpRecord>.LoadAll();
			operatoryList.Sort();
			foreach (RscOpRecord operatoryRecord in operatoryList)
			{
				listBoxOperatories.Items.Add(operatoryRecord.RscId);
			}						
		}

		/// <summary>
		/// Edits the block returned by GetCopyOfDodaRec and hands it back with SetDodaRec as the
		/// very last step, so every change in between depends on that final call. Station id is
		/// stored as a byte, so values above 255 keep only their low eight bits.
		/// </summary>
		private void FillReportRec(ref ReportApptRecord reportRec, 
										PrintViewTypes viewType, 					
										short reportStatus)
		{
			short c_mins_per_unit = 5;
			int stationId = LegacyFuncs.GetStationID(EStationIDType.StationIDForProgram);
			
			int tmpVal = 0;
			ApptDodaRec dodarec = reportRec.GetCopyOfDodaRec();
			dodarec.Test_Pattern = (byte)stationId;
			reportRec.RptStatus = reportStatus;
			reportRec.RptDate = DateTime.Today;
			
			dodarec.dReportDate = RALLATODateConverter.ToRallatoDate(ReportDate);
			if (m_practiceInfo != null)
			{
				dodarec.wTimeBlock = (short)m_practiceInfo.TTimeUnit;
			}
			else
			{
				dodarec.wTimeBlock = 0;
			}
			string tempStr = textBoxStartHr.Text;
			// Hours become minutes since midnight: hours × 12 units × 5 minutes. For example,
			// start 8 gives 96 units and 480, end 17 gives 1020, and an end of midnight (24) gives
			// 1440.
			tmpVal = StartHour;
			tmpVal *= 12;
			dodarec.wStartTime = (short)(tmpVal * c_mins_per_unit);
			tempStr = textBoxEndHr.Text;
			tmpVal = EndHour;
			tmpVal *= 12;
			dodarec.wEndTime = (short)(tmpVal * c_mins_per_unit);
			// Each check box becomes 1 or 0 in its record flag.
			if (checkBoxPrintAmount.Checked)
			{
				tmpVal = 1;
			}
			else
			{
				tmpVal = 0;
			}
			dodarec.bDisplayAmount = tmpVal;
			if (checkBoxApptColors.Checked)
			{
				tmpVal = 1;
			}
			else
			{
				tmpVal = 0;
			}
			dodarec.bPrintColor = tmpVal;
			if (checkBoxDayNote.Checked)
			{
				tmpVal = 1;
			}
			else
			{
				tmpVal = 0;
			}
			dodarec.bPrintDayNote = tmpVal;
			if (checkBoxPerfectDay.Checked)
			{
				tmpVal = 1;
			}
			else
			{
				tmpVal = 0;
			}
			dodarec.bPrintPerfectDay = tmpVal;
			if (checkBoxTimeAtRight.Checked)
			{
				tmpVal = 1;
			}
			else
			{
				tmpVal = 0;
			}
			dodarec.bPrintTimeToRight = tmpVal;
			
			// Provider ids are concatenated with no separator, unlike the comma string kept in the
			// theme. Each provider gets four color bytes at offset i × 4: red, green, blue, then
			// 0. The third provider (i = 2) fills bytes 8 to 11.
			if (checkBoxAllProv.Checked)
			{
				tmpVal = listBoxProviders.Items.Count;
			}
			else
			{
				tmpVal = listBoxProviders.SelectedItems.Count;
			}
			if (tmpVal > MAX_PROVIDERS)
			{
				tmpVal = MAX_PROVIDERS;
			}
			dodarec.wProvCnt = (short)tmpVal;
			string provList = string.Empty;
			for (int i = 0; i < tmpVal; i++)
			{
				int j;
				string provId = string.Empty;
				if (checkBoxAllProv.Checked)
				{
					provId = listBoxProviders.GetItemText(listBoxProviders.Items[i]);
				}
				else
				{
					provId = listBoxProviders.GetItemText(listBoxProviders.SelectedItems[i]);
				}
				provList += provId;
				Color provColor = GetProviderColor(provId);
				j = i * 4;
				dodarec.rgbProvColor[j] = provColor.R;
				dodarec.rgbProvColor[j+1] = provColor.G;
				dodarec.rgbProvColor[j+2] = provColor.B;
				dodarec.rgbProvColor[j+3] = 0;
			}
			dodarec.SetProvList(provList);

			if (checkBoxAllOps.Checked)
			{
				tmpVal = listBoxOperatories.Items.Count;
			}
			else
			{
				tmpVal = listBoxOperatories.SelectedItems.Count;
			}
			if (tmpVal > MAX_PROVIDERS)
			{
				tmpVal = MAX_PROVIDERS;
			}
			dodarec.wOpCnt = (short)tmpVal;
			string opList = string.Empty;
			// Each operatory id is right-padded with spaces to four characters, so "OP1" becomes
			// "OP1 ". Longer ids are kept whole, which shifts the fixed-width slots that follow.
			for (int i = 0; i < tmpVal; i++)
			{
				//roomnum is padded to four characters in Pre-9.4 patterns.
				string roomNum = string.Empty;
				if (checkBoxAllOps.Checked)
				{
					roomNum = listBoxOperatories.GetItemText(listBoxOperatories.Items[i]);
				}
				else
				{
					roomNum = listBoxOperatories.GetItemText(listBoxOperatories.SelectedItems[i]);
				}
				while (roomNum.Length < 4)
				{
					roomNum += " ";
				}
				opList += roomNum;
			}
			dodarec.SetOpList(opList);

			// Requires every line combo to have a selection. With none, SelectedItem is null and
			// GetLineDisplay throws.
			dodarec.byLineDisplay[0] = GetLineDisplay(comboBoxLine1);
			dodarec.byLineDisplay[1] = GetLineDisplay(comboBoxLine2);
			dodarec.byLineDisplay[2] = GetLineDisplay(comboBoxLine3);
			dodarec.byLineDisplay[3] = GetLineDisplay(comboBoxLine4);
			dodarec.byLineDisplay[4] = GetLineDisplay(comboBoxLine5);
			dodarec.byLineDisplay[5] = GetLineDisplay(comboBoxLine6);
			dodarec.byLineDisplay[6] = GetLineDisplay(comboBoxLine7);
			dodarec.byLineDisplay[7] = GetLineDisplay(comboBoxLine8);
			dodarec.byLineDisplay[8] = GetLineDisplay(comboBoxLine9);
			if (checkBoxExcludeHrs.Checked)
			{
				dodarec.bExcludeClosedHrs = 1;
			}
			else
			{
				dodarec.bExcludeClosedHrs = 0;
			}

			reportRec.Descript = "Appointment Book View (";

			// Sets the view flag, the date range and the description suffix for the one view type
			// this record covers.
			switch (viewType)
			{
				case PrintViewTypes.DAY_VIEW_TYPE:
					reportRec.Descript += DateUtilities.DateToString(ReportDate, "MM/dd/yyyy");
					reportRec.Descript += ")";
					dodarec.bDayView = 1;
					dodarec.dStartDate = RALLATODateConverter.ToRallatoDate(ReportDate);
					dodarec.dEndDate = RALLATODateConverter.ToRallatoDate(ReportDate);				
					break;
				case PrintViewTypes.WEEK_VIEW_TYPE:
					// Steps back to the Sunday of the report date's week. A Wednesday (DayOfWeek
					// 3) moves back three days, and the range ends six days later on Saturday.
					DateTime sunday = ReportDate;
					DayOfWeek dayOfWeek = ReportDate.DayOfWeek;
					sunday = sunday.AddDays(-(int)dayOfWeek);
					reportRec.Descript += "Week of ";
					reportRec.Descript += DateUtilities.DateToString(sunday, "MM/dd/yyyy");
					reportRec.Descript += ")";
					dodarec.bWeekView = 1;
					dodarec.dStartDate = RALLATODateConverter.ToRallatoDate(sunday);
					dodarec.dEndDate = RALLATODateConverter.ToRallatoDate(sunday.AddDays(6));
					break;
				case PrintViewTypes.MONTH_VIEW_TYPE:
					// The day of month is read back from a "d,M" formatted string, and the date is
					// moved back that many days minus one. The 17th moves back 16 days to the 1st,
					// and DaysInMonth gives the matching last day.
					DateTime firstDay = ReportDate;
					int dayNum = int.Parse(DateUtilities.DateToString(ReportDate, "d,M").Split(',')[0]);
					firstDay = firstDay.AddDays(-(dayNum-1));
					int numDaysInMonth = DateTime.DaysInMonth(firstDay.Year, firstDay.Month);
					DateTime lastDay = new DateTime(firstDay.Year, firstDay.Month, numDaysInMonth);
					reportRec.Descript += DateUtilities.DateToString(ReportDate, "MMMM yyyy");
					reportRec.Descript += ")";
					dodarec.bMonthView = 1;
					dodarec.dStartDate = RALLATODateConverter.ToRallatoDate(firstDay);
					dodarec.dEndDate = RALLATODateConverter.ToRallatoDate(lastDay);					
					break;
			}

			reportRec.RptId = 0;
			// A zero time block, from a missing practice info or a zero time unit, is replaced by
			// 2.
			if (dodarec.wTimeBlock == 0)
			{
				dodarec.wTimeBlock = 2;
			}
			reportRec.RptType = (short)0;
			// View number comes from app settings and is truncated to a byte.
			uint currentAppointmentView = RegFuncs.GetAppSettingsInt("APPTBOOK", "CurrentApptView", 0);
			dodarec.ViewNumber = (byte)currentAppointmentView;
			reportRec.SetDodaRec(dodarec);															
		}

		/// <summary>
		/// Returns the Item2 code of the selected tuple; throws when nothing is selected.
		/// </summary>
		private byte GetLineDisplay(ComboBox comboBox)
		{	
			return ((Tuple<string, byte>)comboBox.SelectedItem).Item2;		
		}

		/// <summary>
		/// Linear search by code. An unknown code leaves the combo's current selection as it was.
		/// </summary>
		private void SetLineDisplay(ComboBox comboBox, byte value)
		{
			for (int i = 0; i < comboBox.Items.Count; i++)
			{
				if (((Tuple<string, byte>)comboBox.Items[i]).Item2 == value)
				{
					comboBox.SelectedIndex = i;
					return;
				}
			}
		}

		private Color GetProviderColor(string provId)
		{
			return ProviderColorRecord.FindARGBColorByProvid(provId);
		}
		
		/// <summary>
		/// Falls back to today if the picker throws on reading its value.
		/// </summary>
		private DateTime ReportDate
		{
			get
			{
				try
				{
					return rallatoDateTimePicker1.Value;
				}
				catch
				{
					return DateTime.Today;
				}
			}
		}
		
		#region Event Handlers

		/// <summary>
		/// Validation runs here as well as in FormClosing, so invalid data keeps the dialog open
		/// either way.
		/// </summary>
		private void OKButton_Click(object sender, EventArgs e)
		{
			if (!ValidateDialogData())
			{
				return;
			}

			Close();
		}


        /// <summary>
        /// Restores startup settings under the "PrintApptView" key; FormClosed writes them back
        /// under the same key.
        /// </summary>
        private void PrintApptBookView_Load(object sender, EventArgs e)
        {
            Rallato.SettingsEngine.SettingsEngine.ApplySettingFile(this, "PrintApptView", ESettingFileType.Startup, "");
        }

        private void PrintApptBookView_FormClosed(object sender, FormClosedEventArgs e)
        {
            Rallato.SettingsEngine.SettingsEngine.GenerateSettingFile(this, "PrintApptView", ESettingFileType.Startup, "");
        }

		#endregion

		/// <summary>
		/// ImChangingMyself stops SomethingChanged from writing half-applied values back into the
		/// theme while controls change. The All check box handlers are not guarded by it, and they
		/// store AllProviders and AllOperatories as they go. For a saved partial selection, All is
		/// first unchecked with m_listBoxChanging set, so its handler does not select item 0, and
		/// then the saved ids are selected. When the saved value is All, setting the box lets its
		/// handler clear the list. The error icon is cleared at the end because the radio-button
		/// handlers may have set it mid-apply.
		/// </summary>
		private void ApplyPrintOptions(XMLPrintApptBookViewOptions applyMe)
		{
			ImChangingMyself = true;
			checkBoxPrintAmount.Checked = applyMe.PrintAmount;
			checkBoxApptColors.Checked = applyMe.PrintApptColors;
			checkBoxDayNote.Checked = applyMe.PrintDayNote;
			checkBoxPerfectDay.Checked = applyMe.PrintPerfectDay;
			checkBoxTimeAtRight.Checked = applyMe.PrintTimeAtRight;
			checkBoxExcludeHrs.Checked = applyMe.ExcludeClosedHrs;
			StartHour = applyMe.StartTime;
			EndHour = applyMe.EndTime;
			checkBoxDayView.Checked = applyMe.DayView;
			checkBoxWeekView.Checked = applyMe.WeekView;
			checkBoxMonthView.Checked = applyMe.MonthView;
			SetLineDisplay(comboBoxLine1, (byte)applyMe.ApptDisplayInfo1);
			SetLineDisplay(comboBoxLine2, (byte)applyMe.ApptDisplayInfo2);
			SetLineDisplay(comboBoxLine3, (byte)applyMe.ApptDisplayInfo3);
			SetLineDisplay(comboBoxLine4, (byte)applyMe.ApptDisplayInfo4);
			SetLineDisplay(comboBoxLine5, (byte)applyMe.ApptDisplayInfo5);
			SetLineDisplay(comboBoxLine6, (byte)applyMe.ApptDisplayInfo6);
			SetLineDisplay(comboBoxLine7, (byte)applyMe.ApptDisplayInfo7);
			SetLineDisplay(comboBoxLine8, (byte)applyMe.ApptDisplayInfo8);
			SetLineDisplay(comboBoxLine9, (byte)applyMe.ApptDisplayInfo9);
			if (!applyMe.AllProviders)
			{
				m_listBoxChanging = true;
				checkBoxAllProv.Checked = false;
				SelectProviders(applyMe.SelectedProviders);
			}
			checkBoxAllProv.Checked = applyMe.AllProviders;
			if (!applyMe.AllOperatories)
			{
				m_listBoxChanging = true;
				checkBoxAllOps.Checked = false;
				SelectOperatories(applyMe.SelectedOperatories);
			}
			checkBoxAllOps.Checked = applyMe.AllOperatories;
			rallatoErrorProvider1.SetError(textBoxStartHr, "");
			OKButton.Enabled = true;
			ImChangingMyself = false;
		}

		/// <summary>
		/// Each check runs only if the earlier ones passed, so at most one message is shown.
		/// Accepted ranges are start 0–23 and end 1–24, with start before end. For example, 9 pm to
		/// 12 am (21 to 24) passes, while 12 am to 12 am (0 to 24) is also accepted.
		/// </summary>
		private bool ValidateDialogData()
		{
			bool validData = true;
			
			//Verify atleast one report was selected
			if (!checkBoxDayView.Checked && !checkBoxMonthView.Checked && !checkBoxWeekView.Checked)
			{
                MessageBox.Show("At least one Report Type must be selected.", "Appointment Book", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				checkBoxDayView.Focus();
				validData = false;
			}

			//Validating the starting hour
			//Valid range: 12am to 11pm
			if (validData && ((StartHour < 0) || (StartHour > 23)))
			{
                MessageBox.Show("Invalid start time!", "Appointment Book", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (radioButtonEndAM.Checked)
                {
                    textBoxEndHr.Focus();
                }
                else
                {
                    textBoxStartHr.Focus();
                }
                validData = false;
			}
			//Validating the end hour
			//Valid range: 1am to 12am
			if (validData && ((EndHour < 1 || EndHour > 24)))
			{
				
                MessageBox.Show("Invalid end time!", "Appointment Book", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (radioButtonEndAM.Checked)
                {
                    textBoxEndHr.Focus();
                }
                else
                {
                    textBoxStartHr.Focus();
                }
                validData = false;
			}
			//Validate that the start time is less than the end time
			if (validData && (StartHour >= EndHour))
			{
				
                MessageBox.Show("Invalid time span!", "Appointment Book", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (radioButtonEndAM.Checked)
                {
                    textBoxEndHr.Focus();
                }
                else
                {                    
                    textBoxStartHr.Focus();
                }
                validData = false;
			}
			return validData;
		}

		/// <summary>
		/// Converts the 1–12 text plus the am/pm choice to a 0–23 hour. "12" am gives 0, "12" pm
		/// gives 12, and "3" pm gives 15. Text that is not a number or lies outside 1–12 gives −1,
		/// which validation then rejects. The setter reverses this: 15 shows "3" pm, 12 shows "12"
		/// pm, and 0 shows "12" am.
		/// </summary>
		public int StartHour
		{
			get
			{
				int val = 0;
				try
				{
					val = int.Parse(textBoxStartHr.Text);
					if ((val >= 1) && (val <= 12))
					{
						while (val == 12)
						{
							val = 0;
						}
						if (radioButtonStartPM.Checked)
						{
							val += 12;
						}
					}
					else
					{
						val = -1;
					}
				}
				catch
				{
					val = -1;
				}
				return val;
			}
			set
			{
				int hourVal = value;
				if (hourVal > 11)
				{
					hourVal = hourVal-12;
					while (hourVal == 0)
					{
						hourVal = 12;
					}
					radioButtonStartPM.Checked = true;					
				}
				else
				{
					if (hourVal == 0)
					{
						hourVal = 12;
					}
					radioButtonStartAM.Checked = true;
				}
				textBoxStartHr.Text = hourVal.ToString();
			}
		}

		/// <summary>
		/// Like StartHour, but 12 am maps to 24 so midnight can end the day. "12" am gives 24, "12"
		/// pm gives 12, and "11" pm gives 23. The setter shows 0 or 24 as "12" am and 12–23 as pm.
		/// </summary>
		public int EndHour
		{
			get
			{
				int val = 0;
				try
				{
					val = int.Parse(textBoxEndHr.Text);
					if ((val >= 1) && (val <= 12))
					{
						if (val == 12)
						{
							val = 0;
						}
						if (radioButtonEndPM.Checked)
						{
							val += 12;
						}
						while (val == 0)
						{
							val = 24;
						}
					}
					else
					{
						val = -1;
					}
				}
				catch
				{
					val = -1;
				}
				return val;				
			}
			set
			{
				int hourVal = value;
				if ((hourVal > 11) && (hourVal < 24))
				{
					hourVal = hourVal-12;
					while (hourVal == 0)
					{
						hourVal = 12;
					}
					radioButtonEndPM.Checked = true;
				}
				else
				{
					if ((hourVal == 0) || (hourVal == 24))
					{
						hourVal = 12;
					}
					radioButtonEndAM.Checked = true;
				}
				textBoxEndHr.Text = hourVal.ToString();
			}
		}

        /// <summary>
        /// Set only by ApplyPrintOptions and cleared again at its end and at the end of the
        /// constructor.
        /// </summary>
        private bool ImChangingMyself 
        { 
            get; 
            set; 
        }

		/// <summary>
		/// Copies every option except the provider and operatory lists into the selected theme; the
		/// list and All-box handlers store those. Start and end times are stored as read, so
		/// invalid text is saved as −1.
		/// </summary>
		private void SomethingChanged(object sender, EventArgs e)
		{
			if (!ImChangingMyself)
			{
				XMLPrintApptBookViewOptions xmlApptBookViewOptions = (XMLPrintApptBookViewOptions)CurrentlySelectedTheme;
				xmlApptBookViewOptions.PrintAmount = checkBoxPrintAmount.Checked;
				xmlApptBookViewOptions.PrintApptColors = checkBoxApptColors.Checked;
				xmlApptBookViewOptions.PrintDayNote = checkBoxDayNote.Checked;
				xmlApptBookViewOptions.PrintPerfectDay = checkBoxPerfectDay.Checked;
				xmlApptBookViewOptions.PrintTimeAtRight = checkBoxTimeAtRight.Checked;
				xmlApptBookViewOptions.ExcludeClosedHrs = checkBoxExcludeHrs.Checked;
				xmlApptBookViewOptions.StartTime = StartHour;
				xmlApptBookViewOptions.EndTime = EndHour;
				xmlApptBookViewOptions.DayView = checkBoxDayView.Checked;
				xmlApptBookViewOptions.WeekView = checkBoxWeekView.Checked;
				xmlApptBookViewOptions.MonthView = checkBoxMonthView.Checked;
				xmlApptBookViewOptions.ApptDisplayInfo1 = ((Tuple<string, byte>)comboBoxLine1.SelectedItem).Item2;
				xmlApptBookViewOptions.ApptDisplayInfo2 = ((Tuple<string, byte>)comboBoxLine2.SelectedItem).Item2;
				xmlApptBookViewOptions.ApptDisplayInfo3 = ((Tuple<string, byte>)comboBoxLine3.SelectedItem).Item2;
				xmlApptBookViewOptions.ApptDisplayInfo4 = ((Tuple<string, byte>)comboBoxLine4.SelectedItem).Item2;
				xmlApptBookViewOptions.ApptDisplayInfo5 = ((Tuple<string, byte>)comboBoxLine5.SelectedItem).Item2;
				xmlApptBookViewOptions.ApptDisplayInfo6 = ((Tuple<string, byte>)comboBoxLine6.SelectedItem).Item2;
				xmlApptBookViewOptions.ApptDisplayInfo7 = ((Tuple<string, byte>)comboBoxLine7.SelectedItem).Item2;
				xmlApptBookViewOptions.ApptDisplayInfo8 = ((Tuple<string, byte>)comboBoxLine8.SelectedItem).Item2;
				xmlApptBookViewOptions.ApptDisplayInfo9 = ((Tuple<string, byte>)comboBoxLine9.SelectedItem).Item2;
			}
		}

		/// <summary>
		/// Always stores the All flag in the theme. On a user click, checking All clears every
		/// selection, and unchecking selects the first provider; an empty list would make
		/// SetSelected(0) throw. The flag stops the list handler from flipping All back during
		/// these changes.
		/// </summary>
		private void checkBoxAllProv_CheckedChanged(object sender, EventArgs e)
		{
			((XMLPrintApptBookViewOptions)CurrentlySelectedTheme).AllProviders = checkBoxAllProv.Checked;
			if (!m_listBoxChanging)
			{
				m_listBoxChanging = true;
				if (checkBoxAllProv.Checked)
				{
					for (int i = 0; i < listBoxProviders.Items.Count; i++)
					{
						listBoxProviders.SetSelected(i, false);
					}
				}
				else
				{
					listBoxProviders.SetSelected(0, true);
				}
				m_listBoxChanging = false;
			}
		}

		/// <summary>
		/// Same rules as the provider version, applied to operatories.
		/// </summary>
		private void checkBoxAllOps_CheckedChanged(object sender, EventArgs e)
		{
			((XMLPrintApptBookViewOptions)CurrentlySelectedTheme).AllOperatories = checkBoxAllOps.Checked;
			if (!m_listBoxChanging)
			{
				m_listBoxChanging = true;
				if (checkBoxAllOps.Checked)
				{
					for (int i = 0; i < listBoxOperatories.Items.Count; i++)
					{
						listBoxOperatories.SetSelected(i, false);
					}
				}
				else
				{
					listBoxOperatories.SetSelected(0, true);
				}
				m_listBoxChanging = false;
			}
		}

		/// <summary>
		/// Stores the current provider string in the theme on every change. A user change that
		/// leaves nothing selected turns All on, and any selection turns it off.
		/// </summary>
		private void listBoxProviders_SelectedIndexChanged(object sender, EventArgs e)
		{
			((XMLPrintApptBookViewOptions)CurrentlySelectedTheme).SelectedProviders = GetProvStringFromListBox();
			if (!m_listBoxChanging)
			{
				m_listBoxChanging = true;
				if (listBoxProviders.SelectedIndices.Count < 1)
				{
					checkBoxAllProv.Checked = true;
				}
				else
				{
					checkBoxAllProv.Checked = false;
				}
				m_listBoxChanging = false;
			}
		}

		/// <summary>
		/// Same rules as the provider version, applied to operatories.
		/// </summary>
		private void listBoxOperatories_SelectedIndexChanged(object sender, EventArgs e)
		{
			((XMLPrintApptBookViewOptions)CurrentlySelectedTheme).SelectedOperatories = GetOperatoryStringFromListBox();
			if (!m_listBoxChanging)
			{
				m_listBoxChanging = true;
				if (listBoxOperatories.SelectedIndices.Count < 1)
				{
					checkBoxAllOps.Checked = true;
				}
				else
				{
					checkBoxAllOps.Checked = false;
				}
				m_listBoxChanging = false;
			}
		}

		/// <summary>
		/// Lets the base form apply the same checks before a theme is used.
		/// </summary>
		protected override bool IsThemeValid()
		{
			return ValidateDialogData();
		}

		private void ultraButtonBatch_Click(object sender, EventArgs e)
		{
			m_printDocument = false;
			DoPrint();
		}

		private void UltraButtonPrint_Click(object sender, EventArgs e)
		{
			m_printDocument = true;
			DoPrint();
		}

		/// <summary>
		/// The printer name is the saved value up to its first comma; if that is empty, the system
		/// default printer name is used instead. Cancelling the print window stops printing and
		/// keeps the dialog open. Choosing another printer or more than one copy stores them as
		/// temporary settings and passes "Command:" to the print program. The print status is 7
		/// plus station id × 256, so station 3 gives 775. The batch path saves with status 0 and
		/// launches nothing.
		/// </summary>
		private void DoPrint()
		{
			bool closeDialog = !checkBoxDoNotClose.Checked;
			if (!ValidateDialogData())
			{
				return;
			}
			if (m_printDocument)
			{
				bool displayDlg = checkBoxDisplayPrintDlg.Checked;
				bool okToPrint = true;
				bool printerChanged = false;
				PrinterSettings printerSettings = new PrinterSettings();
				PrintDialog printDlg = null;

				string printerPrefs = RegFuncs.GetAppSettingsString("REPORT", "Printer", "");
				printerPrefs = printerPrefs.Split(',')[0];
				if (printerPrefs.Length > 0)
				{
					printerSettings.PrinterName = printerPrefs;
				}
				else
				{
					printerPrefs = printerSettings.PrinterName;
				}

				if (displayDlg)
				{
					printDlg = new PrintDialog();
					printDlg.PrinterSettings = printerSettings;
					printDlg.AllowPrintToFile = false;
					if (printDlg.ShowDialog() != DialogResult.OK)
					{
						okToPrint = false;
					}
					if ((string.Compare(printDlg.PrinterSettings.PrinterName, printerPrefs) != 0) || 
						 (printDlg.PrinterSettings.Copies != 1))
					{
						printerChanged = true;
					}
				}
				if (okToPrint)
				{
					int stationId = LegacyFuncs.GetStationID(EStationIDType.StationIDForProgram) * 256;
					short reportStatus = 7;
					reportStatus += (short)stationId;

					SaveReportApptRecord(reportStatus);				

					string args = string.Empty;
					if ((printerChanged) && (printDlg != null))
					{
						args = "Command:";

						RegFuncs.WriteAppSettings("REPORT", "TmpPrinter", printDlg.PrinterSettings.PrinterName);
						RegFuncs.WriteAppSettings("REPORT", "TmpCopies", printDlg.PrinterSettings.Copies);
					}

					RallatoLauncherFuncs.LaunchPelneroApp("DxPrint.exe", args);
					closeDialog = !checkBoxDoNotClose.Checked;
				}			
				else
				{
					closeDialog = false;
				}
			}
			else
			{
				SaveReportApptRecord(REPORTSTATUS_UNPRINTED);
				closeDialog = !checkBoxDoNotClose.Checked;
			}

			if (closeDialog)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Cancels any close while the data is invalid, including closes started from DoPrint or
		/// OK.
		/// </summary>
		private void PrintApptBookView_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!ValidateDialogData())
			{
				e.Cancel = true;
			}
		}

		#region ISettingEngineAware Implementation

		/// <summary>
		/// Saves form placement, the current theme as XML unless it is shared, and the two check
		/// boxes that no theme holds.
		/// </summary>
		public SettingsArray GetSaveSettings()
		{            
            SettingsArray settings = new SettingsArray();
            XLMGenerator gen = new XLMGenerator();
			
			settings.AddFormInfo(this, true, false);
			if ((CurrentTheme != null) && (CurrentTheme.ThemeType != EThemeType.Shared))
			{
				settings.AddItem("StartUpTheme", gen.ToXML(CurrentTheme), false);				
			}		
			settings.AddItem("DoNotClosePrintApptBookView", checkBoxDoNotClose.Checked, false);
			settings.AddItem("DisplayDlgPrintApptBookView", checkBoxDisplayPrintDlg.Checked, false);        
            return settings;
        }

		/// <summary>
		/// A blank theme string leaves CurrentTheme as it was. Each check box is changed only when
		/// its key is present, and boolVal is reused between the two reads.
		/// </summary>
		public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            settings.ApplyFormInfo(this);

			string currenTheme = settings.GetItem<string>("StartUpTheme");
			if (!string.IsNullOrWhiteSpace(currenTheme))
			{
				XMLPrintApptBookViewOptions prbo = (XMLPrintApptBookViewOptions)new XLMGenerator().ToClass(typeof(XMLPrintApptBookViewOptions), currenTheme);
				CurrentTheme = prbo;
			}
			bool boolVal = false;
			if (settings.TryGetItem<bool>("DoNotClosePrintApptBookView", ref boolVal))
			{
				checkBoxDoNotClose.Checked = boolVal;
			}
			if (settings.TryGetItem<bool>("DisplayDlgPrintApptBookView", ref boolVal))
			{
				checkBoxDisplayPrintDlg.Checked = boolVal;
			}
        }

		#endregion

		/// <summary>
		/// Wired to both hour boxes, but the error is always placed on the start box. These bounds
		/// are looser than ValidateDialogData's: start equal to end passes here. The event is never
		/// cancelled, so focus can still leave the box.
		/// </summary>
		private void textBoxStartHr_Validating(object sender, CancelEventArgs e)
		{
			// Validates start hour range
			if ((StartHour < 0) || (StartHour > 24) || (EndHour < 0) || (EndHour > 24) || (StartHour > EndHour))
			{
				rallatoErrorProvider1.SetError(textBoxStartHr, "Invalid Date Range");
			}
			else
			{
				rallatoErrorProvider1.SetError(textBoxStartHr, "");
			}
		}

		/// <summary>
		/// Also wired to all four am/pm radio buttons, so a meridiem change both refreshes the
		/// error icon and stores the options in the theme.
		/// </summary>
		private void textBoxStartHr_Validated(object sender, EventArgs e)
		{
			if ((StartHour < 0) || (StartHour > 24) || 
				 (EndHour < 0) || (EndHour > 24) || 
				 (StartHour > EndHour))
			{
				rallatoErrorProvider1.SetError(textBoxStartHr, "Invalid Date Range");
			}
			else
			{
				rallatoErrorProvider1.SetError(textBoxStartHr, "");
			}
			SomethingChanged(sender, e);
		}

		#region Wizard Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer's component container before the base form cleans up.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout and event wiring. Option check boxes, hour boxes and line combos feed
		/// SomethingChanged. The print-window and do-not-close boxes have no handlers and persist
		/// only through GetSaveSettings. The base form's OK button is relabelled Close, and its
		/// cancel button is hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintApptBookView));
			this.listBoxProviders = new System.Windows.Forms.ListBox();
			this.groupBoxProviders = new System.Windows.Forms.GroupBox();
			this.checkBoxAllProv = new System.Windows.Forms.CheckBox();
			this.groupBoxOperatories = new System.Windows.Forms.GroupBox();
			this.checkBoxAllOps = new System.Windows.Forms.CheckBox();
			this.listBoxOperatories = new System.Windows.Forms.ListBox();
			this.groupBoxPrintView = new System.Windows.Forms.GroupBox();
			this.checkBoxExcludeHrs = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.checkBoxMonthView = new System.Windows.Forms.CheckBox();
			this.checkBoxWeekView = new System.Windows.Forms.CheckBox();
			this.checkBoxDayView = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.textBoxStartHr = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.RadioButtonPanel = new System.Windows.Forms.Panel();
			this.textBoxEndHr = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.radioButtonEndAM = new System.Windows.Forms.RadioButton();
			this.radioButtonEndPM = new System.Windows.Forms.RadioButton();
			this.radioButtonStartPM = new System.Windows.Forms.RadioButton();
			this.radioButtonStartAM = new System.Windows.Forms.RadioButton();
			this.checkBoxTimeAtRight = new System.Windows.Forms.CheckBox();
			this.checkBoxPerfectDay = new System.Windows.Forms.CheckBox();
			this.checkBoxDayNote = new System.Windows.Forms.CheckBox();
			this.checkBoxApptColors = new System.Windows.Forms.CheckBox();
			this.checkBoxPrintAmount = new System.Windows.Forms.CheckBox();
			this.groupBoxDisplayInfo = new System.Windows.Forms.GroupBox();
			this.comboBoxLine9 = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.comboBoxLine8 = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.comboBoxLine7 = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.comboBoxLine6 = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.comboBoxLine5 = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.comboBoxLine4 = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.comboBoxLine3 = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.comboBoxLine2 = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxLine1 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.checkBoxDisplayPrintDlg = new System.Windows.Forms.CheckBox();
			this.checkBoxDoNotClose = new System.Windows.Forms.CheckBox();
			this.ultraButtonBatch = new Infragistics.Win.Misc.UltraButton();
			this.UltraButtonPrint = new Infragistics.Win.Misc.UltraButton();
			this.rallatoDateTimePicker1 = new Rallato.Controls.RallatoDateTimePicker();
			this.rallatoErrorProvider1 = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
			this.groupBoxProviders.SuspendLayout();
			this.groupBoxOperatories.SuspendLayout();
			this.groupBoxPrintView.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.RadioButtonPanel.SuspendLayout();
			this.groupBoxDisplayInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// saveThemeButton
			// 
			this.saveThemeButton.Location = new System.Drawing.Point(12, 481);
			this.saveThemeButton.Size = new System.Drawing.Size(104, 24);
			this.saveThemeButton.TabIndex = 13;
			this.saveThemeButton.Text = "S&ave Options...";
			// 
			// manageThemeButton
			// 
			this.manageThemeButton.Location = new System.Drawing.Point(12, 451);
			this.manageThemeButton.Size = new System.Drawing.Size(104, 24);
			this.manageThemeButton.TabIndex = 12;
			this.manageThemeButton.Text = "&Manage Options...";
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(336, 450);
			this.cancelButton.TabIndex = 16;
			this.cancelButton.Visible = false;
			// 
			// themeComboBox
			// 
			this.themeComboBox.Size = new System.Drawing.Size(185, 21);
			this.themeComboBox.TabIndex = 3;
			// 
			// themesLabel
			// 
			this.themesLabel.Size = new System.Drawing.Size(114, 13);
			this.themesLabel.TabIndex = 2;
			this.themesLabel.Text = "&Select Report Options:";
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(336, 480);
			this.OKButton.Text = "Close";
			// 
			// listBoxProviders
			// 
			this.listBoxProviders.FormattingEnabled = true;
			this.listBoxProviders.Location = new System.Drawing.Point(8, 18);
			this.listBoxProviders.Name = "listBoxProviders";
			this.listBoxProviders.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.listBoxProviders.Size = new System.Drawing.Size(69, 134);
			this.listBoxProviders.TabIndex = 0;
			this.listBoxProviders.SelectedIndexChanged += new System.EventHandler(this.listBoxProviders_SelectedIndexChanged);
			// 
			// groupBoxProviders
			// 
			this.groupBoxProviders.Controls.Add(this.checkBoxAllProv);
			this.groupBoxProviders.Controls.Add(this.listBoxProviders);
			this.groupBoxProviders.Location = new System.Drawing.Point(328, 60);
			this.groupBoxProviders.Name = "groupBoxProviders";
			this.groupBoxProviders.Size = new System.Drawing.Size(85, 179);
			this.groupBoxProviders.TabIndex = 5;
			this.groupBoxProviders.TabStop = false;
			this.groupBoxProviders.Text = "Provider(&s):";
			// 
			// checkBoxAllProv
			// 
			this.checkBoxAllProv.AutoSize = true;
			this.checkBoxAllProv.Location = new System.Drawing.Point(8, 156);
			this.checkBoxAllProv.Name = "checkBoxAllProv";
			this.checkBoxAllProv.Size = new System.Drawing.Size(37, 17);
			this.checkBoxAllProv.TabIndex = 1;
			this.checkBoxAllProv.Text = "All";
			this.checkBoxAllProv.UseVisualStyleBackColor = true;
			this.checkBoxAllProv.CheckedChanged += new System.EventHandler(this.checkBoxAllProv_CheckedChanged);
			// 
			// groupBoxOperatories
			// 
			this.groupBoxOperatories.Controls.Add(this.checkBoxAllOps);
			this.groupBoxOperatories.Controls.Add(this.listBoxOperatories);
			this.groupBoxOperatories.Location = new System.Drawing.Point(328, 244);
			this.groupBoxOperatories.Name = "groupBoxOperatories";
			this.groupBoxOperatories.Size = new System.Drawing.Size(85, 140);
			this.groupBoxOperatories.TabIndex = 6;
			this.groupBoxOperatories.TabStop = false;
			this.groupBoxOperatories.Text = "&Operatories:";
			// 
			// checkBoxAllOps
			// 
			this.checkBoxAllOps.AutoSize = true;
			this.checkBoxAllOps.Location = new System.Drawing.Point(8, 120);
			this.checkBoxAllOps.Name = "checkBoxAllOps";
			this.checkBoxAllOps.Size = new System.Drawing.Size(37, 17);
			this.checkBoxAllOps.TabIndex = 1;
			this.checkBoxAllOps.Text = "All";
			this.checkBoxAllOps.UseVisualStyleBackColor = true;
			this.checkBoxAllOps.CheckedChanged += new System.EventHandler(this.checkBoxAllOps_CheckedChanged);
			// 
			// listBoxOperatories
			// 
			this.listBoxOperatories.FormattingEnabled = true;
			this.listBoxOperatories.Location = new System.Drawing.Point(8, 19);
			this.listBoxOperatories.Name = "listBoxOperatories";
			this.listBoxOperatories.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.listBoxOperatories.Size = new System.Drawing.Size(69, 95);
			this.listBoxOperatories.TabIndex = 0;
			this.listBoxOperatories.SelectedIndexChanged += new System.EventHandler(this.listBoxOperatories_SelectedIndexChanged);
			// 
			// groupBoxPrintView
			// 
			this.groupBoxPrintView.Controls.Add(this.checkBoxExcludeHrs);
			this.groupBoxPrintView.Controls.Add(this.groupBox2);
			this.groupBoxPrintView.Controls.Add(this.groupBox1);
			this.groupBoxPrintView.Controls.Add(this.checkBoxTimeAtRight);
			this.groupBoxPrintView.Controls.Add(this.checkBoxPerfectDay);
			this.groupBoxPrintView.Controls.Add(this.checkBoxDayNote);
			this.groupBoxPrintView.Controls.Add(this.checkBoxApptColors);
			this.groupBoxPrintView.Controls.Add(this.checkBoxPrintAmount);
			this.groupBoxPrintView.Controls.Add(this.groupBoxDisplayInfo);
			this.groupBoxPrintView.Location = new System.Drawing.Point(5, 60);
			this.groupBoxPrintView.Name = "groupBoxPrintView";
			this.groupBoxPrintView.Size = new System.Drawing.Size(311, 372);
			this.groupBoxPrintView.TabIndex = 4;
			this.groupBoxPrintView.TabStop = false;
			this.groupBoxPrintView.Text = "Print View";
			// 
			// checkBoxExcludeHrs
			// 
			this.checkBoxExcludeHrs.AutoSize = true;
			this.checkBoxExcludeHrs.Location = new System.Drawing.Point(186, 135);
			this.checkBoxExcludeHrs.Name = "checkBoxExcludeHrs";
			this.checkBoxExcludeHrs.Size = new System.Drawing.Size(118, 17);
			this.checkBoxExcludeHrs.TabIndex = 6;
			this.checkBoxExcludeHrs.Text = "E&xclude Closed Hrs";
			this.checkBoxExcludeHrs.UseVisualStyleBackColor = true;
			this.checkBoxExcludeHrs.CheckedChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.checkBoxMonthView);
			this.groupBox2.Controls.Add(this.checkBoxWeekView);
			this.groupBox2.Controls.Add(this.checkBoxDayView);
			this.groupBox2.Location = new System.Drawing.Point(175, 273);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(130, 90);
			this.groupBox2.TabIndex = 8;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Report Type";
			// 
			// checkBoxMonthView
			// 
			this.checkBoxMonthView.AutoSize = true;
			this.checkBoxMonthView.Location = new System.Drawing.Point(10, 64);
			this.checkBoxMonthView.Name = "checkBoxMonthView";
			this.checkBoxMonthView.Size = new System.Drawing.Size(82, 17);
			this.checkBoxMonthView.TabIndex = 2;
			this.checkBoxMonthView.Text = "Month View";
			this.checkBoxMonthView.UseVisualStyleBackColor = true;
			this.checkBoxMonthView.CheckedChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// checkBoxWeekView
			// 
			this.checkBoxWeekView.AutoSize = true;
			this.checkBoxWeekView.Location = new System.Drawing.Point(10, 42);
			this.checkBoxWeekView.Name = "checkBoxWeekView";
			this.checkBoxWeekView.Size = new System.Drawing.Size(81, 17);
			this.checkBoxWeekView.TabIndex = 1;
			this.checkBoxWeekView.Text = "Week View";
			this.checkBoxWeekView.UseVisualStyleBackColor = true;
			this.checkBoxWeekView.CheckedChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// checkBoxDayView
			// 
			this.checkBoxDayView.AutoSize = true;
			this.checkBoxDayView.Location = new System.Drawing.Point(10, 19);
			this.checkBoxDayView.Name = "checkBoxDayView";
			this.checkBoxDayView.Size = new System.Drawing.Size(71, 17);
			this.checkBoxDayView.TabIndex = 0;
			this.checkBoxDayView.Text = "Day View";
			this.checkBoxDayView.UseVisualStyleBackColor = true;
			this.checkBoxDayView.CheckedChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.textBoxStartHr);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.RadioButtonPanel);
			this.groupBox1.Controls.Add(this.radioButtonStartPM);
			this.groupBox1.Controls.Add(this.radioButtonStartAM);
			this.groupBox1.Location = new System.Drawing.Point(176, 158);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(130, 110);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Time View";
			// 
			// textBoxStartHr
			// 
			this.textBoxStartHr.Location = new System.Drawing.Point(65, 17);
			this.textBoxStartHr.Name = "textBoxStartHr";
			this.textBoxStartHr.Size = new System.Drawing.Size(24, 20);
			this.textBoxStartHr.TabIndex = 1;
			this.textBoxStartHr.TextChanged += new System.EventHandler(this.SomethingChanged);
			this.textBoxStartHr.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxStartHr_Validating);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(14, 20);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(46, 13);
			this.label11.TabIndex = 0;
			this.label11.Text = "Start &Hr:";
			// 
			// RadioButtonPanel
			// 
			this.RadioButtonPanel.Controls.Add(this.textBoxEndHr);
			this.RadioButtonPanel.Controls.Add(this.label10);
			this.RadioButtonPanel.Controls.Add(this.radioButtonEndAM);
			this.RadioButtonPanel.Controls.Add(this.radioButtonEndPM);
			this.RadioButtonPanel.Location = new System.Drawing.Point(5, 63);
			this.RadioButtonPanel.Name = "RadioButtonPanel";
			this.RadioButtonPanel.Size = new System.Drawing.Size(118, 44);
			this.RadioButtonPanel.TabIndex = 4;
			// 
			// textBoxEndHr
			// 
			this.textBoxEndHr.Location = new System.Drawing.Point(60, 3);
			this.textBoxEndHr.Name = "textBoxEndHr";
			this.textBoxEndHr.Size = new System.Drawing.Size(24, 20);
			this.textBoxEndHr.TabIndex = 1;
			this.textBoxEndHr.TextChanged += new System.EventHandler(this.SomethingChanged);
			this.textBoxEndHr.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxStartHr_Validating);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(10, 6);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(43, 13);
			this.label10.TabIndex = 0;
			this.label10.Text = "&End Hr:";
			// 
			// radioButtonEndAM
			// 
			this.radioButtonEndAM.AutoSize = true;
			this.radioButtonEndAM.Location = new System.Drawing.Point(17, 24);
			this.radioButtonEndAM.Name = "radioButtonEndAM";
			this.radioButtonEndAM.Size = new System.Drawing.Size(39, 17);
			this.radioButtonEndAM.TabIndex = 2;
			this.radioButtonEndAM.TabStop = true;
			this.radioButtonEndAM.Text = "am";
			this.radioButtonEndAM.UseVisualStyleBackColor = true;
			this.radioButtonEndAM.CheckedChanged += new System.EventHandler(this.textBoxStartHr_Validated);
			// 
			// radioButtonEndPM
			// 
			this.radioButtonEndPM.AutoSize = true;
			this.radioButtonEndPM.Location = new System.Drawing.Point(60, 25);
			this.radioButtonEndPM.Name = "radioButtonEndPM";
			this.radioButtonEndPM.Size = new System.Drawing.Size(39, 17);
			this.radioButtonEndPM.TabIndex = 3;
			this.radioButtonEndPM.TabStop = true;
			this.radioButtonEndPM.Text = "pm";
			this.radioButtonEndPM.UseVisualStyleBackColor = true;
			this.radioButtonEndPM.CheckedChanged += new System.EventHandler(this.textBoxStartHr_Validated);
			// 
			// radioButtonStartPM
			// 
			this.radioButtonStartPM.AutoSize = true;
			this.radioButtonStartPM.Location = new System.Drawing.Point(64, 40);
			this.radioButtonStartPM.Name = "radioButtonStartPM";
			this.radioButtonStartPM.Size = new System.Drawing.Size(39, 17);
			this.radioButtonStartPM.TabIndex = 3;
			this.radioButtonStartPM.TabStop = true;
			this.radioButtonStartPM.Text = "pm";
			this.radioButtonStartPM.UseVisualStyleBackColor = true;
			this.radioButtonStartPM.CheckedChanged += new System.EventHandler(this.textBoxStartHr_Validated);
			// 
			// radioButtonStartAM
			// 
			this.radioButtonStartAM.AutoSize = true;
			this.radioButtonStartAM.Location = new System.Drawing.Point(22, 40);
			this.radioButtonStartAM.Name = "radioButtonStartAM";
			this.radioButtonStartAM.Size = new System.Drawing.Size(39, 17);
			this.radioButtonStartAM.TabIndex = 2;
			this.radioButtonStartAM.TabStop = true;
			this.radioButtonStartAM.Text = "am";
			this.radioButtonStartAM.UseVisualStyleBackColor = true;
			this.radioButtonStartAM.CheckedChanged += new System.EventHandler(this.textBoxStartHr_Validated);
			// 
			// checkBoxTimeAtRight
			// 
			this.checkBoxTimeAtRight.AutoSize = true;
			this.checkBoxTimeAtRight.Location = new System.Drawing.Point(186, 112);
			this.checkBoxTimeAtRight.Name = "checkBoxTimeAtRight";
			this.checkBoxTimeAtRight.Size = new System.Drawing.Size(113, 17);
			this.checkBoxTimeAtRight.TabIndex = 5;
			this.checkBoxTimeAtRight.Text = "Print &Time at Right";
			this.checkBoxTimeAtRight.UseVisualStyleBackColor = true;
			this.checkBoxTimeAtRight.CheckedChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// checkBoxPerfectDay
			// 
			this.checkBoxPerfectDay.AutoSize = true;
			this.checkBoxPerfectDay.Location = new System.Drawing.Point(186, 89);
			this.checkBoxPerfectDay.Name = "checkBoxPerfectDay";
			this.checkBoxPerfectDay.Size = new System.Drawing.Size(106, 17);
			this.checkBoxPerfectDay.TabIndex = 4;
			this.checkBoxPerfectDay.Text = "Print Per&fect Day";
			this.checkBoxPerfectDay.UseVisualStyleBackColor = true;
			this.checkBoxPerfectDay.CheckedChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// checkBoxDayNote
			// 
			this.checkBoxDayNote.AutoSize = true;
			this.checkBoxDayNote.Location = new System.Drawing.Point(186, 66);
			this.checkBoxDayNote.Name = "checkBoxDayNote";
			this.checkBoxDayNote.Size = new System.Drawing.Size(95, 17);
			this.checkBoxDayNote.TabIndex = 3;
			this.checkBoxDayNote.Text = "Print Day &Note";
			this.checkBoxDayNote.UseVisualStyleBackColor = true;
			this.checkBoxDayNote.CheckedChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// checkBoxApptColors
			// 
			this.checkBoxApptColors.AutoSize = true;
			this.checkBoxApptColors.Location = new System.Drawing.Point(186, 43);
			this.checkBoxApptColors.Name = "checkBoxApptColors";
			this.checkBoxApptColors.Size = new System.Drawing.Size(104, 17);
			this.checkBoxApptColors.TabIndex = 2;
			this.checkBoxApptColors.Text = "Print Appt &Colors";
			this.checkBoxApptColors.UseVisualStyleBackColor = true;
			this.checkBoxApptColors.CheckedChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// checkBoxPrintAmount
			// 
			this.checkBoxPrintAmount.AutoSize = true;
			this.checkBoxPrintAmount.Location = new System.Drawing.Point(186, 20);
			this.checkBoxPrintAmount.Name = "checkBoxPrintAmount";
			this.checkBoxPrintAmount.Size = new System.Drawing.Size(86, 17);
			this.checkBoxPrintAmount.TabIndex = 1;
			this.checkBoxPrintAmount.Text = "Print &Amount";
			this.checkBoxPrintAmount.UseVisualStyleBackColor = true;
			this.checkBoxPrintAmount.CheckedChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// groupBoxDisplayInfo
			// 
			this.groupBoxDisplayInfo.Controls.Add(this.comboBoxLine9);
			this.groupBoxDisplayInfo.Controls.Add(this.label9);
			this.groupBoxDisplayInfo.Controls.Add(this.comboBoxLine8);
			this.groupBoxDisplayInfo.Controls.Add(this.label8);
			this.groupBoxDisplayInfo.Controls.Add(this.comboBoxLine7);
			this.groupBoxDisplayInfo.Controls.Add(this.label7);
			this.groupBoxDisplayInfo.Controls.Add(this.comboBoxLine6);
			this.groupBoxDisplayInfo.Controls.Add(this.label6);
			this.groupBoxDisplayInfo.Controls.Add(this.comboBoxLine5);
			this.groupBoxDisplayInfo.Controls.Add(this.label5);
			this.groupBoxDisplayInfo.Controls.Add(this.comboBoxLine4);
			this.groupBoxDisplayInfo.Controls.Add(this.label4);
			this.groupBoxDisplayInfo.Controls.Add(this.comboBoxLine3);
			this.groupBoxDisplayInfo.Controls.Add(this.label3);
			this.groupBoxDisplayInfo.Controls.Add(this.comboBoxLine2);
			this.groupBoxDisplayInfo.Controls.Add(this.label2);
			this.groupBoxDisplayInfo.Controls.Add(this.comboBoxLine1);
			this.groupBoxDisplayInfo.Controls.Add(this.label1);
			this.groupBoxDisplayInfo.Location = new System.Drawing.Point(6, 19);
			this.groupBoxDisplayInfo.Name = "groupBoxDisplayInfo";
			this.groupBoxDisplayInfo.Size = new System.Drawing.Size(163, 344);
			this.groupBoxDisplayInfo.TabIndex = 0;
			this.groupBoxDisplayInfo.TabStop = false;
			this.groupBoxDisplayInfo.Text = "Appointment Display Info";
			// 
			// comboBoxLine9
			// 
			this.comboBoxLine9.FormattingEnabled = true;
			this.comboBoxLine9.Location = new System.Drawing.Point(49, 308);
			this.comboBoxLine9.Name = "comboBoxLine9";
			this.comboBoxLine9.Size = new System.Drawing.Size(104, 21);
			this.comboBoxLine9.TabIndex = 17;
			this.comboBoxLine9.SelectedIndexChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(7, 311);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(39, 13);
			this.label9.TabIndex = 16;
			this.label9.Text = "Line &9:";
			// 
			// comboBoxLine8
			// 
			this.comboBoxLine8.FormattingEnabled = true;
			this.comboBoxLine8.Location = new System.Drawing.Point(49, 272);
			this.comboBoxLine8.Name = "comboBoxLine8";
			this.comboBoxLine8.Size = new System.Drawing.Size(104, 21);
			this.comboBoxLine8.TabIndex = 15;
			this.comboBoxLine8.SelectedIndexChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(7, 275);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(39, 13);
			this.label8.TabIndex = 14;
			this.label8.Text = "Line &8:";
			// 
			// comboBoxLine7
			// 
			this.comboBoxLine7.FormattingEnabled = true;
			this.comboBoxLine7.Location = new System.Drawing.Point(49, 236);
			this.comboBoxLine7.Name = "comboBoxLine7";
			this.comboBoxLine7.Size = new System.Drawing.Size(104, 21);
			this.comboBoxLine7.TabIndex = 13;
			this.comboBoxLine7.SelectedIndexChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(7, 239);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(39, 13);
			this.label7.TabIndex = 12;
			this.label7.Text = "Line &7:";
			// 
			// comboBoxLine6
			// 
			this.comboBoxLine6.FormattingEnabled = true;
			this.comboBoxLine6.Location = new System.Drawing.Point(49, 200);
			this.comboBoxLine6.Name = "comboBoxLine6";
			this.comboBoxLine6.Size = new System.Drawing.Size(104, 21);
			this.comboBoxLine6.TabIndex = 11;
			this.comboBoxLine6.SelectedIndexChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(7, 203);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(39, 13);
			this.label6.TabIndex = 10;
			this.label6.Text = "Line &6:";
			// 
			// comboBoxLine5
			// 
			this.comboBoxLine5.FormattingEnabled = true;
			this.comboBoxLine5.Location = new System.Drawing.Point(49, 164);
			this.comboBoxLine5.Name = "comboBoxLine5";
			this.comboBoxLine5.Size = new System.Drawing.Size(104, 21);
			this.comboBoxLine5.TabIndex = 9;
			this.comboBoxLine5.SelectedIndexChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(7, 167);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(39, 13);
			this.label5.TabIndex = 8;
			this.label5.Text = "Line &5:";
			// 
			// comboBoxLine4
			// 
			this.comboBoxLine4.FormattingEnabled = true;
			this.comboBoxLine4.Location = new System.Drawing.Point(49, 128);
			this.comboBoxLine4.Name = "comboBoxLine4";
			this.comboBoxLine4.Size = new System.Drawing.Size(104, 21);
			this.comboBoxLine4.TabIndex = 7;
			this.comboBoxLine4.SelectedIndexChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(7, 131);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(39, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "Line &4:";
			// 
			// comboBoxLine3
			// 
			this.comboBoxLine3.FormattingEnabled = true;
			this.comboBoxLine3.Location = new System.Drawing.Point(49, 92);
			this.comboBoxLine3.Name = "comboBoxLine3";
			this.comboBoxLine3.Size = new System.Drawing.Size(104, 21);
			this.comboBoxLine3.TabIndex = 5;
			this.comboBoxLine3.SelectedIndexChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 95);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(39, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "Line &3:";
			// 
			// comboBoxLine2
			// 
			this.comboBoxLine2.FormattingEnabled = true;
			this.comboBoxLine2.Location = new System.Drawing.Point(49, 56);
			this.comboBoxLine2.Name = "comboBoxLine2";
			this.comboBoxLine2.Size = new System.Drawing.Size(104, 21);
			this.comboBoxLine2.TabIndex = 3;
			this.comboBoxLine2.SelectedIndexChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(7, 59);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(39, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Line &2:";
			// 
			// comboBoxLine1
			// 
			this.comboBoxLine1.FormattingEnabled = true;
			this.comboBoxLine1.Location = new System.Drawing.Point(49, 20);
			this.comboBoxLine1.Name = "comboBoxLine1";
			this.comboBoxLine1.Size = new System.Drawing.Size(104, 21);
			this.comboBoxLine1.TabIndex = 1;
			this.comboBoxLine1.SelectedIndexChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 23);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(39, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Line &1:";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(352, 390);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(30, 13);
			this.label12.TabIndex = 7;
			this.label12.Text = "&Date";
			// 
			// checkBoxDisplayPrintDlg
			// 
			this.checkBoxDisplayPrintDlg.AutoSize = true;
			this.checkBoxDisplayPrintDlg.Location = new System.Drawing.Point(160, 438);
			this.checkBoxDisplayPrintDlg.Name = "checkBoxDisplayPrintDlg";
			this.checkBoxDisplayPrintDlg.Size = new System.Drawing.Size(126, 17);
			this.checkBoxDisplayPrintDlg.TabIndex = 10;
			this.checkBoxDisplayPrintDlg.Text = "Display Print &Window";
			this.checkBoxDisplayPrintDlg.UseVisualStyleBackColor = true;
			// 
			// checkBoxDoNotClose
			// 
			this.checkBoxDoNotClose.AutoSize = true;
			this.checkBoxDoNotClose.Location = new System.Drawing.Point(160, 459);
			this.checkBoxDoNotClose.Name = "checkBoxDoNotClose";
			this.checkBoxDoNotClose.Size = new System.Drawing.Size(178, 17);
			this.checkBoxDoNotClose.TabIndex = 11;
			this.checkBoxDoNotClose.Text = "Do Not Close When Pr&int/Batch";
			this.checkBoxDoNotClose.UseVisualStyleBackColor = true;
			// 
			// ultraButtonBatch
			// 
			this.ultraButtonBatch.Location = new System.Drawing.Point(246, 480);
			this.ultraButtonBatch.Name = "ultraButtonBatch";
			this.ultraButtonBatch.Size = new System.Drawing.Size(75, 23);
			this.ultraButtonBatch.TabIndex = 18;
			this.ultraButtonBatch.Text = "&Batch";
			this.ultraButtonBatch.Click += new System.EventHandler(this.ultraButtonBatch_Click);
			// 
			// UltraButtonPrint
			// 
			this.UltraButtonPrint.Location = new System.Drawing.Point(160, 480);
			this.UltraButtonPrint.Name = "UltraButtonPrint";
			this.UltraButtonPrint.Size = new System.Drawing.Size(75, 23);
			this.UltraButtonPrint.TabIndex = 19;
			this.UltraButtonPrint.Text = "&Print";
			this.UltraButtonPrint.Click += new System.EventHandler(this.UltraButtonPrint_Click);
			// 
			// rallatoDateTimePicker1
			// 
			this.rallatoDateTimePicker1.Checked = true;
			this.rallatoDateTimePicker1.CustomFormat = "";
			this.rallatoDateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.rallatoDateTimePicker1.Location = new System.Drawing.Point(326, 407);
			this.rallatoDateTimePicker1.MaxValue = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.rallatoDateTimePicker1.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.rallatoDateTimePicker1.Name = "rallatoDateTimePicker1";
			this.rallatoDateTimePicker1.ShowCheckBox = false;
			this.rallatoDateTimePicker1.Size = new System.Drawing.Size(87, 22);
			this.rallatoDateTimePicker1.TabIndex = 20;
			this.rallatoDateTimePicker1.Value = new System.DateTime(2009, 3, 24, 15, 10, 58, 599);
			// 
			// rallatoErrorProvider1
			// 
			this.rallatoErrorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.rallatoErrorProvider1.ContainerControl = this;
			this.rallatoErrorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("rallatoErrorProvider1.Icon")));
			// 
			// PrintApptBookView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(422, 510);
			this.ControlBox = false;
			this.Controls.Add(this.rallatoDateTimePicker1);
			this.Controls.Add(this.UltraButtonPrint);
			this.Controls.Add(this.ultraButtonBatch);
			this.Controls.Add(this.checkBoxDoNotClose);
			this.Controls.Add(this.groupBoxPrintView);
			this.Controls.Add(this.groupBoxProviders);
			this.Controls.Add(this.groupBoxOperatories);
			this.Controls.Add(this.checkBoxDisplayPrintDlg);
			this.Controls.Add(this.label12);
			this.Name = "PrintApptBookView";
			this.Text = "Print Appointment Book View";
			this.Load += new System.EventHandler(this.PrintApptBookView_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrintApptBookView_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrintApptBookView_FormClosing);
			this.Controls.SetChildIndex(this.OKButton, 0);
			this.Controls.SetChildIndex(this.cancelButton, 0);
			this.Controls.SetChildIndex(this.label12, 0);
			this.Controls.SetChildIndex(this.checkBoxDisplayPrintDlg, 0);
			this.Controls.SetChildIndex(this.groupBoxOperatories, 0);
			this.Controls.SetChildIndex(this.manageThemeButton, 0);
			this.Controls.SetChildIndex(this.groupBoxProviders, 0);
			this.Controls.SetChildIndex(this.groupBoxPrintView, 0);
			this.Controls.SetChildIndex(this.checkBoxDoNotClose, 0);
			this.Controls.SetChildIndex(this.saveThemeButton, 0);
			this.Controls.SetChildIndex(this.saveReserveButton, 0);
			this.Controls.SetChildIndex(this.manageReserveButton, 0);
			this.Controls.SetChildIndex(this.themeComboBox, 0);
			this.Controls.SetChildIndex(this.themesLabel, 0);
			this.Controls.SetChildIndex(this.ultraButtonBatch, 0);
			this.Controls.SetChildIndex(this.UltraButtonPrint, 0);
			this.Controls.SetChildIndex(this.rallatoDateTimePicker1, 0);
			this.groupBoxProviders.ResumeLayout(false);
			this.groupBoxProviders.PerformLayout();
			this.groupBoxOperatories.ResumeLayout(false);
			this.groupBoxOperatories.PerformLayout();
			this.groupBoxPrintView.ResumeLayout(false);
			this.groupBoxPrintView.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.RadioButtonPanel.ResumeLayout(false);
			this.RadioButtonPanel.PerformLayout();
			this.groupBoxDisplayInfo.ResumeLayout(false);
			this.groupBoxDisplayInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion		

		#endregion

	}
}
