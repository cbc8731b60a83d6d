/*
 * Mutable data carrier for a node: its practice, parent node, broker ID, machine name, optional
 * last logon time and list of type definitions, all null until assigned.
 */
using System;
using System.Collections.Generic;

namespace BRIVINO.Common.EntityFramework.DataTransferObjects
{
    public class NodeDTO
    {
        private PracticeDTO practice = null;
        /// <summary>
        /// A node points to another NodeDTO as its parent, so nodes can be chained into a tree;
        /// null means no parent has been set.
        /// </summary>
        private NodeDTO parentNode = null;
        private string brokerID = null;
        private string machineName = null;
        private DateTime? lastLogon = null;
        /// <summary>
        /// Each NodeTypeDefinitionDTO in this list points back to a NodeDTO, so the object graph
        /// can contain cycles.
        /// </summary>
        private List<NodeTypeDefinitionDTO> nodeTypeDefinitionList = null;

        public PracticeDTO Practice
        {
            get { return practice; }
            set { practice = value; }
        }


        public NodeDTO NodeParent
        {
            get { return parentNode; }
            set { parentNode = value; }
        }


        public string BrokerID
        {
            get { return brokerID; }
            set { brokerID = value; }
        }


        public string MachineName
        {
            get { return machineName; }
            set { machineName = value; }
        }


        public DateTime? LastLogon
        {
            get { return lastLogon; }
            set { lastLogon = value; }
        }


        public List<NodeTypeDefinitionDTO> NodeTypeDefinitionList
        {
            get { return nodeTypeDefinitionList; }
            set { nodeTypeDefinitionList = value; }
        }
    }
}
