/*
 * Base for receipt subjects; PatientData, for one, supplies its name through GetName.
 */
namespace Brivino.Pos.Entities
{
    public abstract class NamedReceiptBase
    {
        public abstract string GetName();
    }
}
