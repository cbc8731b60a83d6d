/*
 * Holds the data-services user name, password and API key filled in by
 * ClaimsDataServicesCredentialsDao.Load.
 */
namespace ClaimsApi
{
    public class DataServicesSettingsDto
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string ApiKey { get; set; }
    }
}
