/*
 * Backs the required-attachment management screen. It loads every requirement through the
 * data-access object, shows only the dental or only the medical ones according to one toggle, and
 * tracks a selection that enables edit and delete. Add, edit and delete go through a controller
 * from RequiredAttachmentController.Factory. Their results are applied to a fresh copy of the
 * list, and that copy is then assigned so bound views are notified. Import reads a chosen file
 * through a helper and then reloads the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Rallato.AttachmentAPI.Controllers;
using Rallato.Common.Claims;
using Rallato.Shared.Nondb;
using Brivino.Gui.Mvvm;
using Brivino.Logging;
using System.Windows.Forms;

namespace Rallato.AttachmentAPI.Business.RequiredClaimAttachments
{
    public class ManageRequiredClaimAttachmentsViewModel : BaseViewModel, IManageRequiredAttachmentsViewModel, INotifyPropertyChanged
    {
        #region Member Variables

        private static readonly ILog log = Logging.MakeLogger(typeof(ManageRequiredClaimAttachmentsViewModel));

        /// <summary>
        /// Full list holding both dental and medical requirements; views see it through
        /// FilteredAttachments.
        /// </summary>
        List<RequiredAttachment> attachments;
        /// <summary>
        /// Must never be null. The SelectedAttachments getter casts it without a check, so the
        /// constructor sets it and the setter turns null into an empty list.
        /// </summary>
        List<object> selected;
        /// <summary>
        /// One field backs both ShowDental and ShowMedical, so exactly one of them is true; it
        /// starts as Dental.
        /// </summary>
        private EX12AttachmentClaimRestrictor eDentalMedical = EX12AttachmentClaimRestrictor.Dental;

        private readonly IRequiredAttachmentDao attachmentDao;

        #endregion

        #region Properties

        public List<RequiredAttachment> Attachments
        {
            get { return attachments; }
            set
            {
                attachments = value;
                // FilteredAttachments is derived from this list, so its change is raised as well.
                NotifyPropertyChanged("Attachments");
                NotifyPropertyChanged("FilteredAttachments");
            }
        }

        // Gui should bind to this list
        public List<RequiredAttachment> FilteredAttachments
        {
            get
            {
                // Builds a new list on each call, keeping only items whose IsMedical matches the
                // toggle; e.g. with ShowMedical false, an item with IsMedical true is hidden.
                // Returns null while Attachments is null.
                return Attachments?.Where(a => a.IsMedical == ShowMedical).ToList();
            }
        }

        public List<object> SelectedAttachments {
            get
            {
                // Returns a copy, so changing the returned list does not alter the selection.
                return selected.Cast<object>().ToList();
            }
            set
            {
                if (selected != value)
                {
                    // Intersect with the full list keeps only items found there, drops duplicates
                    // and uses the items' own equality. Because the full list is used rather than
                    // the filtered one, the selection can include items hidden by the toggle.
                    selected = (value?.Intersect(attachments))?.ToList() ?? new List<object>();
                    NotifyPropertyChanged("SelectedAttachments");
                    NotifyPropertyChanged("EditEnabled");
                    NotifyPropertyChanged("DeleteEnabled");
                }
            }
        }

        public bool DeleteEnabled
        {
            // Delete needs one or more selected items; edit needs exactly one.
            get { return SelectedAttachments?.Count > 0;  }
        }

        public bool EditEnabled
        {
            get { return SelectedAttachments?.Count == 1; }
        }

        public bool ShowDental
        {
            get
            {
                return this.eDentalMedical == EX12AttachmentClaimRestrictor.Dental;
            }
            set
            {
                // True selects Dental and false selects Medical. Assigning the current mode again
                // raises no notifications.
                var newRestrictor = value ? EX12AttachmentClaimRestrictor.Dental : EX12AttachmentClaimRestrictor.Medical;
                if (newRestrictor != this.eDentalMedical)
                {
                    this.eDentalMedical = newRestrictor;
                    NotifyPropertyChanged("ShowDental");
                    NotifyPropertyChanged("ShowMedical");
                    NotifyPropertyChanged("Attachments");
                    NotifyPropertyChanged("SelectedAttachments");
                }
            }
        }

        public bool ShowMedical
        {
            get
            {
                return this.eDentalMedical == EX12AttachmentClaimRestrictor.Medical;
            }
            set
            {
                var newRestrictor = value ? EX12AttachmentClaimRestrictor.Medical : EX12AttachmentClaimRestrictor.Dental;
                if (newRestrictor != this.eDentalMedical)
                {
                    this.eDentalMedical = newRestrictor;
                    NotifyPropertyChanged("ShowDental");
                    NotifyPropertyChanged("ShowMedical");
                    NotifyPropertyChanged("Attachments");
                    NotifyPropertyChanged("SelectedAttachments");
                }
            }
        }

        public bool ShowRequirementImport
        {
            get
            {
                // The import command appears when the Features/ImportReqAttach setting reads
                // anything other than "0".
                return RegFuncs.GetInfString("Features", "ImportReqAttach", "0") != "0";
            }
        }

        #endregion

        #region Constructor

        public ManageRequiredClaimAttachmentsViewModel(IInvoker invoker, IRequiredAttachmentDao attachmentDao) : base(invoker)
        {
            this.attachmentDao = attachmentDao;
            using (new InstrumentationLogger("DataLoad"))
            {
                Attachments = attachmentDao.GetAllRequirements();
                selected = new List<object>();
            }
        }

        #endregion

        #region Commands

        public void AddRequirement()
        {
            var controller = RequiredAttachmentController.Factory.Make();
            // Reuses the edit flow with no existing requirement, in the current dental/medical
            // mode; the returned list is merged by ProcessAddOrEditResult.
            ProcessAddOrEditResult(controller.EditRequirement(null, ShowMedical));
        }

        public void EditRequirement()
        {
            // Takes the first selected item, since EditEnabled limits the command to a single
            // selection.
            var selectedAttachment = SelectedAttachments?.Cast<RequiredAttachment>().FirstOrDefault();
            if (selectedAttachment != null)
            {
                var controller = RequiredAttachmentController.Factory.Make();
                ProcessAddOrEditResult(controller.EditRequirement(selectedAttachment, ShowMedical));
            }
        }

        /// <summary>
        /// Merges the returned requirements by DbId: an unknown id is appended, a known one has six
        /// fields copied onto the existing object, and every returned item becomes selected.
        /// Example: the list holds ids 1 and 2, and the result holds an edited 2 and a new 5; the
        /// list becomes 1, 2 (updated), 5 and the selection becomes 2 and 5. A null or empty result
        /// changes nothing.
        /// </summary>
        private void ProcessAddOrEditResult(List<RequiredAttachment> modifiedObjects)
        {
            if (modifiedObjects != null && modifiedObjects.Any())
            {
                // Edits a copy and then assigns it, so the setter's notifications report a new
                // list rather than one changed in place.
                var curAttachments = GetAttachmentsAsNewList();
                var selAttachments = new List<RequiredAttachment>();

                modifiedObjects.ForEach(a =>
                {
                    var inList = curAttachments.FirstOrDefault(b => b.DbId == a.DbId);
                    if (inList == null)
                    {
                        curAttachments.Add(a);
                        selAttachments.Add(a);
                    }
                    else
                    {
                        // Updating in place keeps the instance that is already in the list, so it
                        // survives the intersect in the SelectedAttachments setter.
                        inList.Description = a.Description;
                        inList.AdaCode = a.AdaCode;
                        inList.PayorDescription = a.PayorDescription;
                        inList.PayorId = a.PayorId;
                        inList.IsMedical = a.IsMedical;
                        inList.IsCustom = a.IsCustom;
                        selAttachments.Add(inList);
                    }
                });
                // Must be assigned before the selection, because the selection setter keeps only
                // items found in this list; in the reverse order, new items would be dropped from
                // the selection.
                Attachments = curAttachments;
                // Do this to cause an update on the selected list
                SelectedAttachments = selAttachments.Cast<object>().ToList();
            }
        }

        public void DeleteRequirements()
        {
            if (SelectedAttachments.Count > 0)
            {
                var controller = RequiredAttachmentController.Factory.Make();

                var curAttachments = GetAttachmentsAsNewList();

                // Items are removed locally only when the controller reports success; otherwise
                // the unchanged copy is reassigned, which only re-raises notifications.
                if (controller.DeleteRequirements(SelectedAttachments?.Cast<RequiredAttachment>().ToList()))
                {
                    SelectedAttachments?.Cast<RequiredAttachment>()?.ToList()?.ForEach(a =>
                    {
                        curAttachments.Remove(a);
                    });
                    // Null becomes an empty selection, which disables edit and delete.
                    SelectedAttachments = null;
                }
                Attachments = curAttachments;
            }
        }

        /// <summary>
        /// Shallow copy: a new list holding the same RequiredAttachment objects.
        /// </summary>
        private List<RequiredAttachment> GetAttachmentsAsNewList()
        {
            var ret = new List<RequiredAttachment>();
            ret.AddRange(Attachments);
            return ret;
        }

        public void ImportRequirements()
        {
            // Accepts a single existing .csv or .txt file, starting in the user's documents
            // folder.
            var dialog = new OpenFileDialog()
            {
                Title = "Choose the file to be imported",
                Filter = "csv files (*.csv)|*.csv|txt files (*.txt)|*.txt",
                InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal),
                Multiselect = false,
                CheckFileExists = true
            };

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Application.UseWaitCursor = true;
                    // The wait cursor is shown while the helper runs, and its bool result chooses
                    // the message.
                    bool success = ReqClaimAttachLegacyHelper.ImportFileToDB(dialog.FileName);
                    Application.UseWaitCursor = false;

                    if (success)
                    {
                        log?.Debug("Import was successful");
                        MessageBox.Show("Import was successful");
                        // The list is reloaded through the data-access object rather than merged,
                        // and the selection is cleared.
                        Attachments = attachmentDao.GetAllRequirements();
                        SelectedAttachments = new List<object>();
                    }
                    else
                    {
                        log?.Error("Import was not successful");
                        MessageBox.Show("Import was not successful");
                    }
                }
                catch (Exception e)
                {
                    // Exceptions thrown during the import are logged, and their message is shown
                    // to the user.
                    log?.Error("Import was not successful", e);
                    MessageBox.Show("Import was not successful - " + e.Message);
                }
            }
        }
        #endregion
    }
}
