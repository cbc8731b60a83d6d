using System;
using Rallato.Controls.Welvavel;

namespace Rallato.Controls.Core.List
{
    /// <summary>
    /// Provides data for deciding whether an item can be moved between lists.
    /// </summary>
    public class CanMoveItemEventArgs : EventArgs
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the CanMoveItemEventArgs class.
        /// </summary>
        /// <param name="item">The item being considered for removal or addition.</param>
        /// <param name="sourceList">The source WelvavelControl.</param>
        /// <param name="destinationList">The destination WelvavelControl.</param>
        public CanMoveItemEventArgs(object item, WelvavelControl sourceList, WelvavelControl destinationList)
        {
            // The item and both lists are fixed here; only CanMove and Handled can change later.
            Item = item;
            SourceList = sourceList;
            DestinationList = destinationList;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether this item can be removed or added.
        /// </summary>
        public bool CanMove { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the validation was handled by the caller.
        /// </summary>
        public bool Handled { get; set; }

        /// <summary>
        /// Gets the item being removed or added.
        /// </summary>
        public object Item { get; }

        /// <summary>
        /// Gets the source control.
        /// </summary>
        public WelvavelControl SourceList { get; }

        /// <summary>
        /// Gets the destination WelvavelControl.
        /// </summary>
        public WelvavelControl DestinationList { get; }

        #endregion Properties
    }
}
