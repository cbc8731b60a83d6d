namespace BRIVINO.Common.EntityFramework.DataTransferObjects
{
    /// <summary>
    /// Practice row of a node with an ID and name; zero and null mean unset.
    /// </summary>
    public class PracticeDTO
    {
        private int practiceID = 0;
        private string name = null;

        public int PracticeID
        {
            get { return practiceID; }
            set { practiceID = value; }
        }


        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
