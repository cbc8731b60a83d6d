/*
 * Data shown by the short submission result view: message, action, optional error lines and the
 * image kind to display.
 */
using System.Collections.Generic;

namespace ClaimsApi.Business
{
    public class DisplaySubmitClaimsResponseViewModel
    {
        public string Message { get; set; }
        public string Action { get; set; }
        public List<string> ErrorMessages { get; set; }
        public ImageType ImageType { get; set; }
    }
}
