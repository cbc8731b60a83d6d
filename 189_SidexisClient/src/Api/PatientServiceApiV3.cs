using System;
using SidexisClient.Client;
using Sirona.Api.AppServices.V3.Types.Patient;

namespace SidexisClient.Api
{
    /// <summary>
    /// Patient calls of the V3 API that the SidexisLink server makes.
    /// </summary>
    public class PatientServiceApiV3
    {
        private readonly ApiClient _apiClient;

        public PatientServiceApiV3(string basePath)
        {
            _apiClient = new ApiClient(new Configuration(basePath));
        }

        public PatientList PatientList(string pageSize, string pageIndex, string firstName = null, string lastName = null, DateTime? dateOfBirth = null, DateTime? dateOfLastMedia = null, string cardId = null, string orderBy = null, string orderDirection = null, string searchMode = null)
        {
            if (pageSize == null)
                throw new ApiException(400, "Missing required parameter 'pageSize' when calling PatientServiceApiV3->PatientList");
            if (pageIndex == null)
                throw new ApiException(400, "Missing required parameter 'pageIndex' when calling PatientServiceApiV3->PatientList");

            return _apiClient.Call<PatientList>("PatientList", "v3/patients",
                ("pageSize", pageSize), ("pageIndex", pageIndex), ("firstName", firstName), ("lastName", lastName),
                ("dateOfBirth", dateOfBirth?.ToString("yyyy-MM-dd")), ("dateOfLastMedia", dateOfLastMedia?.ToString("yyyy-MM-dd")),
                ("cardId", cardId), ("orderBy", orderBy), ("orderDirection", orderDirection), ("searchMode", searchMode));
        }
    }
}
