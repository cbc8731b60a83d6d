/*
 * Data carrier pairing a numeric node type ID, default 0, with a name, default null.
 */
namespace BRIVINO.Common.EntityFramework.DataTransferObjects
{
    public class NodeTypeDTO
    {
        private int nodeTypeID = 0;
        private string name = null;

        public int NodeTypeID
        {
            get { return nodeTypeID; }
            set { nodeTypeID = value; }
        }


        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
