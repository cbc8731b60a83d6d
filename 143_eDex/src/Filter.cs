/*
 * Keeps the contact categories and the items loaded for those included in searches, and fills or
 * narrows them on three BackgroundWorkers: a full reload, an incremental reload driven by category
 * descriptions, and a text search that fills _filteredItems. Each worker's DoWork holds a lock on
 * the Filter instance while it touches the lists, and completion handlers raise OnLoadCompleted or
 * DataFitlerCompleted unless the worker saw a cancel request. Which categories are included is
 * stored in the registry as comma-separated IDs or "All" and parsed back on load. Change
 * notifications pass through FireEvent, which batches them while SuspendEvents calls outnumber
 * ResumeEvents calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Rallato.Common;
using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;
using eDex.Common;

namespace eDex
{
    public class Filter : IComparer<IRoloListDisplayable>
    {
		#region Static Fields

        static        ContactCategory _appointmentContactCategory = null;
        /// <summary>
        /// Upper-cased text of the last search; a search that begins with it scans only the
        /// previous results. Reloads set it to text containing lowercase letters, which an
        /// upper-cased search cannot begin with, so the next search scans all items. Being static,
        /// it and _filteredItems are shared by every Filter instance.
        /// </summary>
        static        string          _lastFilterSearchString     = "IWantSomeCookiesNomNomNom";

		#endregion // Static Fields

		#region Fields

        private const string SETTINGS_SUB_KEY = "Settings";

        /// <summary>
        /// When true, Worker_LoadDBItems keeps the current _types and their inclusion flags instead
        /// of rebuilding them from the registry.
        /// </summary>
        private bool                              threadLoadSaveTypes = false;
        private List<Rallato.Common.eDexEntities.IRallatoContactCategory> _types;          //Groups to filter by
        private List<IRoloListDisplayable>        _items;          //Holder for the items to be Displayed
        /// <summary>
        /// Stays null until the first search and is never set back to null, so from then on
        /// RemoveItem(int) and ForceDataLoadAbort work with search results.
        /// </summary>
        private static  List<IRoloListDisplayable>       _filteredItems = null;  //items After the filter is applied
        private BackgroundWorker                  _filterResults_BGWorker;
        private BackgroundWorker                  _incrementalLoad_BGWorker;
        private BackgroundWorker                  _primDataLoad_BGWorker;
        /// <summary>
        /// Buffers the objects passed to FireEvent while events are suspended; the outermost
        /// SuspendEvents call replaces it with a new list.
        /// </summary>
        private List<object>                      _suspenedItems = null;
        /// <summary>
        /// Reason reported for the whole batch: the first reason seen, or MultiOperation once two
        /// reasons differ.
        /// </summary>
        private EChangeReason                     _suspendedReason;
        /// <summary>
        /// Nesting depth of SuspendEvents calls not yet matched by ResumeEvents.
        /// </summary>
        private int                               _eventsSupended = 0;
        /// <summary>
        /// Set by ThreadIncrementalLoad and cleared by BgWorker_FinishedDataLoad, which then saves
        /// the category inclusion to the registry once.
        /// </summary>
        private bool                              _saveAsDef = false;
        /// <summary>
        /// Counts search requests, so a request made while an older one waits replaces it.
        /// </summary>
        private int                               _filterRequests = 0;

		#endregion // Fields

		#region Constructors
        public Filter()
		{
            // Each worker accepts cancellation, and DoWork polls it through CheckForWorkerCancel;
            // the full and incremental loads share one completion handler.
            _filterResults_BGWorker = new BackgroundWorker();
            _filterResults_BGWorker.WorkerSupportsCancellation = true;
            _filterResults_BGWorker.WorkerReportsProgress = false;
            _filterResults_BGWorker.DoWork += FilterLoadedItems_DoWork;
            _filterResults_BGWorker.RunWorkerCompleted += BgWorker_DataFitlerCompleted;

            _incrementalLoad_BGWorker = new BackgroundWorker();
            _incrementalLoad_BGWorker.WorkerSupportsCancellation = true;
            _incrementalLoad_BGWorker.WorkerReportsProgress = false;
            _incrementalLoad_BGWorker.DoWork += Worker_IncrementalLoad;
            _incrementalLoad_BGWorker.RunWorkerCompleted += BgWorker_FinishedDataLoad;

            _primDataLoad_BGWorker = new BackgroundWorker();
            _primDataLoad_BGWorker.WorkerSupportsCancellation = true;
            _primDataLoad_BGWorker.WorkerReportsProgress = false;
            _primDataLoad_BGWorker.DoWork += Worker_LoadDBItems;
            _primDataLoad_BGWorker.RunWorkerCompleted += BgWorker_FinishedDataLoad;
		}

		#endregion //Constructors

		#region Properties


        public static ContactCategory AppointmentContactCategory
        {
	        get { return _appointmentContactCategory; }
        }


        /// <summary>
        /// Returns the live list; Worker_LoadDBItems replaces it with a new list, so a reference
        /// taken before a full reload stops seeing later changes.
        /// </summary>
        public List<IRoloListDisplayable> Items
        {
            get { return _items; }
        }
		#endregion //Properties

		#region Events


        /// <summary>
        /// Raised with _items after an uncancelled full or incremental load, and with the current
        /// lists by ForceDataLoadAbort.
        /// </summary>
        public event LoadCompleted OnLoadCompleted;

        /// <summary>
        /// Receives the shared _filteredItems list itself, which the next search clears and
        /// refills.
        /// </summary>
        public event LoadCompleted DataFitlerCompleted;

        public event EventHandler OnLoadStarted;

        public event FilterChanged OnFilterChanged;
		#endregion //Events

		#region Methods

        public bool Refreshing
        {
            // Reports only the full reload; incremental loads and searches are not counted.
            get { return _primDataLoad_BGWorker.IsBusy; }
        }

        public void SuspendEvents()
        {
            // Only the outermost call starts a fresh buffer and reason; nested calls just deepen
            // the count.
            if(_eventsSupended == 0)
            {
                _suspendedReason = EChangeReason.Undefined;
                _suspenedItems = new List<object>();
            }
            ++_eventsSupended;
        }

        public void ResumeEvents()
        {
            // Calls beyond the matching SuspendEvents are ignored. When the count returns to zero,
            // the buffered objects go out in one FireEvent call, which now reaches OnFilterChanged
            // directly; an empty buffer fires nothing.
            if(_eventsSupended > 0)
            {
                --_eventsSupended;
                if(_eventsSupended == 0 && _suspenedItems.Count > 0)
                {
                    FireEvent(_suspenedItems, _suspendedReason);
                    _suspenedItems = null;
                }
            }
        }

        public void FireEvent(object modfiedObject, EChangeReason eReason)
        {
            // Wraps a single object so both overloads share the batching logic.
            List<object> list = new List<object>();
            list.Add(modfiedObject);
            FireEvent(list, eReason);
        }

        public void FireEvent(List<object> modifiedObjects, EChangeReason eReason)
        {
            if(_eventsSupended == 0)
            {
                if(OnFilterChanged != null)
                {
                    OnFilterChanged.Invoke(modifiedObjects, eReason);
                }
                return;
            }

            //we are suspenend
            //if a new reason comes in, and it is not the same as the current reason
            if(_suspendedReason == EChangeReason.Undefined)
            {
                // Example: while suspended, two calls with the same reason keep that reason; a
                // third call with another reason turns the batch into MultiOperation, and it stays
                // so until the batch is fired.
                _suspendedReason = eReason;
            }
            else if(_suspendedReason != eReason)
            {
                _suspendedReason = EChangeReason.MultiOperation;
            }

            _suspenedItems.AddRange(modifiedObjects);
        }
        #region Background-Worker C.B. Functions

        //This function will be called when the Loading of all form the primary data loading is comeplete
        void BgWorker_FinishedDataLoad(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled load raises no event, yet a save requested by ThreadIncrementalLoad
            // still runs below; ThreadLoadItems also calls this directly with a cancelled result
            // when the worker could not start.
            if (!e.Cancelled)
            {
                if (OnLoadCompleted != null)
                {
                    OnLoadCompleted(this._items);
                }
            }
            if (_saveAsDef)
            {
                _saveAsDef = false;
                ApplyContactCategoryFilterToTheRegistry();
            }
        }

        //This function is called when the filtering of the primary data is finished
        private void BgWorker_DataFitlerCompleted (object sender, RunWorkerCompletedEventArgs e)
        {
            if(e == null)
                return;

            // A cancelled search may leave _filteredItems partly filled and raises nothing.
            if(!e.Cancelled)
            {
                if(DataFitlerCompleted != null)
                {
                    DataFitlerCompleted(Filter._filteredItems);
                }
            }
        }

        #endregion //End Background-Worker C.B. Functions

        /// <summary>
        /// Builds a summary of the included categories: InvalidType is left out of both lists and
        /// Deleted out of the excluded list. Nothing excluded gives "All", and nothing included
        /// gives "None". Otherwise the shorter form wins: included "Alpha" (5 chars) against
        /// excluded "Beta, Gamma" (11) returns "Alpha", while included text that is equal or longer
        /// returns "All excluding[...]".
        /// </summary>
        public override string ToString()
        {
            string inc = string.Empty, exc = string.Empty;
            foreach (ContactCategory category in this.GetCategories())
            {
                if (category.IncludeInSearches)
                {
                    if (category.ReserveType == ECategoryReservedType.InvalidType)
                        continue;

                    if (inc != "")
                        inc += ", ";
                    inc += category.Description;
                }
                else
                {
                    if (category.ReserveType == ECategoryReservedType.Deleted ||
                        category.ReserveType == ECategoryReservedType.InvalidType) continue;
                    if (exc != "")
                        exc += ", ";
                    exc += category.Description;
                }
            }

            if (exc == "") return "All";
            if (inc == "") return "None";
            if (inc.Length < exc.Length)
                return inc;

            return "All excluding[" + exc + "]";
        }
    
        public List<IRallatoContactCategory> GetCategories(bool reload = false)
        {

            // Loads lazily. The first load applies the registry setting, which defaults to IDs 1,
            // 2, 3 and 20. A reload instead keeps the in-memory choices by rebuilding the ID list
            // from the current flags before LoadAll replaces every category object.
            if (_types == null | reload)
            {

                string value = HelperFunction.Get_eDexRegistryString(SETTINGS_SUB_KEY, "1,2,3,20,");    //Default used when it is not in the Registry

                if (_types != null)
                {
                    // Joined without a trailing comma, which ApplySearchSettingString adds; if
                    // nothing is included the string is empty and is read as "All".
                    value = string.Join(",",_types.Where(p => p.IncludeInSearches).Select(p => p.ContactCategoryId));
                }
                _types = ContactCategory.LoadAll();
                ApplySearchSettingString(_types, value);

            }
            return _types;
        }

        public List<IRallatoContactCategory> GetEdittableCategories(bool reload = false)
        {
            // Drops InvalidType categories, comparing the reserve type as a number.
            return GetCategories().Where(c => c.ReserveType != (long)ECategoryReservedType.InvalidType).ToList();
        }

        /// <summary>
        /// Tries to find a category that matches the PatientStatus passed
        /// returns null if can't be found
        /// </summary>
        /// <param name="status">PatientStatus to find a category for</param>
        public ContactCategory FindCatByPatientStatus(Rallato.Common.Patient.EPatientStatus status)
        {
            // Maps the status to a category ID and returns the first category in the list with
            // that ID.
            foreach (ContactCategory category in GetCategories())
            {
                if (category.ContactCategoryId == (long) ContactCategory.PatientStatusToCategory(status))
                    return category;
            }
            return null;
        }

        /// <summary>
        /// Returns the categories with a reserve type of zero or below, sorted by CompareContacts
        /// on Description.
        /// </summary>
        public List<ContactCategory> GetStandardCategories()
        {
            List<ContactCategory> list = new List<ContactCategory>();

            foreach(ContactCategory c in GetCategories())
            {
                if((long)c.ReserveType <= 0)
                    list.Add(c);
            }
            list.Sort(CompareContacts);
            return list;
        }

        private ContactCategory FindCategoryByName(string name)
        {
            // Exact, culture-sensitive match on Description; the first match wins.
            foreach(ContactCategory c in GetCategories())
            {
                if(name.CompareTo(c.Description) == 0)
                    return c;
            }
            return null;
        }

        private void RemoveItemsByCategory(ContactCategory cat)
        {
            // Matches are collected first because removing from _items while enumerating it would
            // throw. Every item's CType must be a ContactCategory, or the cast yields null and
            // reading its ID throws.
            List< IRoloListDisplayable >contacts = this._items.Where(p => (p.CType as ContactCategory).ContactCategoryId == cat.ContactCategoryId).ToList();
            foreach (IRoloListDisplayable r in contacts)
            {
                this._items.Remove(r);
            }
        }

        /// <summary>
        ///  Remove a Category from the list of categories to display
        /// </summary>
        /// <param name="cat"></param>
        public void RemoveCategory(ContactCategory cat)
        {
            // Only the items are removed; the category's IncludeInSearches flag is left to the
            // caller.
            RemoveItemsByCategory(cat);
        }

        /// <summary>
        /// Add a Category from the list of Categories to display
        /// </summary>
        /// <param name="cat"></param>
        public void AddCategory(ContactCategory cat)
        {
            // The flag is set on the instance in _types with the same ID, but AddItemsByCategory
            // tests cat's own flag, so items load only when cat is that instance or is already
            // included.
            ContactCategory c = LocateCategory(cat);
            if (c != null)
                c.IncludeInSearches = true;
            
            AddItemsByCategory(cat);
        }

        private ContactCategory LocateCategory(ContactCategory cat)
        {
            ContactCategory c = null;
            foreach (ContactCategory cat2 in _types)
            {
                if (cat2.ContactCategoryId == cat.ContactCategoryId)
                {
                    c = cat2;
                    break;
                }
            }
            return c;
        }

        public void DeleteCategory(ContactCategory cat)
        {
            // Removes the category from _types by equality only; its items stay in _items.
            _types.Remove(cat);
        }

        /// <summary>
        /// Add a Category from the list of Categories to display
        /// </summary>
        /// <param name="cat"></param>
        public void AddNewCategory(ContactCategory cat)
        {
            // Uses an equality check, so a different object with an existing ID still passes;
            // AddCategory runs before the Add and so can only flag an earlier entry with that ID.
            if (_types.IndexOf(cat) == -1)
            {
                AddCategory(cat);
                _types.Add(cat);
            }
        }

        /// <summary>
        /// Threaded implementation of strings filtering
        /// </summary>
        /// <param name="filterString"></param>
        public void ThreadFilterLoadedItems(string filterString)
        {
            // Each call takes a number. While it pumps messages waiting for the cancelled search
            // to end, a newer call can arrive and raise the counter; this call then stops waiting
            // and starts nothing. Example: call A takes 1 and waits; call B takes 2, so A's loop
            // ends and A skips, and B starts once the worker is idle. Only the newest text is
            // searched.
            int request = ++_filterRequests;
            if (_filterResults_BGWorker.IsBusy)
                _filterResults_BGWorker.CancelAsync();
            while (_filterResults_BGWorker.IsBusy && request == _filterRequests)
                Application.DoEvents();
            if (request == _filterRequests)
                _filterResults_BGWorker.RunWorkerAsync(filterString);
        }

        /// <summary>
        /// Thread load all the unfiltered data
        /// </summary>
        public void ThreadLoadItems()
        {
            try
            {
                // Cancellation is only requested, so RunWorkerAsync throws while the previous load
                // is still running; the catch then reports a cancelled completion, which raises no
                // OnLoadCompleted.
                if (_primDataLoad_BGWorker.IsBusy)
                    _primDataLoad_BGWorker.CancelAsync();
                if (OnLoadStarted != null)
                    OnLoadStarted(null, new EventArgs());
                // Makes the next search scan the reloaded items rather than old results.
                _lastFilterSearchString = "!!!OmNomNom!!!";
                this._primDataLoad_BGWorker.RunWorkerAsync();
            }catch
            {
                Console.WriteLine("Too many request to process refresh.");
                this.BgWorker_FinishedDataLoad(this, new RunWorkerCompletedEventArgs(true, null, true));
            }
        }

        public void ThreadLoadItems(bool preventTypeDesstruction = false)
        {
            // The flag stays set for later loads; a call with no argument binds to the
            // parameterless overload and leaves it unchanged.
            this.threadLoadSaveTypes = preventTypeDesstruction;
            this.ThreadLoadItems();
        }

        /// <summary>
        /// Threaded implementation of multiple item loading overload
        /// </summary>
        public void ThreadIncrementalLoad(List<string> reloadSettings, bool saveAsDefault = false)
        {
            // Unlike the full reload, this waits, pumping messages, until the previous incremental
            // load has ended so that RunWorkerAsync can start; reloadSettings lists the
            // descriptions of the categories to include.
            if (_incrementalLoad_BGWorker.IsBusy)
                _incrementalLoad_BGWorker.CancelAsync();
            while (_incrementalLoad_BGWorker.IsBusy)
                Application.DoEvents();
            _saveAsDef = saveAsDefault;

            if (OnLoadStarted != null)
                OnLoadStarted(null, new EventArgs());
            _lastFilterSearchString = "!!!OmNomNom!!!";
            _incrementalLoad_BGWorker.RunWorkerAsync(reloadSettings);
        }

        /// <summary>
        /// Reports the current items, sorted, once the running worker has left its lock.
        /// Search results are preferred when a search has produced them.
        /// </summary>
        public void ForceDataLoadAbort()
        {
            if (_filterResults_BGWorker.IsBusy || _primDataLoad_BGWorker.IsBusy)
            {
                _filterResults_BGWorker.CancelAsync();
                _primDataLoad_BGWorker.CancelAsync();

                if (OnLoadCompleted != null)
                {
                    // Waits until the running DoWork leaves its lock. Handlers run while this lock
                    // is held, so a worker waiting for it stays blocked until they return.
                    lock (this)
                    {
                        _items.Sort(this.Compare);

                        if (_filteredItems != null)
                        {
                            _filteredItems.Sort(Compare);
                            OnLoadCompleted(_filteredItems);
                        }
                        else
                            OnLoadCompleted(_items);
                    }
                }


            }
        }

        void Worker_IncrementalLoad(object sender, DoWorkEventArgs e)
        {
            // Example: with A and B included and reloadSettings holding B and C, A's items are
            // removed, B is untouched and C's items are loaded. InvalidType categories are always
            // excluded. A newly included category has its items removed before loading, so none
            // are duplicated.
            lock (this)
            {
                List<string> reloadSettings = (List<string>)e.Argument;

                foreach (ContactCategory cat in GetCategories())
                {

                    if (cat.ReserveType == ECategoryReservedType.InvalidType)
                    {
                        cat.IncludeInSearches = false;
                    }
                    else
                    {
                        if (reloadSettings.Contains(cat.Description))
                        {
                            //cat not included in search before, but is now, add to the list
                            if (cat.IncludeInSearches == false)
                            {
                                RemoveCategory(cat);
                                AddItemsByCategoryID(cat);
                                cat.IncludeInSearches = true;
                            }
                        }
                        else    // this one is not included now, but might have been before, so remove it
                        {
                            if (cat.IncludeInSearches == true)
                            {
                                RemoveCategory(cat);
                                cat.IncludeInSearches = false;
                            }
                        }
                        // A cancel returns without sorting; flags already changed stay changed.
                        if (CheckForWorkerCancel(_incrementalLoad_BGWorker, ref e))
                            return;
                    }
                }

                _items.Sort(this.Compare);

            }
        }

        void Worker_LoadDBItems(object sender, DoWorkEventArgs e)
        {
            lock (this)
            {
                // Clearing _types makes GetCategories reread the registry, so unsaved inclusion
                // changes are replaced; with threadLoadSaveTypes set, the current flags are kept.
                if (!threadLoadSaveTypes)
                {
                    _types = null;
                    _types = GetCategories();
                }
                _items = null;
                // A new list, so references to the old Items list no longer follow the loaded
                // data.
                _items = new List<IRoloListDisplayable>();
                if (CheckForWorkerCancel(_primDataLoad_BGWorker, ref e))
                    return;

                foreach (ContactCategory c in _types)
                {
                    if (c.IncludeInSearches && c.ReserveType != ECategoryReservedType.InvalidType)
                    {

                        AddItemsByCategoryID(c);

                        if (CheckForWorkerCancel(_primDataLoad_BGWorker, ref e))
                            return;
                    }
                }

                _items.Sort(this.Compare);
            }
        }

        bool CheckForWorkerCancel(BackgroundWorker bg , ref DoWorkEventArgs e)
        {
            // Copying the pending request into e.Cancel makes RunWorkerCompleted report Cancelled,
            // which the completion handlers use to skip their events.
            e.Cancel = bg.CancellationPending;
            return e.Cancel;
        }
        void FilterLoadedItems_DoWork(object sender, DoWorkEventArgs e)
        {
            lock (this)
            {
                // The upper-cased text is matched with case-sensitive Contains below.
                string filter = (string)e.Argument;
                if (filter != null)
                    filter = filter.ToUpper();
                // With no items yet, a full reload is started.
                if (_items == null)//This will avoid the app exploding if refreshing occures while a thread is active
                {
                    Console.WriteLine("Out of time data load occured");
                    ThreadLoadItems();
                }

                if (CheckForWorkerCancel(_filterResults_BGWorker, ref e))
                    return;

                List<IRoloListDisplayable> q;
                // If the new text begins with the previous text, every match must already be among
                // the previous matches: "SMI" followed by "SMIT" scans only the results for "SMI".
                // They are copied because _filteredItems is cleared next. A null filter scans all
                // items.
                if (filter != null && _lastFilterSearchString != null && filter.IndexOf(_lastFilterSearchString) == 0)
                {
                    q = new List<IRoloListDisplayable>();

                    q.AddRange(_filteredItems);
                }
                else
                    q = this._items;

                if (_filteredItems == null)
                    _filteredItems = new List<IRoloListDisplayable>();
                else
                    _filteredItems.Clear();

                // Stored before scanning; a cancel below resets it to null so that partial results
                // are never narrowed.
                _lastFilterSearchString = filter;

                // Empty or whitespace text matches everything in the scanned set.
                if (string.IsNullOrWhiteSpace(filter))
                {
                    _filteredItems.AddRange(q);
                    return;
                }

                bool checkPhone = false;
                // Phone numbers are checked only when the text contains '(', ')' or '-'; digits
                // alone match names only.
                foreach (char c in filter)
                {
                    if (c == '(' || c == ')' || c == '-')
                    {
                        checkPhone = true;
                    }
                }

                foreach (IRoloListDisplayable r in q)
                {
                    if (CheckForWorkerCancel(_filterResults_BGWorker, ref e))
                    {
                        _lastFilterSearchString = null;
                        return;
                    }

                    // A name match adds the item once and skips the phone check.
                    if (r.SearchNameString.Contains(filter))
                    {
                        _filteredItems.Add(r);
                        continue;
                    }

                    if (!checkPhone)
                        continue;
                    foreach (IPhoneDisplayable p in r.PhoneNumbers)
                    {
                        // The raw text, brackets and dashes included, must appear in the stored
                        // number as written.
                        if (p.Number.Contains(filter))
                        {
                            _filteredItems.Add(r);
                            break;
                        }
                    }


                }
            }
        }

        public ContactCategory CategoryById(long Id)
        {
        // Returns the first category with the given ID, or null.
        foreach(ContactCategory c in GetCategories())
        {
            if(c.ContactCategoryId == Id)
                return c;
           }
         return null;
        }

        private void ApplySearchSettingString(List<IRallatoContactCategory> cta, string value)
        {
            // Empty text or "All" (in any case) includes every category except the one described
            // as Deleted Contacts; otherwise all flags are cleared and only the listed IDs are
            // set. Example: "1,20" gets a trailing comma, then "1" is cut off leaving "20,", then
            // "20" leaving "", and the loop ends. IDs that match no category are ignored.
            if (value == null || string.IsNullOrEmpty(value) || String.Compare(value,"All",true) == 0)//If it was not found in the Registry include all Search Type
            {
                foreach (ContactCategory cat in cta)
                {
                    if(cat.Description != "Deleted Contacts")
                        cat.IncludeInSearches = true;
                }
            }
            else //If it was found in the registry, we need to process this and remove the exculded types
            {
                foreach (IRallatoContactCategory cat in cta) ((ContactCategory)cat).IncludeInSearches = false;
                if (!value.EndsWith(","))
                {
                    value += ",";
                }
                int searchID = value.IndexOf(",");
                while (searchID != -1)
                {
                    try
                    {
                        string idText = value.Substring(0, searchID);//getthe string from teh zero position to the comma
                        value = value.Substring(searchID + 1, value.Length - searchID - 1);//remove the string we have pargsed
                        searchID = value.IndexOf(",");//Try to find another one, if -1 then end of string;
                        // The text is cut before parsing, so a bad piece such as "x", or the empty
                        // piece from ",,", throws into the catch and the loop still advances.
                        long id = long.Parse(idText);
                        foreach (ContactCategory cat in cta)
                        {
                            if (cat.ContactCategoryId == id)
                            {
                                cat.IncludeInSearches = true;
                                break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Error parsing the search settings string: " + e.Message);
                        Console.WriteLine("Remove the registry value to reset");
                    }
                }
            }
        }

        private string GenerateSearchSettingsString(List<IRallatoContactCategory> cta)
        {
            string splitString = string.Empty; 
            int searches = 0; // How many are in the search, if it is equal to the count at teh end return "ALL"
            // Example: including 1 and 3 of four categories gives "1,3,"; all included, or an
            // empty list, gives "All"; none included gives an empty string, which
            // ApplySearchSettingString reads as "All".
            foreach (ContactCategory cat in cta)
            {
                if (cat.IncludeInSearches)
                {
                    ++searches;
                    splitString += cat.ContactCategoryId.ToString() + ",";
                }
            }
            if (searches == cta.Count)
                return "All";

            return splitString;
        }

        public void ApplyContactCategoryFilterToTheRegistry()
        {
            //resave new type settings
            string sVal = GenerateSearchSettingsString(GetCategories());

            // GetCategories reads this value the next time it loads with no categories held.
            HelperFunction.Write_eDexRegistryString(SETTINGS_SUB_KEY, sVal);
        }

        private void AddItemsByCategoryID(ContactCategory ct)
        {
            // Appends without sorting or duplicate checks; callers sort.
            this._items.AddRange(DataRecords.PelneroConnection.LoadAllPelneroDataObjectsByCategory(ct));

        }

        private void AddItemsByCategory(ContactCategory cat)
        {
            // Skipped unless cat itself is included; the whole list is resorted.
            if (cat.IncludeInSearches)
            {
                AddItemsByCategoryID(cat);
                _items.Sort(this.Compare);
            }
        }

        public void AddItem(IRoloListDisplayable item)
        {
            // The equality check stops duplicates; the full list is resorted to keep Name order.
            if (_items.IndexOf(item) == -1)
            {
                _items.Add(item);
                _items.Sort(this.Compare);
            }
        }

        public void RemoveItem(IRoloListDisplayable item)
        {
            _items.Remove(item);
        }

        public void RemoveItem(int index)
        {
            // Once any search has run, the index refers to _filteredItems and an out-of-range
            // index throws; the item leaves _items but stays in _filteredItems until the next
            // search. Otherwise the index refers to _items and out-of-range values are ignored.
            if (_filteredItems != null)
            {
                IRoloListDisplayable i = _filteredItems[index];
                RemoveItem(i);
            }
            else
            {
                if (_items.Count > index && index > -1)
                {
                    _items.RemoveAt(index);
                }
            }
        }

        public bool CategoryIncludedInSearch(ContactCategory cat)
        {
            bool ret = false;

            // True for any category in _types with the same ID, whatever its IncludeInSearches
            // flag.
            foreach (ContactCategory ct in _types)
            {
                if (ct.ContactCategoryId == cat.ContactCategoryId)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }
        
        #region IComparer<IRoloListDisplayable> Members

        /// <summary>
        /// Comparison function.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(IRoloListDisplayable x, IRoloListDisplayable y)
        {
            try
            {
                // Case-insensitive by Name; an exception, such as from a null item, is logged and
                // the pair is treated as equal.
                return string.Compare(x.Name, y.Name, true);
            }
            catch(Exception ex)
            {
                Console.WriteLine("Error comparing items: " + ex.Message);//This will deter teh app from exploding
                return 0;
            }

        }

        /// <summary>
        /// Comparison function for Contact Category.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int CompareContacts(ContactCategory x, ContactCategory y)
        {
            // Case-sensitive, culture-aware order by Description; used by GetStandardCategories.
            return string.Compare(x.Description, y.Description);
        }

        #endregion
		#endregion //Methods

		#region Worker Control Methods
        /// <summary>
        /// force all threads to stop (Warning : infinite loop possible!)
        /// </summary>
        public void StopWorkers()
        {
            // Stops the workers one after another, requesting cancel only when none is pending and
            // pumping messages so completion handlers can run. It returns only when all three are
            // idle, so a DoWork that never checks for cancel keeps it looping.
            while(_filterResults_BGWorker.IsBusy)
            {
                if(!_filterResults_BGWorker.CancellationPending)
                    _filterResults_BGWorker.CancelAsync();
                Application.DoEvents();
            }
            while(_incrementalLoad_BGWorker.IsBusy)
            {
                if(!_incrementalLoad_BGWorker.CancellationPending)
                    _incrementalLoad_BGWorker.CancelAsync();
                Application.DoEvents();
            }
            while(_primDataLoad_BGWorker.IsBusy)
            {
                if(!_primDataLoad_BGWorker.CancellationPending)
                    _primDataLoad_BGWorker.CancelAsync();
                Application.DoEvents();
            }
        }

		#endregion //Worker Control Methods
    }
}
