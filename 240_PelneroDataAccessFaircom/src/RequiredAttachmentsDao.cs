/*
 * Reads, saves and deletes required claim attachment rules stored as ReqClaimAttach records,
 * mapping them to and from RequiredAttachment. Save updates or inserts depending on whether the
 * record was found, and it writes a new row's id back to the caller's object. Delete removes a
 * batch of ids on one connection and commits once. GetProcedureCodes gives the same procedure code
 * list, with category names, for choosing codes.
 */
namespace Pelnero.DataAccess.Faircom
{
    using System.Collections.Generic;
    using System.Linq;

    using Pelnero.Common.DataAccess;
    using Pelnero.Common.Entities;

    using Rallato.PORep;
    using Rallato.PORep.Claims;
    using Rallato.Persist.Core;
    using Rallato.Common.Progress;
    using Rallato.Persist.Common;

    using ProcedureCode = Pelnero.Common.Entities.ProcedureCode;

    public class RequiredAttachmentsDao : IRequiredAttachmentDao
    {
        public List<RequiredAttachment> GetAllRequirements()
        {
            List<RequiredAttachment> retv = new List<RequiredAttachment>();
            using (var conn = new Manager().CreateConnection())
            {
                // Every ReqClaimAttach row is read on one connection, which is disposed when the
                // loop ends.
                var recs = conn.GetEntities<ReqClaimAttach>();
                foreach (var rec in recs)
                {
                    retv.Add(new RequiredAttachment()
                    {
                        AdaCode = rec.AdaCode,
                        Description = rec.Description,
                        PayorId = rec.PayorId,
                        PayorDescription = rec.PayorName,
                        DbId = rec.Id,
                        IsMedical = rec.IsMedical,
                        IsCustom = rec.IsCustom
                    });
                }
            }
            return retv;
        }

        public List<ProcedureCode> GetProcedureCodes()
        {
            List<ProcedureCode> retv = new List<ProcedureCode>();
            var categories = FullDefRecord.LoadByType(EDefType.DEF_PROCCODECAT);
            var ents = Rallato.PORep.ProcedureCodeRecord.Load();
            // A null load gives an empty list. A missing category gives "[NONE]", and the mapping
            // matches ProcedureCodeDao field for field.
            if (ents == null)
            {
                return retv;
            }
            ents.ToList().ForEach(pc =>
            {
                retv.Add(new ProcedureCode()
                {
                    ProcedureCodeId = pc.CodeId,
                    IsMultiCode = pc.MultiCodeEnabled,
                    IsDiagCode = pc.Condition != Condition.None,
                    ADACode = pc.ADACode,
                    Description = pc.Description,
                    Category = categories?.FirstOrDefault(d => d.Defid == pc.Category)?.Descript ?? "[NONE]",
                    CategoryId = pc.Category
                });
            });
            return retv;
        }

        public bool Save(IConnection conn, RequiredAttachment requiredAttachment)
        {
            bool retVal = false;
            // Constructing with DbId loads any stored row first, then the initializer overwrites
            // the editable fields. IsCustom is always set to true on save.
            var rec = new ReqClaimAttach(requiredAttachment.DbId, conn)
            {
                PayorId = requiredAttachment.PayorId,
                AdaCode = requiredAttachment.AdaCode,
                Description = requiredAttachment.Description,
                IsMedical = requiredAttachment.IsMedical,
                IsCustom = true
            };
            // A MinValue AutoModifiedTime means no stored row was loaded, so that case takes the
            // insert branch.
            if (rec.AutoModifiedTime != System.DateTime.MinValue)
            {
                // This returns true with no write when the assigned values leave the loaded record
                // unchanged.
                if (!rec.Dirty)
                {
                    // No changes to data do no save 
                    return true;
                }
                retVal = rec.Update(conn);
            }
            else
            {
                // new data insert
                retVal = rec.Insert(conn);
                // The id made by the insert is copied back so that a later Save of the same object
                // updates this row.
                requiredAttachment.DbId = rec.Id;
            }

            return retVal;

        }

        public void Delete(List<int> idList)
        {
            var mgr = new Manager();
            using (var conn = mgr.CreateConnection())
            {
                // All deletes share this one connection and a single Commit after the loop. An
                // exception from any delete leaves the using block before Commit runs, and an
                // empty list only opens and commits.
                conn.Open(true);
                foreach (var id in idList)
                {
                    new ReqClaimAttach(id, conn).Delete(conn);
                }
                conn.Commit();
            }
        }
    }
}
