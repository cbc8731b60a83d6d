using System;
using System.Collections;

namespace Rallato.Controls.Core.List
{
    /// <summary>
    /// Provides data for moving items between lists.
    /// </summary>
    public class MoveItemsEventArgs : EventArgs
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the MoveItemsEventArgs class.
        /// </summary>
        /// <param name="items">The items being removed or added.</param>
        /// <param name="moveAll">A value indicating whether the caller is a remove all or an add all operation.</param>
        public MoveItemsEventArgs(IEnumerable items, bool moveAll)
        {
            // Stores the items as given; the sequence is not copied, so later changes to it show
            // through.
            Items = items;
            // True marks an add-all or remove-all request as opposed to a move of individual
            // items.
            MoveAll = moveAll;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the items being removed or added.
        /// </summary>
        public IEnumerable Items { get; }

        /// <summary>
        /// Gets a value indicating whether the caller is a remove all or an add all operation.
        /// </summary>
        public bool MoveAll { get; }

        #endregion Properties
    }
}
