/*
 * Maps every ProcedureCodeRecord into a ProcedureCode entity and resolves each code's category id
 * to its description. The category definitions are loaded once, before the loop, and every code is
 * looked up in that one list.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Rallato.Common.Progress;
using Rallato.PORep;
using System.Collections.Generic;
using System.Linq;
using ProcedureCode = Pelnero.Common.Entities.ProcedureCode;

namespace Pelnero.DataAccess.Faircom
{
    public class ProcedureCodeDao : IProcedureCodeDao
    {
        public List<ProcedureCode> GetProcedureCodes()
        {
            List<ProcedureCode> retv = new List<ProcedureCode>();

            var categories = FullDefRecord.LoadByType(EDefType.DEF_PROCCODECAT);
            var procedureCodes = ProcedureCodeRecord.Load();

            // A null load result gives an empty list rather than an exception.
            if (procedureCodes == null)
            {
                return retv;
            }

            procedureCodes.ToList().ForEach(pc =>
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

    }
}
