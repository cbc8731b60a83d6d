/*
 * Describes a procedure code with its database and category ids, code, description, category name
 * and multi-code and diagnosis flags.
 */
namespace Pelnero.Common.Entities
{
    public class ProcedureCode
    {
        // database id
        public int ProcedureCodeId { get; set; } 
        public bool IsMultiCode { get; set; }
        public bool IsDiagCode { get; set; }
        public string ADACode { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }

        /// <summary>
        /// Shows the code before the description, so ADACode "D0120" and Description "Exam" give
        /// "D0120: Exam".
        /// </summary>
        public string DisplayDescription
        {
            get { return ADACode + ": " + Description; }
        }

        // database category id, from the procedurecategories table
        public short CategoryId { get; set; }
    }
}
