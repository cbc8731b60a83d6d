/*
 * Pairs a continuing-care type id with the name shown in warnings.
 */
namespace Rallato.ApptBook.API.Models
{
    public class ContinuingCareType
    {
        public int TypeId { get; set; }

        public string Name { get; set; }
    }
}
