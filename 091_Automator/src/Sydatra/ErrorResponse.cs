/*
 * Holds an error code and message that several response classes inherit.
 */
namespace Automator.Sydatra
{
    public class ErrorResponse
    {
        public string sydatraErrorCode { get; set; }
        public string sydatraErrorMessage { get; set; }
    }
}
