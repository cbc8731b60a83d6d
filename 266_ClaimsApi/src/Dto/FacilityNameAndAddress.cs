/*
 * A facility name with a two-line street address, city, state and zip, all held as plain strings.
 */
namespace ClaimsApi.Dto
{
    public class FacilityNameAndAddress
    {
        public string Name { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }
    }
}
