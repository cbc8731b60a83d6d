/*
 * Exposes static entry points for two clinical note counts on a date. Each call builds a fresh
 * count service and returns its count for the date string, passed through unchanged.
 */
using System;
using Rallato.ApptBook.API.Dao;

public class CountClinicalNotesWrapper
    {
        
        public static int LaunchGetCountUnsignedClinicalNotes(String date)
        {
            MissingAndUnsignedClinicalNoteCountService service = new MissingAndUnsignedClinicalNoteCountService();
            return service.GetUnsignedClinicalNoteCountForDate(date);          
        }

        public static int LaunchGetMissingUnsignedClinicalNotes(String date)
        {
            MissingAndUnsignedClinicalNoteCountService service = new MissingAndUnsignedClinicalNoteCountService();
            return service.GetMissingClinicalNoteCountForDate(date);

        }

   }
