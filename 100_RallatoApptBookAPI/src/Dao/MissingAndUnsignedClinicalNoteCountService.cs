/*
 * Counts, for one day, patient and provider pairs whose clinical note is missing or still
 * unsigned, using raw SQL scalar queries. Both queries run on a single connection that is created
 * with the instance. The missing count combines two kinds of rows: appointments with no matching
 * note, and unsigned notes whose text is blank. The unsigned count covers only unsigned notes that
 * have text, so a blank note is counted as missing and never as unsigned.
 */
using System;
using Rallato.PORep.Misc;
using Rallato.Persist.Core;
using Brivino.Core;

namespace Rallato.ApptBook.API.Dao
{
    public class MissingAndUnsignedClinicalNoteCountService
    {
        public static IFactory<MissingAndUnsignedClinicalNoteCountService> Factory { get; set; }
        /// <summary>
        /// Opened once when the instance is created and shared by both count methods.
        /// </summary>
        readonly Connection connection = new Manager().CreateConnection();

        public int GetMissingClinicalNoteCountForDate(string dateString)
        {
            DateTime.TryParse(dateString, out DateTime dateTime);
            // The LEFT JOIN filtered on c.cnotesid IS NULL keeps only appointments that have no
            // note for the same patient, primary provider and calendar date. The INNER JOIN drops
            // appointments that have no patient row. The derived table is opened here and stays
            // open until the last append.
            string sqlStatement =
	            $@"SELECT COUNT(*)
FROM
  (SELECT a.patid, a.provid AS provid
    FROM admin.appt a
    LEFT JOIN admin.clinicalnote c ON a.patid = c.patid
                                  AND a.provid = c.provid
                                  AND CAST(c.entrydatetime AS DATE) = a.apptdate
    INNER JOIN admin.patient p ON a.patid = p.patid
    WHERE a.apptdate IS NOT NULL
      AND a.apptdate = '{dateTime:MM/dd/yyyy}'
      AND c.cnotesid IS NULL
";

            // If we are allowed to use additional providers for signing clinical notes then do so.
            if (!OptionsRecord.GetOptionsValue("SignatureManager", "MissingNotesShowPrimaryAppointmentProvidersOnly", false))
            {
	            // The option defaults to false, so this branch is added unless the option is set.
	            // Appointments whose addlprov is empty are skipped.
	            sqlStatement += $@"  UNION
    SELECT a.patid, a.addlprov AS provid
      FROM admin.appt a
      LEFT JOIN admin.clinicalnote c ON a.patid = c.patid
                                    AND a.addlprov = c.provid
                                    AND CAST(c.entrydatetime AS DATE) = a.apptdate
      INNER JOIN admin.patient p ON a.patid = p.patid
      WHERE a.apptdate IS NOT NULL
        AND a.addlprov <> ''
       AND a.apptdate = '{dateTime:MM/dd/yyyy}'
        AND c.cnotesid IS NULL";
            }
            
            // This branch must come last because it closes the derived table. The range from the
            // date to DATEADD one day covers the whole day. UNION removes duplicate pairs, so an
            // appointment without a note that also has a blank unsigned note counts once.
            sqlStatement += $@"  UNION
SELECT c.patid, c.provid
    FROM admin.clinicalnote c
   WHERE c.entrydatetime >= '{dateTime:MM/dd/yyyy}' AND c.entrydatetime < DATEADD(DAY, 1, '{dateTime:MM/dd/yyyy}')
    AND c.signatureid = 0 AND length(trim(notetext)) = 0) as distinctSetOfApptsWithMissingNotes";

            object result = connection.ExecuteSQLScalarQuery(sqlStatement);
            // A null scalar result is reported as zero.
            return result == null ? 0 : (int) result;
        }

        public int GetUnsignedClinicalNoteCountForDate(string dateString)
        {
            DateTime.TryParse(dateString, out DateTime dateTime);
            // Here there is no UNION, so each qualifying note row is counted. Two unsigned notes
            // for the same patient and provider add two.
            string sqlStatement = $@"SELECT COUNT(*)
FROM
(SELECT c.patid, c.provid
    FROM admin.clinicalnote c
    WHERE c.entrydatetime >= '{dateTime:MM/dd/yyyy}' AND c.entrydatetime < DATEADD(DAY, 1, '{dateTime:MM/dd/yyyy}')
    AND c.signatureid = 0 AND length(trim(notetext))>0) as internalQuery";

            object result = connection.ExecuteSQLScalarQuery(sqlStatement);
            return result == null ? 0 : (int) result;
        }
    }
}
