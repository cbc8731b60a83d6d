/**
 * This class tracks which PMS KPI options to include in the kpi report
 **/
using System;
using System.Collections.Generic;
using Rallato.Common.Interfaces.Settings;
using Rallato.XMLEngine;


namespace RptPracticeDiagnostic
{
    [XMLDocument("KPIOption")]
    public class KPIOption : IThemeEx, ICloneable
    {
        /// <summary>
        /// The constructor sets only the theme name and type. Every bool option starts false except
        /// the two include-inactive flags, which start true, and every list starts null.
        /// </summary>
        public KPIOption()
        {
            ThemeName = "KPItheme";
            ThemeType = EThemeType.DefaultOption;
        }

        /// <summary>
        /// Shared setter for the bool options. An equal value does nothing. Otherwise, when a
        /// listener is attached, the object is cloned before the field changes, so the handler
        /// receives the old state. Cloning after the assignment would hand it the new state
        /// instead. Example: ByFiscalYear is false and is set to true; the clone holds false, the
        /// field becomes true, and the handler runs once. Setting true a second time runs nothing.
        /// </summary>
        private void SetValueFireEvent(ref bool destination, bool value)
        {
            if (destination != value)
            {
                // With no subscriber, the clone is skipped and the value is just assigned.
                if (this.OnThemeElementChanging != null)
                {
                    KPIOption changeEventTheme = (KPIOption)Clone();
                    destination = value;
                    this.OnThemeElementChanging(changeEventTheme);
                }
                else
                {
                    destination = value;
                }
            }
        }

        private bool _byEntry;
        [XMLSingleNode("ByEntryDate")]
        public bool ByEntryDate
        {
            get { return _byEntry; }
            set { this.SetValueFireEvent(ref _byEntry, value); }
        }

        private bool _byFiscalYear;
        [XMLSingleNode("ByFiscalYear")]
        public bool ByFiscalYear
        {
            get { return _byFiscalYear; }
            set { SetValueFireEvent(ref _byFiscalYear, value); }
        }

        private bool _includeFootnotes;
        [XMLSingleNode("IncludeFootnotes")]
        public bool IncludeFootnotes
        {
            get { return _includeFootnotes; }
            set { SetValueFireEvent(ref _includeFootnotes, value); }
        }

        private bool _includeCoverPage;
        [XMLSingleNode("IncludeCoverPage")]
        public bool IncludeCoverPage
        {
            get { return _includeCoverPage; }
            set { SetValueFireEvent(ref _includeCoverPage, value); }
        }

        private bool _sendToDocumentCenter;
        [XMLSingleNode("SendToDocumentCenter")]
        public bool SendToDocumentCenter
        {
            get { return _sendToDocumentCenter; }
            set { SetValueFireEvent(ref _sendToDocumentCenter, value); }
        }

        private bool _sendToEmail;
        [XMLSingleNode("SendToEmail")]
        public bool SendToEmail
        {
            get { return _sendToEmail; }
            set { SetValueFireEvent(ref _sendToEmail, value);
            }
        }

        private int _numberOfCopies;
        [XMLSingleNode("NumberOfCopies")]
        public int NumberOfCopies
        {
            get { return _numberOfCopies; }
            // Follows the same clone-then-assign order as SetValueFireEvent, written out for an
            // int. No range is enforced, so 0 or a negative count is stored and raises the event
            // like any other change.
            set 
            {
                //we only want the theme to change if the number is different
                if (value != _numberOfCopies)
                {
                    if (this.OnThemeElementChanging != null)
                    {
                        // The snapshot is taken before the assignment, so the handler sees the
                        // previous count.
                        KPIOption changeEventTheme = (KPIOption)Clone();
                        _numberOfCopies = value;
                        this.OnThemeElementChanging(changeEventTheme);
                    }
                    else
                    {
                        _numberOfCopies = value;
                    }
                }
            }
        }

        private bool _production;
        [XMLSingleNode("Production")]
        public bool Production
        {
            get { return _production; }
            set { SetValueFireEvent(ref _production, value);
            }
        }

        private bool _includeProdDentDetail;
        [XMLSingleNode("IncludeProdDentDetail")]
        public bool IncludeProdDentDetail
        {
            get { return _includeProdDentDetail; }
            set { SetValueFireEvent(ref _includeProdDentDetail, value); }
        }

        private bool _includeProdHygDetail;
        [XMLSingleNode("IncludeProdHygDetail")]
        public bool IncludeProdHygDetail
        {
            get { return _includeProdHygDetail; }
            set { SetValueFireEvent(ref _includeProdHygDetail, value); }
        }

        private bool _includeProdGraphs;
        [XMLSingleNode("IncludeProdGraphs")]
        public bool IncludeProdGraphs
        {
            get { return _includeProdGraphs; }
            set { SetValueFireEvent(ref _includeProdGraphs, value); }
        }

        private bool _collections;
        [XMLSingleNode("Collections")]
        public bool Collections
        {
            get { return _collections; }
            set { SetValueFireEvent(ref _collections, value); }
        }

        private bool _includeCollectionsGraphs;
        [XMLSingleNode("IncludeCollectionsGraphs")]
        public bool IncludeCollectionsGraphs
        {
            get { return _includeCollectionsGraphs; }
            set { SetValueFireEvent(ref _includeCollectionsGraphs, value); }
        }

        private bool _newPatAnalysis;
        [XMLSingleNode("NewPatAnalysis")]
        public bool NewPatAnalysis
        {
            get { return _newPatAnalysis; }
            set { SetValueFireEvent(ref _newPatAnalysis, value); }
        }

        private bool _includePatAnalysisDetail;
        [XMLSingleNode("IncludePatAnalysisDetail")]
        public bool IncludePatAnalysisDetail
        {
            get { return _includePatAnalysisDetail; }
            set { SetValueFireEvent(ref _includePatAnalysisDetail, value); }
        }

        private bool _includePatAnalysisGraphs;
        [XMLSingleNode("IncludePatAnalysisGraphs")]
        public bool IncludePatAnalysisGraphs
        {
            get { return _includePatAnalysisGraphs; }
            set { SetValueFireEvent(ref _includePatAnalysisGraphs, value); }
        }

        private bool _continuingCare;
        [XMLSingleNode("ContinuingCare")]
        public bool ContinuingCare
        {
            get { return _continuingCare; }
            set { SetValueFireEvent(ref _continuingCare, value); }
        }

        private bool _includeContinuingCareGraphs;
        [XMLSingleNode("IncludeContinuingCareGraphs")]
        public bool IncludeContinuingCareGraphs
        {
            get { return _includeContinuingCareGraphs; }
            set { SetValueFireEvent(ref _includeContinuingCareGraphs, value); }
        }

        private bool _scheduleManagement;
        [XMLSingleNode("ScheduleManagement")]
        public bool ScheduleManagement
        {
            get { return _scheduleManagement; }
            set { SetValueFireEvent(ref _scheduleManagement, value); }
        }

        private bool _include_SM_DentistDetail;
        [XMLSingleNode("IncludeSMDentistDetail")]
        public bool Include_SM_DentistDetail
        {
            get { return _include_SM_DentistDetail; }
            set { SetValueFireEvent(ref _include_SM_DentistDetail, value); }
        }

        private bool _include_SM_HygientistDetail;
        [XMLSingleNode("IncludeSMHygientistDetail")]
        public bool Include_SM_HygientistDetail
        {
            get { return _include_SM_HygientistDetail; }
            set { SetValueFireEvent(ref _include_SM_HygientistDetail, value); }
        }

        private bool _include_SM_Graphs;
        [XMLSingleNode("IncludeSMGraphs")]
        public bool Include_SM_Graphs
        {
            get { return _include_SM_Graphs; }
            set { SetValueFireEvent(ref _include_SM_Graphs, value); }
        }

        private string _email;
        [XMLSingleNode("EmailAddresses")]
        public string EmailAddresses
        {
            get { return _email; }
            set
            {
                //we only want the theme to change if the text is different
                if (value != _email)
                {
                    // Reached only when the text differs by ordinal string comparison. Changing
                    // "abc" to "ABC" raises the event, and so does changing null to an empty
                    // string.
                    if (this.OnThemeElementChanging != null)
                    {
                        KPIOption changeEventTheme = (KPIOption)Clone();
                        _email = value;
                        this.OnThemeElementChanging(changeEventTheme);
                    }
                    else
                    {
                        _email = value;
                    }
                }
            }
        }

        private bool _allDentists;
        [XMLSingleNode("AllDentists")]
        public bool AllDentists
        {
            get { return _allDentists; }
            set { SetValueFireEvent(ref _allDentists, value); }
        }

        private List<string> _dentistsSelected;
        [XMLList("DentistsSelected")]
        public List<string> DentistsSelected
        {
            get { return _dentistsSelected; }
            // The != check on a List compares references, not contents. Assigning a new list with
            // the same IDs still raises the event, while adding to the existing list through the
            // getter raises none.
            set 
            {
                //we only want the theme to change if the dentist IDs are different
                if (value != _dentistsSelected)
                {
                    if (this.OnThemeElementChanging != null)
                    {
                        KPIOption changeEventTheme = (KPIOption)Clone();
                        _dentistsSelected = value;
                        this.OnThemeElementChanging(changeEventTheme);
                    }
                    else
                    {
                        _dentistsSelected = value;
                    }
                }
            }
        }

        private bool _allHygienists;
        [XMLSingleNode("AllHygienists")]
        public bool AllHygienists
        {
            get { return _allHygienists; }
            set { SetValueFireEvent(ref _allHygienists, value); }
        }

        private List<string> _hygienistsSelected;
        [XMLList("HygienistsSelected")]
        public List<string> HygienistsSelected
        {
            get { return _hygienistsSelected; }
            // There is no equality check here. Every assignment raises the event when a listener
            // is attached, even re-assigning the same list.
            set 
            {
                //we need to raise the theme changed event
                if (this.OnThemeElementChanging != null)
                {
                    KPIOption changeEventTheme = (KPIOption)Clone();
                    _hygienistsSelected = value;
                    this.OnThemeElementChanging(changeEventTheme);
                }
                else
                {
                        _hygienistsSelected = value;
                }
            }
        }

        private bool _allBillingTypes;
        [XMLSingleNode("AllBillingTypes")]
        public bool AllBillingTypes
        {
            get { return _allBillingTypes; }
            set { SetValueFireEvent(ref _allBillingTypes, value); }
        }

        private List<int> _billingTypesSelected;
        [XMLList("BillingTypesSelected")]
        public List<int> BillingTypesSelected
        {
            get { return _billingTypesSelected; }
            // Like HygienistsSelected, any assignment fires the event when subscribed, whether or
            // not the list changed.
            set
            {
                //we need to raise the theme changed event
                if (this.OnThemeElementChanging != null)
                {
                    KPIOption changeEventTheme = (KPIOption)Clone();
                    _billingTypesSelected = value;
                    this.OnThemeElementChanging(changeEventTheme);
                }
                else
                {
                    _billingTypesSelected = value;
                }
            }
        }

        /// <summary>
        /// return the old byte array list that is used when passing the kpi struct back to pcc to make a report
        /// </summary>
        /// <returns></returns>
        internal List<byte> GetBillingTypesSelectedAsByteArray()
        {
            // The result is never null. A null BillingTypesSelected yields an empty list.
            List<byte> bytes = new List<byte>();

            if (this.BillingTypesSelected != null)
            {
                // Each int is cast to byte, so only the low 8 bits survive in an unchecked
                // context: 300 becomes 44 and -1 becomes 255. Order is preserved.
                foreach (int i in this.BillingTypesSelected)
                    bytes.Add((byte)i);
            }

            return bytes;
        }

        private bool _allContinuingCareTypes;
        [XMLSingleNode("AllContinuingCareTypes")]
        public bool AllContinuingCareTypes
        {
            get { return _allContinuingCareTypes; }
            set { SetValueFireEvent(ref _allContinuingCareTypes, value); }
        }

        /// <summary>
        /// This starts true, so new instances, DefaultTheme included, count inactive hygienists
        /// unless it is cleared. IsProviderSelected takes its all-providers shortcut only while
        /// this and the dentist flag are both true.
        /// </summary>
        private bool _includeInactiveHygenistsChecked = true;
        [XMLSingleNode("IncludeInactiveHygenistsChecked")]
        public bool IncludeInactiveHygenistsChecked
        {
            get { return _includeInactiveHygenistsChecked; }
            set { this.SetValueFireEvent(ref _includeInactiveHygenistsChecked, value); }
        }

        /// <summary>
        /// Also starts true. It is the dentist half of the condition IsProviderSelected checks
        /// before skipping the per-ID lookup.
        /// </summary>
        private bool _includeInactiveDentistsChecked = true;
        [XMLSingleNode("IncludeInactiveDentistsChecked")]
        public bool IncludeInactiveDentistsChecked
        {
            get { return _includeInactiveDentistsChecked; }
            set { this.SetValueFireEvent(ref _includeInactiveDentistsChecked, value); }
        }

        private List<int> _continuingCareTypesSelected;
        [XMLList("ContinuingCareTypesSelected")]
        public List<int> ContinuingCareTypesSelected
        {
            get { return _continuingCareTypesSelected; }
            // No equality check is made, so every assignment raises the event when a listener is
            // attached.
            set
            {
                if (this.OnThemeElementChanging != null)
                {
                    KPIOption changeEventTheme = (KPIOption)Clone();
                    _continuingCareTypesSelected = value;
                    this.OnThemeElementChanging(changeEventTheme);
                }
                else
                {
                    _continuingCareTypesSelected = value;
                }
            }
        }

        /// <summary>
        /// DefaultTheme never sets this option, so it stays false there.
        /// </summary>
        private bool _includeDoubleScheduledTime;
        [XMLSingleNode("IncludeDoubleScheduledTime")]
        public bool IncludeDoubleScheduledTime
        {
            get { return _includeDoubleScheduledTime; }
            set { SetValueFireEvent(ref _includeDoubleScheduledTime, value); }
        }


        /// <summary>
        /// when you do recurring tasks, only one day should be allowed or should be over writiiten with a specific day during the task set up
        /// </summary>
        public DateTime SpecificDay { get; set; }

        /// <summary>
        /// This property has no XML attribute and raises no change event. Clone copies the array
        /// reference, not its elements.
        /// </summary>
        public string[] ContinuingCareTypesSelectedStrings { get; set; }

        /// <summary>
        /// have to variables to make sure all the correct dentists and hygienists are selected when chosing the all option.
        /// Sometimes our paging inserts the wrong provider
        /// </summary>
        public List<string> AllHygienistIDs;
        /// <summary>
        /// IsDentistSelected searches this list instead of DentistsSelected whenever AllDentists is
        /// true, so it must be non-null in that case.
        /// </summary>
        public List<string> AllDentistIDs;

        /// <summary>
        /// keep track of the billing types for the guarantors.  If allbillingtypes is true, use these integers instead 
        /// for the display of the checked boxes
        /// </summary>
        public List<int> AllBillingTypeIDs;

        /// <summary>
        /// store all the types as strings.  The static arrays can become out of sync
        /// </summary>
        public List<string> AllContinuingCareTypesStrings;

        /// <summary>
        /// Theme interface
        /// </summary>
        [XMLSingleNode("TName")]
        public string ThemeName { get; set; }
        /// <summary>
        /// Both the constructor and DefaultTheme use DefaultOption. Only the theme name tells the
        /// default apart from a new instance.
        /// </summary>
        [XMLSingleNode("TType")]
        public EThemeType ThemeType { get; set; }
        /// <summary>
        /// Raised by the option setters after the field has changed. The argument is a clone taken
        /// before the change.
        /// </summary>
        public event ThemeElementChanging OnThemeElementChanging;

        /// <summary>
        /// Builds a new KPIOption and copies the options across. Most lists are copied into new
        /// List instances with AddRange, so changing those lists on the clone leaves the original
        /// alone.
        /// </summary>
        public object Clone()
        {
            // The new instance has no subscribers, so the property assignments below only set
            // fields and raise no events.
            KPIOption clone = new KPIOption();
            clone.ThemeName = this.ThemeName;
            clone.ThemeType = this.ThemeType;

            //sould be able to do this 
            if (this.AllBillingTypeIDs != null)
            {
                // This seeds the clone's billing-type selection with a copy of AllBillingTypeIDs.
                // The BillingTypesSelected copy further down replaces this list whenever that
                // selection is non-null.
                clone._billingTypesSelected = new List<int>();
                clone._billingTypesSelected.AddRange(this.AllBillingTypeIDs);
            }

            clone._allBillingTypes = this.AllBillingTypes;
            clone._allContinuingCareTypes = this.AllContinuingCareTypes;
            
            // A null source list stays null on the clone, and a non-null one gets its own copy.
            if (this.AllContinuingCareTypesStrings != null)
            {
                clone.AllContinuingCareTypesStrings = new List<string>();
                clone.AllContinuingCareTypesStrings.AddRange(this.AllContinuingCareTypesStrings);
            }

            if (this.AllDentistIDs != null)
            {
                clone.AllDentistIDs = new List<string>();
                clone.AllDentistIDs.AddRange(this.AllDentistIDs);
            }

            clone.AllDentists = this.AllDentists;

            if (this.AllHygienistIDs != null)
            {
                clone.AllHygienistIDs = new List<string>();
                clone.AllHygienistIDs.AddRange(this.AllHygienistIDs);
            }

            clone.AllHygienists = this.AllHygienists;

            if (this.BillingTypesSelected != null)
            {
                clone.BillingTypesSelected = new List<int>();
                clone.BillingTypesSelected.AddRange(this.BillingTypesSelected);
            }

            clone.ByEntryDate = this.ByEntryDate;
            clone.ByFiscalYear = this.ByFiscalYear;
            clone.IncludeDoubleScheduledTime = this.IncludeDoubleScheduledTime;
            clone.Collections = this.Collections;
            clone.ContinuingCare = this.ContinuingCare;

            if (this.ContinuingCareTypesSelected != null)
            {
                clone.ContinuingCareTypesSelected = new List<int>();
                clone.ContinuingCareTypesSelected.AddRange(this.ContinuingCareTypesSelected);
            }

            clone.ContinuingCareTypesSelectedStrings = this.ContinuingCareTypesSelectedStrings;

            // These three values are assigned by reference: DentistsSelected, HygienistsSelected
            // and ContinuingCareTypesSelectedStrings. The clone and the original therefore share
            // the same instances, and an Add on one is visible through the other.
            clone.DentistsSelected = this.DentistsSelected;
            clone.EmailAddresses = this.EmailAddresses;
            
            clone.HygienistsSelected = this.HygienistsSelected;

            clone.Include_SM_DentistDetail = this.Include_SM_DentistDetail;
            clone.Include_SM_Graphs = this.Include_SM_Graphs;
            clone.Include_SM_HygientistDetail = this.Include_SM_HygientistDetail;
            clone.IncludeCollectionsGraphs = this.IncludeCollectionsGraphs;
            clone.IncludeContinuingCareGraphs = this.IncludeContinuingCareGraphs;
            clone.IncludeCoverPage = this.IncludeCoverPage;
            clone.IncludeFootnotes = this.IncludeFootnotes;
            clone.IncludePatAnalysisDetail = this.IncludePatAnalysisDetail;
            clone.IncludePatAnalysisGraphs = this.IncludePatAnalysisGraphs;
            clone.IncludeProdDentDetail = this.IncludeProdDentDetail;
            clone.IncludeProdGraphs = this.IncludeProdGraphs;
            clone.IncludeProdHygDetail = this.IncludeProdHygDetail;
            clone.NewPatAnalysis = this.NewPatAnalysis;
            // This goes through the NumberOfCopies setter. On a fresh clone the field starts at 0,
            // so any other count is assigned, but with no listener nothing fires.
            clone.NumberOfCopies = this.NumberOfCopies;
            clone.Production = this.Production;
            clone.ScheduleManagement = this.ScheduleManagement;
            clone.SendToDocumentCenter = this.SendToDocumentCenter;
            clone.SendToEmail = this.SendToEmail;
            // SpecificDay is a plain auto-property, so copying it raises no event.
            clone.SpecificDay = this.SpecificDay;

            return clone;
        }
        #region addtional_funcitons
        /// <summary>
        /// If all four "all" and "include inactive" flags are set, every ID counts as selected and
        /// no list is searched. Otherwise the ID must match the dentist check or the hygienist
        /// check. Example: AllDentists is true and AllHygienists is false. The shortcut is skipped,
        /// the ID is matched against AllDentistIDs, and then against HygienistsSelected.
        /// </summary>
        public bool IsProviderSelected(string provID)
        {
            bool isProviderSelected = false;
            if (this.AllDentists && this.IncludeInactiveDentistsChecked && this.AllHygienists && this.IncludeInactiveHygenistsChecked)
            {
                //if all dentists and the inactive dentists check box is selected, the provider id will always be printed
                isProviderSelected = true;
            }
            else if (this.IsDentistSelected(provID) || this.IsHygienistSelected(provID))
            {
                //otherwise the provider must be selected in the appropriate selected array (status doesn't matter)
                isProviderSelected = true;
            }
            return isProviderSelected;
        }

        /// <summary>
        /// This is a linear search that stops at the first match. Two-argument string.Compare is
        /// culture-sensitive and case-sensitive, so "d1" does not match "D1". A null ID matches a
        /// null entry.
        /// </summary>
        public bool IsDentistSelected(string provID)
        {
            bool isDentistSelected = false;

            // Which list is searched depends on AllDentists, and that list's Count is read
            // directly. AllDentistIDs must be set when the flag is true, and DentistsSelected must
            // be set otherwise.
            if (this.AllDentists)
            {
                //lets check all dentists
                for (int i = 0; i < this.AllDentistIDs.Count && isDentistSelected == false; i++)
                {
                    if (string.Compare(provID, this.AllDentistIDs[i]) == 0)
                        isDentistSelected = true;
                }
            }
            else
            {
                for (int i = 0; i < this.DentistsSelected.Count && isDentistSelected == false; i++)
                {
                    if (string.Compare(provID, this.DentistsSelected[i]) == 0)
                        isDentistSelected = true;
                }
            }

            return isDentistSelected;
        }

         /// <summary>
         /// Mirrors IsDentistSelected. AllHygienists chooses between AllHygienistIDs and
         /// HygienistsSelected, and the chosen list must be non-null.
         /// </summary>
         public bool IsHygienistSelected(string provID)
        {
            bool isHygienistSelected = false;

            if (this.AllHygienists)
            {
                //lets check all hygienists
                for (int i = 0; i < this.AllHygienistIDs.Count && isHygienistSelected == false; i++)
                {
                    if (string.Compare(provID, this.AllHygienistIDs[i]) == 0)
                        isHygienistSelected = true;
                }
            }
            else
            {
                for (int i = 0; i < this.HygienistsSelected.Count && isHygienistSelected == false; i++)
                {
                    if (string.Compare(provID, this.HygienistsSelected[i]) == 0)
                        isHygienistSelected = true;
                }
            }

            return isHygienistSelected;
        }

        /// <summary>
        /// When AllBillingTypes is true, any number is accepted, even one that appears in no list.
        /// Otherwise BillingTypesSelected must be non-null and is searched until the first equal
        /// value.
        /// </summary>
        public bool IsBillingTypeSelected(int billingType)
        {
            bool isBillingType = false;
            if (this.AllBillingTypes)
            {
                isBillingType = true;
            }
            else
            {
                for (int i = 0; i < this.BillingTypesSelected.Count && isBillingType == false; i++)
                {
                    if (billingType == this.BillingTypesSelected[i])
                        isBillingType = true;
                }
            }

            return isBillingType;
        }

        /// <summary>
        /// True when at least one of the five detail flags is set. Graph, cover page and footnote
        /// options don't count. Example: with only IncludeProdGraphs true, the result is false.
        /// </summary>
        public bool IncludeDetailReport
        {
            get
            {
                bool returnValue = false;

                if (this.Include_SM_DentistDetail || this.Include_SM_HygientistDetail || this.IncludePatAnalysisDetail ||
                       this.IncludeProdDentDetail || this.IncludeProdHygDetail)                        
                    returnValue = true;

                return returnValue;

            }
        }
        #endregion

        #region StaticMembers
        /// <summary>
        /// Instances can have the same name but they be in different categories, the xmlengine will return the first name it finds
        /// so we need to always check that the themename and the type are both correct.
        /// </summary>
        internal static KPIOption DefaultTheme
        {
            // A fresh instance is built on every read, so a caller can change the result without
            // altering later defaults. The new object has no listeners, so the setters below fire
            // nothing. The name "Default" replaces the constructor's name.
            get
            {
                KPIOption kpiOption = new KPIOption();
                kpiOption.ThemeName = "Default";
                kpiOption.ThemeType = EThemeType.DefaultOption;
                kpiOption.ByEntryDate = true;
                kpiOption.ByFiscalYear = true;
                kpiOption.AllDentists = true;
                kpiOption.AllHygienists = true;
                kpiOption.AllBillingTypes = true;
                kpiOption.AllContinuingCareTypes = true;
                kpiOption.IncludeFootnotes = true;
                kpiOption.IncludeCoverPage = true;
                kpiOption.SendToDocumentCenter = false;
                kpiOption.SendToEmail = false;
                // The default prints one copy. The setter stores it because it differs from the
                // initial 0.
                kpiOption.NumberOfCopies = 1;
                kpiOption.Production = true;
                kpiOption.IncludeProdDentDetail = true;
                kpiOption.IncludeProdHygDetail = true;
                kpiOption.IncludeProdGraphs = true;
                kpiOption.Collections = true;
                kpiOption.IncludeCollectionsGraphs = true;
                kpiOption.NewPatAnalysis = true;
                kpiOption.IncludePatAnalysisDetail = true;
                kpiOption.IncludePatAnalysisGraphs = true;
                kpiOption.ContinuingCare = true;
                kpiOption.IncludeContinuingCareGraphs = true;
                kpiOption.ScheduleManagement = true;
                kpiOption.Include_SM_DentistDetail = true;
                kpiOption.Include_SM_HygientistDetail = true;
                kpiOption.Include_SM_Graphs = true;
                // Email addresses default to an empty string, not null. All selection lists stay
                // null, and the "all" flags set above select everything instead.
                kpiOption.EmailAddresses = string.Empty;

                return kpiOption;
            }
        }
        #endregion
    }
}
