/*
 * Holds one patient-info change for display: the response type id, whether it changed, a heading
 * and the value text, all set in the constructor and freely settable afterwards.
 */
namespace Rallato.Questionnaire
{
    public class UpdatePatientInfoData
    {
        short respTypeID;
        bool hasChanges;
        string title;
        string data;

        /// <summary>
        /// Parameters map in order to RespTypeID, HasChanges, Title and Data.
        /// </summary>
        public UpdatePatientInfoData(short type, bool isChanged, string heading, string value)
        {
            this.respTypeID = type;
            this.hasChanges = isChanged;
            this.title = heading;
            this.data = value;
        }

        public short RespTypeID
        {
            get { return respTypeID; }
            set { respTypeID = value; }
        }

        public bool HasChanges
        {
            get { return hasChanges; }
            set { hasChanges = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string Data
        {
            get { return data; }
            set { data = value; }
        }
    }
}
