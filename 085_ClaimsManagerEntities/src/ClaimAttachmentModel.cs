/*
 * Holds one attachment submission: the date it was sent and its attachment type names, which
 * ToString joins into one comma-separated line.
 */
using System;
using System.Collections.Generic;
using ClaimsApi.Dto.ClaimStatus;

namespace ClaimsManager.Entities
{
    public class ClaimAttachmentModel
    {
        public ClaimAttachmentModel() { }
        public ClaimAttachmentModel(DateTime dateSent, 
        IEnumerable<string> types)
        {
            DateSent = dateSent;
            // Copies the sequence into a new list, so later changes to the caller's collection do
            // not reach Types.
            Types = new List<string>(types);
        }

        public DateTime DateSent { get; set; }
        public List<string> Types { get; set; }

        public override string ToString()
        {
            return string.Join(", ", Types);
        }
    }
}
