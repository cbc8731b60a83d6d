/*
 * Holds a category id and description, copied from a persisted category record when built from
 * one.
 */
using Report.ProcedureSummary.Data;

namespace Report.ProcedureSummary.Models
{
    public class ProcedureCategory
    {
        public ProcedureCategory()
        {
        }

        public ProcedureCategory(CategoryPersistent record)
        {
            this.Id = record.Id;
            this.Description = record.Description;
        }

        public byte Id { get; set; }

        public string Description { get; set; }
    }
}
