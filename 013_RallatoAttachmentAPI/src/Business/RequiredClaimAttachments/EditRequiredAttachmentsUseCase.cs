/*
 * Runs the add-or-edit requirement dialog and saves its result. Execute loads procedure codes and
 * the payors matching the medical flag, then shows the view. On OK it saves every requirement in
 * one transaction on a connection from MakeConnection.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Brivino.Logging;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.AttachmentAPI.Business.RequiredClaimAttachments
{
    public class EditRequiredAttachmentsUseCase
    {
        private static readonly ILog log = Logging.MakeLogger(typeof(EditRequiredAttachmentsUseCase));

        protected readonly IAddOrEditAttachmentRequirmentView view;
        protected readonly IInsuranceDao insuranceDao;
        protected readonly IRequiredAttachmentDao requiredAttachmentDao;

        public EditRequiredAttachmentsUseCase(IAddOrEditAttachmentRequirmentView view, IInsuranceDao insuranceDao, IRequiredAttachmentDao requiredAttachmentDao)
        {
            this.view = view;
            this.insuranceDao = insuranceDao;
            this.requiredAttachmentDao = requiredAttachmentDao;
        }

        public List<RequiredAttachment> Execute(RequiredAttachment requiredAttachment, bool isMedical)
        {
            List<ProcedureCode> codes = requiredAttachmentDao.GetProcedureCodes();
            // Multi-codes and diagnosis codes are excluded, and the rest are sorted by category,
            // then ADA code. A null code list leaves procedures null.
            List<object> procedures = codes?.Where(p => !p.IsMultiCode && !p.IsDiagCode).OrderBy(a => a.CategoryId).ThenBy(a => a.ADACode).Cast<object>().ToList();
            // Only payors whose IsMedical equals the requested flag are offered.
            List<Payor> payors = insuranceDao.GetPayors().Where(p => p.IsMedical == isMedical).ToList();

            var viewModel = new AddOrEditAttachmentRequirmentViewModel(view, requiredAttachment, payors, procedures);
            view.View(viewModel);
            var added = new List<RequiredAttachment>();
            // Anything but OK, including a cancelled dialog, returns an empty list without
            // touching the database.
            if (viewModel.DialogResult == DialogResult.OK)
            {
                using (var connection = MakeConnection())
                {
                    var hadError = false;
                    connection.Open(true);
                    foreach (var record in viewModel.Requirements)
                    {
                        // The first failed save clears the collected list and stops the loop, so
                        // the caller gets either every saved requirement or none, matching the
                        // rollback below.
                        if (requiredAttachmentDao.Save(connection, record))
                        {
                            added.Add(record);
                        }
                        else
                        {
                            hadError = true;
                            added.Clear();
                            break;
                        }
                    }

                    if (hadError)
                    {
                        log?.Error("Error creating required attachment records");
                        connection.Rollback();
                    }
                    else
                    {
                        log?.Error($"[D]Required attachment record successfully created.");
                        connection.Commit();
                    }

                    connection.Close();
                }
            }
            return added;
        }

        /// <summary>
        /// Virtual, so a derived class can supply another IConnection to Execute.
        /// </summary>
        protected virtual IConnection MakeConnection()
        {
            var manager = new Rallato.Persist.Core.Manager();
            return manager.CreateConnection();
        }
    }
}
