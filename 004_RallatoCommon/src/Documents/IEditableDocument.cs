using System.Collections.Generic;

namespace Rallato.Common.Documents
{
    /// <summary>
    /// Editing is guarded by a page-file lock: lock, save, then unlock.
    /// </summary>
    public interface IEditableDocument : IDocument
    {
        bool IsLocked { get; }

        IDocumentPage CreateBlankPage();
        /// <summary>
        /// Redeclared with new so that editable documents gain a setter.
        /// </summary>
        new List<IDocumentPage> DocumentPages { get; set; }//overridden because we should be able to edit it.
        /// <summary>
        /// Returns whether the lock was obtained; do not save unless it was.
        /// </summary>
        bool LockPageFile();
        bool SavePageFile();
        void UnlockPageFile();
        void RefreshManager();

        bool DocumentPageModified { get; set; } // 2nd Time Only
    }

}
