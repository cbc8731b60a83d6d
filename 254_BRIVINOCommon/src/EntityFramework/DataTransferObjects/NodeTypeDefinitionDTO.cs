/*
 * Data carrier joining one NodeDTO to one NodeTypeDTO under its own ID. These are the entries of
 * NodeDTO.NodeTypeDefinitionList.
 */
namespace BRIVINO.Common.EntityFramework.DataTransferObjects
{
    public class NodeTypeDefinitionDTO
    {
        private int nodeTypeDefinitionID = 0;
        private NodeDTO node = null;
        private NodeTypeDTO nodeType = null;

        public int NodeTypeDefinitionID
        {
            get { return nodeTypeDefinitionID; }
            set { nodeTypeDefinitionID = value; }
        }


        public NodeDTO Node
        {
            get { return node; }
            set { node = value; }
        }


        public NodeTypeDTO NodeType
        {
            get { return nodeType; }
            set { nodeType = value; }
        }
    }
}
