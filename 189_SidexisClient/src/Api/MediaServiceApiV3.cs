using System;
using System.Collections.Generic;
using SidexisClient.Client;
using Sirona.Api.AppServices.V3.Types.Media;

namespace SidexisClient.Api
{
    /// <summary>
    /// Media calls of the V3 API that the SidexisLink server makes.
    /// </summary>
    public class MediaServiceApiV3
    {
        private readonly ApiClient _apiClient;

        public MediaServiceApiV3(string basePath)
        {
            _apiClient = new ApiClient(new Configuration(basePath));
        }

        public List<MediaInfo> MediaList(Guid? patient)
        {
            if (patient == null)
                throw new ApiException(400, "Missing required parameter 'patient' when calling MediaServiceApiV3->MediaList");

            return _apiClient.Call<List<MediaInfo>>("MediaList", $"v3/patient/{patient.Value:D}/media");
        }
    }
}
