/*
 * A date string paired with its qualifier; no JSON attributes are declared here.
 */
namespace ERA.Interfaces
{
    public interface IDateTypeModel
    {
        string Date { get; set; }

        string DateQualifier { get; set; }
    }
}
