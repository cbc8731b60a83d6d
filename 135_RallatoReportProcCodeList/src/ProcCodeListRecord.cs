/*
 * Describes the procedure list query and the record each row maps to. The query drops category 999
 * rows and rows whose diagcode is nonzero, and sorts the rest by procedure code. It turns flags
 * into display text in SQL, so the report only prints strings. Appointment and paint types are
 * looked up in the shared definition table by definition types 5 and 17, and the left joins leave
 * them null when no definition matches.
 */
using Rallato.Persist;

namespace Rallato.Report.ProcCodeList {

    [NamedQueryStatement(@"Procedure_List_query)", @"SELECT
pc.adacode AS AdaCode, pc.alt1 AS AltCode1, pc.alt2 AS AltCode2, pc.alt3 AS AltCode3, 
pc.Descript AS Description, pc.abbrevdescript AS AbbrevDesc, pc.category AS Category,
pc.MinLen AS MinuteLength, pc.FollowUp AS followup,
pc.diagcode AS DiagCode,
CASE
   WHEN pc.donotbillinsflag = 1 THEN 'No'
   ELSE ''
   END AS Billable,
CASE
   WHEN pc.treatmentarea = 0 AND pc.FollowUp != 0 THEN 'Surface *'
   WHEN pc.treatmentarea = 0 AND pc.FollowUp = 0 THEN 'Surface'
   WHEN pc.treatmentarea = 1 AND pc.FollowUp != 0 THEN 'Tooth *'
   WHEN pc.treatmentarea = 1 AND pc.FollowUp = 0 THEN 'Tooth'
   WHEN pc.treatmentarea = 2 AND pc.FollowUp != 0 THEN 'Mouth *'
   WHEN pc.treatmentarea = 2 AND pc.FollowUp = 0 THEN 'Mouth'
   WHEN pc.treatmentarea = 3 AND pc.FollowUp != 0  THEN 'Root *'
   WHEN pc.treatmentarea = 3 AND pc.FollowUp = 0  THEN 'Root'
   WHEN pc.treatmentarea = 4 AND pc.FollowUp != 0 THEN 'Quadrant *'
   WHEN pc.treatmentarea = 4 AND pc.FollowUp = 0 THEN 'Quadrant'
   WHEN pc.treatmentarea = 5 AND pc.FollowUp != 0 THEN 'Sextant *'
   WHEN pc.treatmentarea = 5 AND pc.FollowUp = 0 THEN 'Sextant'
   WHEN pc.treatmentarea = 6 AND pc.FollowUp != 0 THEN 'Other *'
   WHEN pc.treatmentarea = 6 AND pc.FollowUp = 0 THEN 'Other'
   WHEN pc.treatmentarea = 7 AND pc.FollowUp != 0 THEN 'Arch *'
   WHEN pc.treatmentarea = 7 AND pc.FollowUp = 0 THEN 'Arch'
   ELSE ''
   END AS TreatmentArea
,ptdef.Descript AS PaintType
,apdef.descript AS ApptType 
FROM admin.proccode pc
 LEFT JOIN admin.fulldef apdef ON pc.appttype+1 = apdef.defid AND apdef.deftype = 5
 LEFT JOIN admin.fulldef ptdef ON pc.PaintId = ptdef.defid AND ptdef.deftype = 17
WHERE pc.category != 999 AND pc.diagcode = 0
ORDER BY pc.adacode
")]
    public class ProcCodeListRecord {
        [ColumnMapping("AdaCode")] public string ADACode { get; set; }
        [ColumnMapping("Altcode1")] public string AltCode1 { get; set; }
        [ColumnMapping("Altcode2")] public string AltCode2 { get; set; }
        [ColumnMapping("Altcode3")] public string AltCode3 { get; set; }
        [ColumnMapping("Description")] public string Description { get; set; }
        [ColumnMapping("AbbrevDesc")] public string AbbrevDesc { get; set; }
        [ColumnMapping("MinuteLength")] public short MinuteLength { get; set; }
        [ColumnMapping("Category")] public short Category { get; set; }
        // Built by the CASE: treatmentarea 0 to 7 become Surface, Tooth, Mouth, Root, Quadrant,
        // Sextant, Other and Arch, with ' *' appended when FollowUp is nonzero. For example, area
        // 1 with FollowUp 2 gives 'Tooth *', and any area outside 0 to 7 gives an empty string.
        [ColumnMapping("TreatmentArea")] public string TreatmentArea { get; set; }
        [ColumnMapping("FollowUp")] public byte FollowUp { get; set; }
        [ColumnMapping("DiagCode")] public byte DiagCode { get; set; }
        // Holds 'No' when donotbillinsflag is 1 and an empty string otherwise, so the INS? column
        // only flags the exceptions.
        [ColumnMapping("Billable")] public string Billable { get; set; }
        // Joined on appttype + 1 = defid, so appttype 0 matches definition 1 of type 5.
        [ColumnMapping("ApptType")] public string ApptType { get; set; }
        [ColumnMapping("PaintType")] public string PaintType { get; set; }
    }
}
