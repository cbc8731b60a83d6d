using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Progress;

namespace Rallato.POAssist.Progress.Items
{
    /// <summary>Which progress items a caller asks for.</summary>
    public enum EProgressFilterMask
    {
        /// <summary>The procedures whose surfaces are painted (surface procedures), whose painting can be edited.</summary>
        ESP = 1,
    }

    public partial class ProgressItems
    {
        public List<IProgressItemContainer> LoadByFilter(EProgressFilterMask mask)
        {
            IEnumerable<ProcedureContainer> items = this;
            if (mask == EProgressFilterMask.ESP)
                items = items.Where(p => !p.IsInvalidated && p.GetProcedureCode().TreatmentArea == EProcedureTreatmentArea.Surface);
            return items.Cast<IProgressItemContainer>().ToList();
        }
    }
}
