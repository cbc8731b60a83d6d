using System;

namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
    public class IdentificationNode
    {
        private string parentAddress;
        private string childAddress;

        /// <summary>
        /// Gets or sets the address used for the parent of this node
        /// </summary>
        public string ParentAddress
        {
            get { return parentAddress; }
            set { parentAddress = value; }
        }

        /// <summary>
        /// Gets the parent ID for this node
        /// </summary>
        public string ParentID
        {
            get
            {
                int delimiterIndex = parentAddress.LastIndexOf('.');
                if (delimiterIndex < 0) return parentAddress;

                return parentAddress.Substring(delimiterIndex + 1, parentAddress.Length - delimiterIndex - 1);
            }
        }

        /// <summary>
        /// Gets or sets the child address used for this command
        /// </summary>
        public string ChildAddress
        {
            get { return childAddress; }
            set { childAddress = value; }
        }

        /// <summary>
        /// Gets the child ID for this command node
        /// </summary>
        public string ChildID
        {
            get
            {
                int delimiterIndex = childAddress.LastIndexOf('.');
                if (delimiterIndex < 0) return childAddress;
                
                return childAddress.Substring(delimiterIndex + 1, childAddress.Length - delimiterIndex - 1);
            }
        }

        /// <summary>
        /// Returns the string representing this object
        /// </summary>
        /// <returns>Returns this string</returns>
        public override string ToString()
        {
            return "[" + parentAddress + "].[" + childAddress + "]";
        }
    }
}
