/*
 * Message contract for log uploads: the workstation name travels as a header and the log stream as
 * the body.
 */
using System.IO;
using System.ServiceModel;

namespace TallaZa.WcfService
{
    [MessageContract]
    public class UploadLogFileMessage
    {
        [MessageHeader]
        public string wsName;

        [MessageBodyMember]
        public Stream LogFile;
    }
}
