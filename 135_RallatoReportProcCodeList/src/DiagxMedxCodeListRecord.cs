/*
 * Maps two cross-code queries to record types. One query pairs each diagnostic cross-code row with
 * its medical code. The other pairs each AMA cross-code row with its description. Both use LEFT
 * JOINs, so a cross code with no matching medical code still yields a row, with null description
 * fields. ReportGenerator loads every row of each and groups them in memory by procedure code.
 */
using Rallato.Persist;

namespace Rallato.Report.ProcCodeList {

    /// <summary>
    /// Names a filter that restricts rows by procedure code through the AdaCode parameter.
    /// </summary>
    [DefineFilter(DiagxCodeListRecord.SELBY_ADACode, @"AdaCode = ?", @"@AdaCode")]
    [NamedQueryStatement(@"DiagX_List_query)", @"SELECT
                    d.codeid AS CodeId, d.adacode AS AdaCode, d.diagcode AS DiagCode, d.diagxflag AS DiagXFlag, d.diagxcodesource AS DiagXCodeSource, m.medcodetype AS MedCodeType, 
CASE
   WHEN m.medcodetype = 2 THEN 'ICD-9-CM'
   ELSE 'ICD-10-CM'
      END AS CodeType,
                m.medcode AS medcode, m.descript AS Description
                FROM admin.diagx d
                LEFT JOIN admin.medcode m ON d.diagcode = m.medcode")]
    public class DiagxCodeListRecord {
        public const string SELBY_ADACode = "SelectByAdaCode";
        [ColumnMapping("codeid")] public int CodeId { get; set; }
        [ColumnMapping("adacode")] public string AdaCode { get; set; }
        [ColumnMapping("diagcode")] public string DiagCode { get; set; }
        [ColumnMapping("diagxflag")] public bool DiagXFlag { get; set; }
        [ColumnMapping("diagxcodesource")] public byte DiagXCodeSource { get; set; }
        [ColumnMapping("medcodetype")] public int MedCodeType { get; set; }
        [ColumnMapping("medcode")] public string MedCode { get; set; }
        /// <summary>
        /// Filled from the query's CASE: medcodetype 2 gives ICD-9-CM, and any other value gives
        /// ICD-10-CM, including the null from an unmatched join.
        /// </summary>
        [ColumnMapping("codetype")] public string CodeType { get; set; }
        [ColumnMapping("description")] public string Description { get; set; }
    }

    /// <summary>
    /// Filters on medcode1, the column aliased to AdaCode, so the parameter name follows the
    /// record's property rather than the table column.
    /// </summary>
    [DefineFilter(MedxCodeListRecord.SELBY_ADACode, @"medcode1 = ?", @"@AdaCode")]
    [NamedQueryStatement(@"MedX_List_query", @"SELECT
                    m.medcode1 AS AdaCode, m.medcode2 AS Code, mc.descript AS Description
                FROM admin.medxcode m
                LEFT JOIN admin.medcode mc ON m.medcode2 = mc.medcode")]
    public class MedxCodeListRecord {
        public const string SELBY_ADACode = "SelectByAdaCode";
        [ColumnMapping("AdaCode")] public string AdaCode { get; set; }
        [ColumnMapping("Code")] public string Code { get; set; }
        [ColumnMapping("Description")] public string Description { get; set; }
    }
}
