/*
 * Holds four plain version and type strings with no JSON attributes or behaviour.
 */
using Pelnero.Common.Services;


namespace ClaimsApi.Dto
{
    public class PmsVersionInfoDto
    {
        public string pmsVersion { get; set; }

        public string pmsType { get; set; }

        public string osVersion { get; set; }

        public string osType { get; set; }
    }
}
