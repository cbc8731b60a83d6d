/*
 * Holds the print options for the appointment book view and builds them from the APPTBOOK
 * application settings. The AppointmentBookView getter reads the current view number through
 * CurrentApptView and appends it to each settings key. From those keys it loads the amount flag,
 * the time range, the display order and the provider and operatory lists, then wraps them in a new
 * instance marked as last used. Each option setter goes through SetValueFireEvent. When the value
 * differs and a subscriber exists, that method raises OnThemeElementChanging with a clone of the
 * state from before the change. Clone copies every option through the full constructor and then
 * restores the name and type, which that constructor resets.
 */
namespace Rallato.ApptBook.API
{
	using Rallato.Common.Interfaces.Settings;
	using System;
	using Rallato.XMLEngine;
	using Rallato.Shared.Nondb;

	/// <summary>
	/// XMLPrintApptBookViewOptions.
	/// </summary>
	[XMLDocument("PrintApptBookViewOptionsTheme")]
	public class XMLPrintApptBookViewOptions : IThemeEx, ICloneable
	{
		#region members
		/// <summary>
		/// Storage behind ThemeName. The parameterless constructor leaves it null, while the full
		/// constructor sets it to "Current Appt Book View".
		/// </summary>
		public string Title;

		// print options
		private bool m_printAmount;
		private bool m_printApptColors;
		private bool m_printDayNote;
		private bool m_printPerfectDay;
		private bool m_printTimeAtRight;
		private bool m_excludeClosedHrs;
		private int m_startTime;
		private int m_endTime;
		/// <summary>
		/// These initializers matter only for the parameterless constructor, because the full
		/// constructor assigns every option field again.
		/// </summary>
		private bool m_dayView=true;
		private bool m_weekView;
		private bool m_monthView;
		/// <summary>
		/// Display slots start in the order 1 through 9, the same order GetDisplayBoxes falls back
		/// to when no usable setting is stored.
		/// </summary>
		private int m_apptDisplayInfo1=1;
		private int m_apptDisplayInfo2=2;
		private int m_apptDisplayInfo3=3;
		private int m_apptDisplayInfo4=4;
		private int m_apptDisplayInfo5=5;
		private int m_apptDisplayInfo6=6;
		private int m_apptDisplayInfo7=7;
		private int m_apptDisplayInfo8=8;
		private int m_apptDisplayInfo9=9;
		/// <summary>
		/// The lists start empty rather than null, so a parameterless instance still returns a
		/// string from SelectedProviders and SelectedOperatories.
		/// </summary>
		private string m_selectedProviders=string.Empty;
		private bool m_allProviders;
		private string m_selectedOperatories=string.Empty;
		private bool m_allOperatories;

		/// <summary>
		/// Both constructors leave the type as StandardTheme. Only the ThemeType setter, used by
		/// AppointmentBookView and Clone, changes it.
		/// </summary>
		private EThemeType _eType = EThemeType.StandardTheme;
		#endregion

		/// <summary>
		/// XMLPrintApptBookViewOptions.
		/// </summary>
		public XMLPrintApptBookViewOptions()
		{
		}

        /// <summary>
        /// Each read builds a fresh instance from the settings store and caches nothing. Each
        /// helper called here looks up CurrentApptView on its own to form its key suffix.
        /// </summary>
        public static XMLPrintApptBookViewOptions AppointmentBookView
        {
            get
            {
                bool printAmount = false;

                // Only the amount flag is read from settings. It is true just when the stored
                // "ViewAmount" entry for the current view equals "1".
                XMLPrintApptBookViewOptions.GetCheckBoxes(out printAmount);

                // These print flags are not read from settings and stay false. The instance below
                // also gets false for excluding closed hours and has day view fixed on.
                bool printApptColors = false;
                bool m_printDayNote = false;
                bool m_printPerfectDay = false;
                bool m_printTimeAtRight = false;

                int startTime = 0, endTime = 0;
                // Both values come back already divided by 12. With nothing stored they are 96 /
                // 12 = 8 and 204 / 12 = 17.
                XMLPrintApptBookViewOptions.GetTimeView(out startTime, out endTime);

                bool dayView = true;
                bool weekView = false;
                bool monthView = false;

                int apptDisplayInfo1 = 0, apptDisplayInfo2 = 0, apptDisplayInfo3 = 0, apptDisplayInfo4 = 0;
                int apptDisplayInfo5 = 0, apptDisplayInfo6 = 0, apptDisplayInfo7 = 0, apptDisplayInfo8 = 0, apptDisplayInfo9 = 0;

                // The zero initial values never survive, because GetDisplayBoxes assigns all nine
                // out parameters before it returns.
                XMLPrintApptBookViewOptions.GetDisplayBoxes(
                    out apptDisplayInfo1, out apptDisplayInfo2, out apptDisplayInfo3, out apptDisplayInfo4, out apptDisplayInfo5,
                    out apptDisplayInfo6, out apptDisplayInfo7, out apptDisplayInfo8, out apptDisplayInfo9);

                // Trailing commas are already stripped here. So "1,2," reaches the all-providers
                // test as "1,2", and "5," arrives as "5", which counts as all.
                string selectedProviders = XMLPrintApptBookViewOptions.GetProvidersFromReg();

                bool allProviders = false;
                // Any list shorter than four characters and without a comma counts as all providers.
                // For example "0" (the default) or "12" selects all, while "1,2" or "12,3" does not.
                if (selectedProviders.Length < 4 && selectedProviders.IndexOf(',') < 0)
                {
                    allProviders = true;
                }

                // Trimmed the same way as providers. An operatory value of ",,," arrives empty,
                // which has length 0 and no comma, so it counts as all.
                string selectedOperatories = XMLPrintApptBookViewOptions.GetOperatoriesFromReg();

                bool allOperatories = false;
                // Same rule as for providers: an operatory list shorter than four characters and
                // without a comma, such as the default "0", means all operatories.
                if (selectedOperatories.Length < 4 && selectedOperatories.IndexOf(',') < 0)
                {
                    allOperatories = true;
                }

                // The full constructor sets StandardTheme. The object initializer runs after it
                // and switches the type to LastUsed, so the returned instance is marked last used.
                return new XMLPrintApptBookViewOptions(
                        printAmount, printApptColors, m_printDayNote, m_printPerfectDay, m_printTimeAtRight, false,
                        startTime, endTime, dayView, weekView, monthView, apptDisplayInfo1, apptDisplayInfo2,
                        apptDisplayInfo3, apptDisplayInfo4, apptDisplayInfo5, apptDisplayInfo6, apptDisplayInfo7,
                        apptDisplayInfo8, apptDisplayInfo9, selectedProviders, allProviders,
                        selectedOperatories, allOperatories)
                {
                    ThemeName = "Current Appt Book View",
                    ThemeType = EThemeType.LastUsed
                };

            }
        }

		/// <summary>
		/// XMLPrintApptBookViewOptions.
		/// </summary>
		public XMLPrintApptBookViewOptions(bool printAmount, bool printApptColors, bool printDayNote, bool printPerfectDay,
			bool printTimeAtRight, bool excludeClosedHrs, int startTime, int endTime, bool dayView, bool weekView,
			bool monthView, int apptDisplayInfo1, int apptDisplayInfo2, int apptDisplayInfo3, int apptDisplayInfo4, int apptDisplayInfo5,
			int apptDisplayInfo6, int apptDisplayInfo7, int apptDisplayInfo8, int apptDisplayInfo9, string selectedProviders,
			bool allProviders, string selectedOperatories, bool allOperatories)
		{
            // The name and type are set before the options, so every instance built here starts
            // the same way. Clone and AppointmentBookView then overwrite them with an object
            // initializer. Fields are assigned directly rather than through the properties, so
            // construction raises no change event.
            this.ThemeName = "Current Appt Book View";
            this._eType = EThemeType.StandardTheme;
			m_printAmount=printAmount;
			m_printApptColors=printApptColors;
			m_printDayNote=printDayNote;
			m_printPerfectDay=printPerfectDay;
			m_printTimeAtRight=printTimeAtRight;
			m_excludeClosedHrs=excludeClosedHrs;
			m_startTime=startTime;
			m_endTime=endTime;
			m_dayView=dayView;
			m_weekView=weekView;
			m_monthView=monthView;
			m_apptDisplayInfo1=apptDisplayInfo1;
			m_apptDisplayInfo2=apptDisplayInfo2;
			m_apptDisplayInfo3=apptDisplayInfo3;
			m_apptDisplayInfo4=apptDisplayInfo4;
			m_apptDisplayInfo5=apptDisplayInfo5;
			m_apptDisplayInfo6=apptDisplayInfo6;
			m_apptDisplayInfo7=apptDisplayInfo7;
			m_apptDisplayInfo8=apptDisplayInfo8;
			m_apptDisplayInfo9=apptDisplayInfo9;
			m_selectedProviders=selectedProviders;
			m_allProviders=allProviders;
			m_selectedOperatories=selectedOperatories;
			m_allOperatories=allOperatories;
		}

		
		#region Theme Members

		public bool Equals(XMLPrintApptBookViewOptions xdt)
		{
			if (this.m_printAmount == xdt.PrintAmount)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		#endregion

		#region IThemeEx Members

		/// <summary>
		/// ThemeName.
		/// </summary>
		[XMLSingleNodeAttribute("Title")]
		public string ThemeName
		{
			// ThemeName has no field of its own and reads and writes the public Title field.
			// Unlike the option properties, its setter raises no change event.
			get{return this.Title;}
			set{this.Title = value;}
		}
		/// <summary>
		/// ThemeType.
		/// </summary>
		[XMLSingleNodeAttribute("ThemeType")]
		public EThemeType ThemeType
		{
			// Like ThemeName, this setter bypasses SetValueFireEvent, so changing the type never
			// notifies subscribers.
			get{return this._eType;}
			set{this._eType = value;}
		}
		/// <summary>
		/// PrintAmount.
		/// </summary>
		[XMLSingleNodeAttribute("PrintAmount")]
		public bool PrintAmount
		{
			get { return m_printAmount; }
			// Every option setter calls the SetValueFireEvent overload that matches its field
			// type. Assigning an equal value does nothing, and a different value can notify
			// subscribers.
			set { SetValueFireEvent(ref m_printAmount, value); }
		}
		/// <summary>
		/// PrintApptColors.
		/// </summary>
		[XMLSingleNodeAttribute("PrintApptColors")]
		public bool PrintApptColors
		{
			get { return m_printApptColors; }
			set { SetValueFireEvent(ref m_printApptColors, value); }
		}
		/// <summary>
		/// PrintDayNote.
		/// </summary>
		[XMLSingleNodeAttribute("PrintDayNote")]
		public bool PrintDayNote
		{
			get { return m_printDayNote; }
			set { SetValueFireEvent(ref m_printDayNote, value); }
		}
		/// <summary>
		/// PrintPerfectDay.
		/// </summary>
		[XMLSingleNodeAttribute("PerfectDay")]
		public bool PrintPerfectDay
		{
			get { return m_printPerfectDay; }
			set { SetValueFireEvent(ref m_printPerfectDay, value); }
		}
		/// <summary>
		/// PrintTimeAtRight.
		/// </summary>
		[XMLSingleNodeAttribute("PrintTimeAtRight")]
		public bool PrintTimeAtRight
		{
			get { return m_printTimeAtRight; }
			set { SetValueFireEvent(ref m_printTimeAtRight, value); }
		}
		/// <summary>
		/// ExcludeClosedHrs.
		/// </summary>
		[XMLSingleNodeAttribute("ExcludeClosedHrs")]
		public bool ExcludeClosedHrs
		{
			get { return m_excludeClosedHrs; }
			set { SetValueFireEvent(ref m_excludeClosedHrs, value); }
		}
		/// <summary>
		/// StartTime.
		/// </summary>
		[XMLSingleNodeAttribute("StartTime")]
		public int StartTime
		{
			get { return m_startTime; }
			set { SetValueFireEvent(ref m_startTime, value); }
		}
		/// <summary>
		/// EndTime
		/// </summary>
		[XMLSingleNodeAttribute("EndTime")]
		public int EndTime
		{
			get { return m_endTime; }
			set { SetValueFireEvent(ref m_endTime, value); }
		}
		/// <summary>
		/// DayView.
		/// </summary>
		[XMLSingleNodeAttribute("DayView")]
		public bool DayView
		{
			get { return m_dayView; }
			set { SetValueFireEvent(ref m_dayView, value); }
		}
		/// <summary>
		/// WeekView.
		/// </summary>
		[XMLSingleNodeAttribute("WeekView")]
		public bool WeekView
		{
			get { return m_weekView; }
			set { SetValueFireEvent(ref m_weekView, value); }
		}
		/// <summary>
		/// MonthView.
		/// </summary>
		[XMLSingleNodeAttribute("MonthView")]
		public bool MonthView
		{
			get { return m_monthView; }
			set { SetValueFireEvent(ref m_monthView, value); }
		}
		/// <summary>
		/// ApptDisplayInfo1.
		/// </summary>
		[XMLSingleNodeAttribute("ApptDisplayInfo1")]
		public int ApptDisplayInfo1
		{
			get { return m_apptDisplayInfo1; }
			set { SetValueFireEvent(ref m_apptDisplayInfo1, value); }
		}
		/// <summary>
		/// ApptDisplayInfo2.
		/// </summary>
		[XMLSingleNodeAttribute("ApptDisplayInfo2")]
		public int ApptDisplayInfo2
		{
			get { return m_apptDisplayInfo2; }
			set { SetValueFireEvent(ref m_apptDisplayInfo2, value); }
		}
		/// <summary>
		/// ApptDisplayInfo3.
		/// </summary>
		[XMLSingleNodeAttribute("ApptDisplayInfo3")]
		public int ApptDisplayInfo3
		{
			get { return m_apptDisplayInfo3; }
			set { SetValueFireEvent(ref m_apptDisplayInfo3, value); }
		}
		/// <summary>
		/// ApptDisplayInfo4.
		/// </summary>
		[XMLSingleNodeAttribute("ApptDisplayInfo4")]
		public int ApptDisplayInfo4
		{
			get { return m_apptDisplayInfo4; }
			set { SetValueFireEvent(ref m_apptDisplayInfo4, value); }
		}
		/// <summary>
		/// ApptDisplayInfo5.
		/// </summary>
		[XMLSingleNodeAttribute("ApptDisplayInfo5")]
		public int ApptDisplayInfo5
		{
			get { return m_apptDisplayInfo5; }
			set { SetValueFireEvent(ref m_apptDisplayInfo5, value); }
		}
		/// <summary>
		/// ApptDisplayInfo6.
		/// </summary>
		[XMLSingleNodeAttribute("ApptDisplayInfo6")]
		public int ApptDisplayInfo6
		{
			get { return m_apptDisplayInfo6; }
			set { SetValueFireEvent(ref m_apptDisplayInfo6, value); }
		}
		/// <summary>
		/// ApptDisplayInfo7.
		/// </summary>
		[XMLSingleNodeAttribute("ApptDisplayInfo7")]
		public int ApptDisplayInfo7
		{
			get { return m_apptDisplayInfo7; }
			set { SetValueFireEvent(ref m_apptDisplayInfo7, value); }
		}
		/// <summary>
		/// ApptDisplayInfo8.
		/// </summary>
		[XMLSingleNodeAttribute("ApptDisplayInfo8")]
		public int ApptDisplayInfo8
		{
			get { return m_apptDisplayInfo8; }
			set { SetValueFireEvent(ref m_apptDisplayInfo8, value); }
		}
		/// <summary>
		/// ApptDisplayInfo9.
		/// </summary>
		[XMLSingleNodeAttribute("ApptDisplayInfo9")]
		public int ApptDisplayInfo9
		{
			get { return m_apptDisplayInfo9; }
			set { SetValueFireEvent(ref m_apptDisplayInfo9, value); }
		}
		/// <summary>
		/// SelectedProviders.
		/// </summary>
		[XMLSingleNodeAttribute("SelectedProviders")]
		public string SelectedProviders
		{
			get { return m_selectedProviders; }
			set { SetValueFireEvent(ref m_selectedProviders, value); }
		}
		/// <summary>
		/// AllProviders.
		/// </summary>
		[XMLSingleNodeAttribute("AllProviders")]
		public bool AllProviders
		{
			get { return m_allProviders; }
			set { SetValueFireEvent(ref m_allProviders, value); }
		}
		/// <summary>
		/// SelectedOperatories.
		/// </summary>
		[XMLSingleNodeAttribute("SelectedOperatories")]
		public string SelectedOperatories
		{
			get { return m_selectedOperatories; }
			set { SetValueFireEvent(ref m_selectedOperatories, value); }
		}
		/// <summary>
		/// AllOperatories.
		/// </summary>
		[XMLSingleNodeAttribute("AllOperatories")]
		public bool AllOperatories
		{
			get { return m_allOperatories; }
			set { SetValueFireEvent(ref m_allOperatories, value); }
		}

		#region IThemeEx Event

		/// <summary>
		/// The handler receives a clone that holds the values from before the change, while this
		/// instance already holds the new value when the handler runs.
		/// </summary>
		public event ThemeElementChanging OnThemeElementChanging;

		/// <summary>
		/// The clone is taken before the assignment, because cloning afterwards would give
		/// subscribers the new value. Example: PrintAmount goes from false to true with a handler
		/// attached. The clone has false and this object has true. With no subscriber, the value is
		/// just stored and no clone is made.
		/// </summary>
		private void SetValueFireEvent(ref bool destination, bool value)
		{
			if (value != destination)
			{
				if (OnThemeElementChanging != null)
				{
					XMLPrintApptBookViewOptions current = (XMLPrintApptBookViewOptions)Clone();
					destination = value;

					this.OnThemeElementChanging(current);
				}
				else
				{
					destination = value;
				}
			}

		}

		/// <summary>
		/// Same steps for int fields such as StartTime or the display slots. Setting StartTime from
		/// 8 to 8 neither assigns nor fires.
		/// </summary>
		private void SetValueFireEvent(ref int destination, int value)
		{
			if (value != destination)
			{
				if (OnThemeElementChanging != null)
				{
					XMLPrintApptBookViewOptions current = (XMLPrintApptBookViewOptions)Clone();
					destination = value;

					this.OnThemeElementChanging(current);
				}
				else
				{
					destination = value;
				}
			}

		}

		/// <summary>
		/// For strings, != compares contents, so assigning an equal but separate "1,2" does not
		/// fire. A change from null to an empty string does fire.
		/// </summary>
		private void SetValueFireEvent(ref string destination, string value)
		{
			if (value != destination)
			{
				if (OnThemeElementChanging != null)
				{
					XMLPrintApptBookViewOptions current = (XMLPrintApptBookViewOptions)Clone();
					destination = value;

					this.OnThemeElementChanging(current);
				}
				else
				{
					destination = value;
				}
			}

		}
		
		#endregion

		#endregion

        /// <summary>
        /// GetCheckBoxes.
        /// </summary>
        public static void GetCheckBoxes(out bool printAmount)
        {
            // Figure out amount checkbox
            string sViewAmount = "ViewAmount" + XMLPrintApptBookViewOptions.CurrentApptView;
            // Any stored text other than exactly "1", such as "true" or " 1", leaves printAmount
            // false. For view "2" the key is "ViewAmount2". No try/catch wraps this read, so an
            // exception from it reaches the caller.
            if (string.Compare(RegFuncs.GetAppSettingsString("APPTBOOK", sViewAmount, "0"), "1") == 0)
            {
                printAmount = true;
            }
            else
            {
                printAmount = false;
            }
        }

        /// <summary>
        /// GetTimeView.
        /// </summary>
        public static void GetTimeView(out int startTime, out int endTime)
        {
            // Figure out time view to print
            string sViewBegTime = "ViewBegTime" + XMLPrintApptBookViewOptions.CurrentApptView;

            // The default is set here and restored in the catch, so a failed read still yields 96,
            // which becomes 8 after the division.
            int dwResult = 96;
            try
            {
                // The setting is read as an unsigned value and cast to int before the division.
                dwResult = (int)RegFuncs.GetAppSettingsInt("APPTBOOK", sViewBegTime, 96u);
            }
            catch
            {
                dwResult = 96;
            }
            // Integer division drops the remainder. A stored 100 gives 8, 107 also gives 8, and
            // 108 gives 9.
            dwResult /= 12;
            startTime = dwResult;

            // The key variable is reused for the end time, for example "ViewEndTime1" for view
            // "1".
            sViewBegTime = "ViewEndTime" + XMLPrintApptBookViewOptions.CurrentApptView;

            dwResult = 204;
            try
            {
                dwResult = (int)RegFuncs.GetAppSettingsInt("APPTBOOK", sViewBegTime, 204u);
            }
            catch
            {
                dwResult = 204;
            }
            // The end time uses the same division: 204 gives 17, and 210 also gives 17.
            dwResult /= 12;
            endTime = dwResult;
        }


        /// <summary>
        /// GetDisplayBoxes.
        /// </summary>
        public static void GetDisplayBoxes(out int apptDisplayInfo1, out int apptDisplayInfo2, out int apptDisplayInfo3, out int apptDisplayInfo4, out int apptDisplayInfo5, out int apptDisplayInfo6, out int apptDisplayInfo7, out int apptDisplayInfo8, out int apptDisplayInfo9)
        {
            string sViewInfoOrder = "ViewInfoOrder";
            sViewInfoOrder += XMLPrintApptBookViewOptions.CurrentApptView;

            // Preset values stay whenever the stored text has no comma after its first character,
            // so callers always get nine slots.
            apptDisplayInfo1=1;
            apptDisplayInfo2=2;
            apptDisplayInfo3=3;
            apptDisplayInfo4=4;
            apptDisplayInfo5=5;
            apptDisplayInfo6=6;
            apptDisplayInfo7=7;
            apptDisplayInfo8=8;
            apptDisplayInfo9=9;

            string sValue;

            try
            {
                sValue = RegFuncs.GetAppSettingsString("APPTBOOK", sViewInfoOrder, "1,2,3,4,5,6,7,8,9");
            }
            catch
            {
                sValue = "1,2,3,4,5,6,7,8,9";
            }

            // The test uses > 0 rather than >= 0. A value that starts with a comma, or one with no
            // comma such as "5", keeps all nine defaults.
            if (sValue.IndexOf(',') > 0)
            {
                // Example: "2,1,3,4,5,6,7,8,9" swaps the first two slots, and entries past the
                // ninth are ignored. With fewer than nine entries, indexing throws. A non-numeric
                // entry throws from Int32.Parse. Neither exception is caught here.
                string[] SplitArray = sValue.Split(',');

                apptDisplayInfo1 = Int32.Parse(SplitArray[0]);
                apptDisplayInfo2 = Int32.Parse(SplitArray[1]);
                apptDisplayInfo3 = Int32.Parse(SplitArray[2]);
                apptDisplayInfo4 = Int32.Parse(SplitArray[3]);
                apptDisplayInfo5 = Int32.Parse(SplitArray[4]);
                apptDisplayInfo6 = Int32.Parse(SplitArray[5]);
                apptDisplayInfo7 = Int32.Parse(SplitArray[6]);
                apptDisplayInfo8 = Int32.Parse(SplitArray[7]);
                apptDisplayInfo9 = Int32.Parse(SplitArray[8]);
            }
        }


        /// <summary>
        /// GetProvidersFromReg.
        /// </summary>
        public static string GetProvidersFromReg()
        {
            string selectedProviders;
            // For view "1" the key is "ViewProv1". An absent entry and a failed read both give
            // "0".
            string sViewProviders = "ViewProv" + XMLPrintApptBookViewOptions.CurrentApptView;

            try
            {
                selectedProviders = RegFuncs.GetAppSettingsString("APPTBOOK", sViewProviders, "0");
            }
            catch
            {
                selectedProviders = "0";
            }
            // Every trailing comma is removed, so "3,4,," becomes "3,4". A value made only of
            // commas becomes empty.
            selectedProviders = selectedProviders.TrimEnd(',');

            return selectedProviders;
        }


        /// <summary>
        /// GetOperatoriesFromReg.
        /// </summary>
        public static string GetOperatoriesFromReg()
        {
            string selectedOperatories;

            // For view "1" the key is "ViewOp1". As with providers, an absent entry and a failed
            // read both give "0".
            string sViewOperatories = "ViewOp" + CurrentApptView;
            try
            {
                selectedOperatories = RegFuncs.GetAppSettingsString("APPTBOOK", sViewOperatories, "0");
            }
            catch
            {
                selectedOperatories = "0";
            }
            selectedOperatories = selectedOperatories.TrimEnd(',');

            return selectedOperatories;
        }

        /// <summary>
        /// This is the key suffix for every settings reader in this class. It is read again from
        /// settings on each access.
        /// </summary>
        public static string CurrentApptView
        {
            get
            {
                string sCurrentView = "1";
                try
                {
                    // An absent entry gives "0", while a failed read falls to "1" from the catch.
                    // So the two cases produce different suffixes, such as "ViewProv0" and
                    // "ViewProv1".
                    sCurrentView = RegFuncs.GetAppSettingsString("APPTBOOK", "CurrentApptView", "0");
                }
                catch
                {
                    sCurrentView = "1";
                }

                return sCurrentView;
            }
        }

		#region ICloneable Members

		public object Clone()
		{
			// The copy goes through the getters and the full constructor, and the initializer then
			// copies back the name and type that the constructor resets. The new object has no
			// event subscribers, so changes made to it raise nothing. Its strings are shared, but
			// strings are immutable, so changing a property on either object does not affect the
			// other.
			return new XMLPrintApptBookViewOptions(this.PrintAmount,
				this.PrintApptColors,
				this.PrintDayNote,
				this.PrintPerfectDay,
				this.PrintTimeAtRight,
				this.ExcludeClosedHrs,
				this.StartTime,
				this.EndTime,
				this.DayView,
				this.WeekView,
				this.MonthView,
				this.ApptDisplayInfo1,
				this.ApptDisplayInfo2,
				this.ApptDisplayInfo3,
				this.ApptDisplayInfo4,
				this.ApptDisplayInfo5,
				this.ApptDisplayInfo6,
				this.ApptDisplayInfo7,
				this.ApptDisplayInfo8,
				this.ApptDisplayInfo9,
				this.SelectedProviders,
				this.AllProviders,
				this.SelectedOperatories,
				this.AllOperatories)
				{
					ThemeName = this.ThemeName,
					ThemeType = this.ThemeType,
				};
		}

		#endregion
	}

}
