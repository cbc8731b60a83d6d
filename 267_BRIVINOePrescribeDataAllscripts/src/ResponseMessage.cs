/*
 * A code and description pair parsed from, or built for, a web service reply, with ToString
 * formatting it for display.
 */
namespace BRIVINO.ePrescribe.Data.Allscripts
{
    public class ResponseMessage
    {
        public ResponseMessage() {}

        public ResponseMessage(string code, string description)
        {
            Code = code;
            Description = description;
        }

        public string Code { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Shows "[code] description", or the description alone when the code is blank; e.g. code
        /// CRITICAL with "No unique id provided." becomes "[CRITICAL] No unique id provided."
        /// </summary>
        public override string ToString()
        {
            string result = "";
            if (string.IsNullOrWhiteSpace(Code))
            {
                result = string.Format("{0}", Description);
            }
            else
            {
                result = string.Format("[{0}] {1}", Code, Description);
            }

            return result;
        }
    }
}
