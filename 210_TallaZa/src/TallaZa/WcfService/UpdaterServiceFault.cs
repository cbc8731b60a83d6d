/*
 * Data contract that carries one error message as the detail of every fault the updater service
 * throws.
 */
using System.Runtime.Serialization;

namespace TallaZa.WcfService
{
    [DataContract]
    public class UpdaterServiceFault
    {
        [DataMember]
        public string UpdaterServiceError { set; get; }

        public UpdaterServiceFault() { }

        public UpdaterServiceFault(string errorMessage)
        {
            UpdaterServiceError = errorMessage;
        }
    }
}
