/*
 * Preview panel for employer entries. It checks whether an item is an employer and whether it is
 * the one already shown, by comparing database ids. It fetches the employer's employed patients
 * and linked insurance plans by id. Through Call_OnRequestNewPreview and OnRequestNewPreview, it
 * passes double-click requests from its linked list boxes on to whoever listens to this control.
 */
using System.Collections.Generic;
using System.Net.Mail;
using System.Windows.Forms;
using Rallato.Common.eDexEntities;
using Rallato.Common.Patient;
using Rallato.POAssist.eDexEntities;
using Rallato.Shared.UIPOAssist;
using eDex.Common;
using eDex.DataRecords;

namespace eDex.Controls
{
    public partial class EmployerInfoControl : UserControl, IPreviewControl
    {
        private IRoloListDisplayable _data;
        private Filter _filter;
        public EmployerInfoControl()
        {
            InitializeComponent();
        }

        public void initPreview()
        {
            CustomNotes.CreateControl();
        }

        /// <summary>
        /// Matches by DBID cast to int, not by reference. A different object with the same id (for
        /// example 42) counts as selected.
        /// </summary>
        public bool HasSelection(IRoloListDisplayable item)
        {
            if (_data != null && item != null
                && item is PelneroEmployer
                && (int)_data.DBID == (int)item.DBID)
            {
                return true;
            }
            return false;
        }

        public bool isType(IRoloListDisplayable item)
        {
            bool ret = false;

            if (item is PelneroEmployer)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Both loaders need _data to be set and query by its DBID as int.
        /// </summary>
        List<IRoloListDisplayable> LoadEmployedPatientList()
        {
            return PelneroConnection.GetEmployedPatients((int)_data.DBID);
        }


        List<IRoloListDisplayable> LoadInsuranceList()
        {
            return PelneroConnection.GetEmployerLinkedInsurancePlans((int)_data.DBID);
        }

        internal ContactCategory GetCategory()
        {
            return (ContactCategory)_data.CType;
        }

        /// <summary>
        /// Saves pending note edits before the fields are emptied. CustomNotes.Clear then detaches
        /// the note record and disables the editor.
        /// </summary>
        public void ClearData()
        {
            CustomNotes.Save();
            EmployerName.Text = string.Empty;         
            phoneNumbersLB.Items.Clear();
            AddressLB.Items.Clear();
            CustomNotes.Clear();
        }
        /// <summary>
        /// Returns the filter category whose id equals the category mapped from the patient status.
        /// Returns null when there is no filter or no category matches.
        /// </summary>
        private ContactCategory FindCatByPatientStatus(EPatientStatus status)
        {
            if (_filter != null)
            {
                foreach (IRallatoContactCategory idtxcategory in _filter.GetCategories(false))
                {
                    ContactCategory cat = (ContactCategory)idtxcategory;
                    if (cat.ContactCategoryId == (long)ContactCategory.PatientStatusToCategory(status))
                    {
                        return cat;
                    }
                }
            }
            return null;
        }
        public event RequestNewPreview OnRequestNewPreview;

        /// <summary>
        /// Adds this event's current subscribers straight to the patients list box. Handlers
        /// subscribed after this call are not added by it.
        /// </summary>
        public void LinkLBOnRequestPreview()
        {
            EmployedPatientsLB.OnRequestNewPreview += OnRequestNewPreview;
        }

        /// <summary>
        /// Drops requests that lack an id or a category, and raises nothing when no one is
        /// subscribed.
        /// </summary>
        private void Call_OnRequestNewPreview(object DBID, ContactCategory cat)
        {
            if (DBID != null && cat != null)
            {
                if (OnRequestNewPreview != null)
                {
                    OnRequestNewPreview(DBID, cat);
                }
            }
        }
    }
}
