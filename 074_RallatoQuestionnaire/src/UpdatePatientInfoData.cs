namespace Rallato.Questionnaire
{
    /// <summary>
    /// Plain holder pairing a response type id with a change flag, a title and its text data.
    /// </summary>
    public class UpdatePatientInfoData
    {
        short respTypeID;
        bool hasChanges;
        string title;
        string data;

        public UpdatePatientInfoData(short respTypeID, bool hasChanges, string title, string data)
        {
            this.respTypeID = respTypeID;
            this.hasChanges = hasChanges;
            this.title = title;
            this.data = data;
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
