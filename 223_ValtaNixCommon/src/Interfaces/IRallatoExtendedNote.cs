/*
 * Contract for a note attached to a record by id and type, with settable text and bool-returning
 * Update and Delete.
 */
using System;
using Rallato.Persist;

namespace ValtaNix.Common.Interfaces
{
    public interface IRallatoExtendedNote
    {
        int NoteID { get; }
        int AttachedToID { get; set; }
        int AttachToType { get; set; }
        string NoteText { get; set; }
        bool IsStale { get; }
        DateTime ModifiedTime { get; }
        bool Update();
        bool Delete();
    }
}
