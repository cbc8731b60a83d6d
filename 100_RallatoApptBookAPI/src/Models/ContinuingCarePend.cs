/*
 * Holds one pending continuing-care entry: patient id, care type id and due date.
 */
using System;

namespace Rallato.ApptBook.API.Models
{
    public class ContinuingCarePend
    {
        public int PatientId { get; set; }

        public int CCTypeId { get; set; }

        public DateTime DueDate { get; set; }
    }
}
