using System;
using System.Threading.Tasks;
using RestSharp;
using SidexisClient.Client;
using Sirona.Api.AppServices.V3.Types.Patient;

namespace SidexisClient.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IPatientServiceApiV3 : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Registers a new SIDEXIS patient
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patientInfo"></param>
        /// <returns>PatientInfo</returns>
        PatientInfo CreatePatient (PatientInfoCreate patientInfo);

        /// <summary>
        /// Registers a new SIDEXIS patient
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patientInfo"></param>
        /// <returns>ApiResponse of PatientInfo</returns>
        ApiResponse< PatientInfo > CreatePatientWithHttpInfo (PatientInfoCreate patientInfo);
        /// <summary>
        /// Gets the demographical data of a patient 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id"></param>
        /// <returns>PatientInfo</returns>
        PatientInfo GetPatient (System.Guid? id);

        /// <summary>
        /// Gets the demographical data of a patient 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id"></param>
        /// <returns>ApiResponse of PatientInfo</returns>
        ApiResponse< PatientInfo > GetPatientWithHttpInfo (System.Guid? id);
        /// <summary>
        /// Lists patients page by page, optionally filtered and sorted
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="firstName"></param>
        /// <param name="lastName"></param>
        /// <param name="dateOfBirth"></param>
        /// <param name="dateOfLastMedia"></param>
        /// <param name="cardId"></param>
        /// <param name="orderBy"></param>
        /// <param name="orderDirection"></param>
        /// <param name="searchMode"></param>
        /// <returns>PatientList</returns>
        PatientList PatientList (string pageSize, string pageIndex, string firstName = null, string lastName = null, DateTime? dateOfBirth = null, DateTime? dateOfLastMedia = null, string cardId = null, string orderBy = null, string orderDirection = null, string searchMode = null);

        /// <summary>
        /// Lists patients page by page, optionally filtered and sorted
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="firstName"></param>
        /// <param name="lastName"></param>
        /// <param name="dateOfBirth"></param>
        /// <param name="dateOfLastMedia"></param>
        /// <param name="cardId"></param>
        /// <param name="orderBy"></param>
        /// <param name="orderDirection"></param>
        /// <param name="searchMode"></param>
        /// <returns>ApiResponse of PatientList</returns>
        ApiResponse< PatientList > PatientListWithHttpInfo (string pageSize, string pageIndex, string firstName = null, string lastName = null, DateTime? dateOfBirth = null, DateTime? dateOfLastMedia = null, string cardId = null, string orderBy = null, string orderDirection = null, string searchMode = null);
        /// <summary>
        /// Updates the demographical data of a patient 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patientInfo"></param>
        /// <returns>PatientInfo</returns>
        PatientInfo UpdatePatient (PatientInfoUpdate patientInfo);

        /// <summary>
        /// Updates the demographical data of a patient 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patientInfo"></param>
        /// <returns>ApiResponse of PatientInfo</returns>
        ApiResponse< PatientInfo > UpdatePatientWithHttpInfo (PatientInfoUpdate patientInfo);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Registers a new SIDEXIS patient
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patientInfo"></param>
        /// <returns>Task of PatientInfo</returns>
        System.Threading.Tasks.Task<PatientInfo> CreatePatientAsync (PatientInfoCreate patientInfo);
        
        /// <summary>
        /// Registers a new SIDEXIS patient
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patientInfo"></param>
        /// <returns>Task of ApiResponse (PatientInfo)</returns>
        System.Threading.Tasks.Task<ApiResponse<PatientInfo>> CreatePatientAsyncWithHttpInfo (PatientInfoCreate patientInfo);
        /// <summary>
        /// Gets the demographical data of a patient 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id"></param>
        /// <returns>Task of PatientInfo</returns>
        System.Threading.Tasks.Task<PatientInfo> GetPatientAsync (System.Guid? id);
        
        /// <summary>
        /// Gets the demographical data of a patient 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id"></param>
        /// <returns>Task of ApiResponse (PatientInfo)</returns>
        System.Threading.Tasks.Task<ApiResponse<PatientInfo>> GetPatientAsyncWithHttpInfo (System.Guid? id);
        /// <summary>
        /// Lists patients page by page, optionally filtered and sorted
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="firstName"></param>
        /// <param name="lastName"></param>
        /// <param name="dateOfBirth"></param>
        /// <param name="dateOfLastMedia"></param>
        /// <param name="cardId"></param>
        /// <param name="orderBy"></param>
        /// <param name="orderDirection"></param>
        /// <param name="searchMode"></param>
        /// <returns>Task of PatientList</returns>
        System.Threading.Tasks.Task<PatientList> PatientListAsync (string pageSize, string pageIndex, string firstName = null, string lastName = null, DateTime? dateOfBirth = null, DateTime? dateOfLastMedia = null, string cardId = null, string orderBy = null, string orderDirection = null, string searchMode = null);
        
        /// <summary>
        /// Lists patients page by page, optionally filtered and sorted
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="firstName"></param>
        /// <param name="lastName"></param>
        /// <param name="dateOfBirth"></param>
        /// <param name="dateOfLastMedia"></param>
        /// <param name="cardId"></param>
        /// <param name="orderBy"></param>
        /// <param name="orderDirection"></param>
        /// <param name="searchMode"></param>
        /// <returns>Task of ApiResponse (PatientList)</returns>
        System.Threading.Tasks.Task<ApiResponse<PatientList>> PatientListAsyncWithHttpInfo (string pageSize, string pageIndex, string firstName = null, string lastName = null, DateTime? dateOfBirth = null, DateTime? dateOfLastMedia = null, string cardId = null, string orderBy = null, string orderDirection = null, string searchMode = null);
        /// <summary>
        /// Updates the demographical data of a patient 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patientInfo"></param>
        /// <returns>Task of PatientInfo</returns>
        System.Threading.Tasks.Task<PatientInfo> UpdatePatientAsync (PatientInfoUpdate patientInfo);
        
        /// <summary>
        /// Updates the demographical data of a patient 
        /// </summary>
        /// <exception cref="SidexisClient.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="patientInfo"></param>
        /// <returns>Task of ApiResponse (PatientInfo)</returns>
        System.Threading.Tasks.Task<ApiResponse<PatientInfo>> UpdatePatientAsyncWithHttpInfo (PatientInfoUpdate patientInfo);
        #endregion Asynchronous Operations

  }
}
