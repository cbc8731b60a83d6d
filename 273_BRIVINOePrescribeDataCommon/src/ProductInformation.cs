/*
 * Holds product Guid strings and returns per-product display text chosen by ProductType.
 */
namespace BRIVINO.ePrescribe.Data.Common
{
    public static class ProductInformation
    {
        public const string SpecialtyProductGuid = "C9196859-FA97-4494-AE59-45D986AE5C5D";
        public const string DorroNiaProductGuid = "944cf5d8-ba55-46d9-99f8-01f8dcc37ffe";
        public const string PelneroProductGuid = "9901AF13-ED15-41A8-8E81-9D2634F92ECF";
        public const string EasyDentalProductGuid = "C8D455BE-2AE9-4022-B653-CBD78B133463";

        /// <summary>
        /// Extension method that picks the word used for a site, with Pelnero and EasyDental
        /// sharing "Practice". Any other ProductType value leaves the text empty, and plural still
        /// appends "s", giving just "s".
        /// </summary>
        public static string GetLocationDescriptor(this ProductType tempProdType, bool plural)
        {
            string desc = "";

            switch (tempProdType)
            { 
                case ProductType.Specialty:
                    desc = "Location";
                    break;
                case ProductType.Pelnero:
                case ProductType.EasyDental:
                    desc = "Practice";
                    break;
                case ProductType.DorroNia:
                    desc = "Clinic";
                    break;
            }

            if (plural)
            {
                desc = desc + "s";
            }

            return desc;
        }

        /// <summary>
        /// Uses the enum's integer value as an index into a five-entry array, so only values 0 to 4
        /// are accepted and any other value throws IndexOutOfRangeException. Position 0 holds an
        /// empty string.
        /// </summary>
        public static string GetAdvertisementPhoneNumber(ProductType tempProdType)
        {
            return new string[5]{"","800-555-0101","800-555-0102","800-555-0103","800-555-0104"}[(int)tempProdType];
        }
    }
}
