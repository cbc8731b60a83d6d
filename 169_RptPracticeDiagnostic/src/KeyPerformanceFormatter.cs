/*
 * Turns the practice figures held in AllProviders and DatabaseData into rows of typed report
 * DataSets: a cover page describing the run, per-section totals with benchmark ranges, variances
 * and flag icons, chart series, and a four-level tree of recommendation texts. The constructor
 * loads the production and other benchmark XML from the database folder and builds the flag image
 * array. GatherData must run before FormatData, because it computes the A/R-to-production ratios
 * that the collections rows and graph read. FormatData fills the cover page, then each section the
 * filter options enable; each section sets footnote flags when a value falls below its benchmark
 * midpoint. Graphs, the main-info switches and the recommendations come last, since they read
 * those flags.
 */
using System;using System.Collections.Generic;using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Xml;
using Rallato.ReportBase;
using Rallato.Shared.Nondb;
using Rallato.XMLEngine;
namespace RptPracticeDiagnostic {
/// <summary>
/// One instance serves one report run. Every Format method appends rows to the same DataSets and
/// sets bits in the shared m_footnoteFlags array, so calling FormatData a second time on the same
/// instance would append a second set of rows on top of the first.
/// </summary>
internal class KeyPerformanceFormatter {
/// <summary>
/// Section titles by position. FormatProductionPracticeTotals uses entry 0. FormatData passes entry
/// 1 to collections, entry 2 to new patient analysis, entry 3 to both continuing care sections and
/// entry 4 to schedule management.
/// </summary>
private string[] m_sectionNames = { "PRODUCTION", "COLLECTIONS", "NEW PATIENT ANALYSIS", "CONTINUING CARE", "SCHEDULE MANAGEMENT" };
/// <summary>
/// Main report DataSet. Its tables are looked up by name and cached in the DataTable fields below
/// the first time a helper needs them. ClearMemory disposes it and sets it to null.
/// </summary>
private KeyPerformanceDataSet m_DataSet;
private CoverPageDataSet m_coverpageDataset;
private DataTable m_coverPageInfoDataTable;
/// <summary>
/// These table fields start null. AddTotPracRow, AddTotalsType, AddSectionData and
/// AddAgedAccountsReceivable fill them lazily on first use. The graph and main-info methods assign
/// theirs again each time they run.
/// </summary>
private DataTable m_PracticeTotalsDataTable;
private DataTable m_TotalsTypeDataTable;
private DataTable m_SectionDataDataTable;
private DataTable m_AgedAccountsDataTable;
private DataTable SchedManagementTable;
private DataTable DataAveDailyProdTable;
private DataTable ChartHeadersTable;
private DataTable CollectionsTable;
private DataTable ContCareTable;
private DataTable m_mainInfoTable;
/// <summary>
/// Separate DataSet for the recommendations tree. Its four level tables are fetched into the fields
/// below at the start of FormatRecommendations.
/// </summary>
private RecommendationsDataSet m_recommendationsDataSet;
private DataTable m_levelOneTable;
private DataTable m_levelTwoTable;
private DataTable m_levelThreeTable;
private DataTable m_levelFourTable;
/// <summary>
/// Flag images indexed by EVarianceIcon values. Slot 0 is a generated white bitmap, slots 1 to 10
/// are resource images, and slot 11 is the generated light grey bitmap.
/// </summary>
private System.Drawing.Image[] m_varianceIconArray;
private System.Drawing.Image m_blankImage;
private System.Drawing.Image m_greyImage;
/// <summary>
/// Running number printed in front of each recommendation subtitle. FillLevelThreeAndFour advances
/// it once per subtitle and resets it to 1 only when its resetCount argument is true, so
/// consecutive groups can continue one numbered list.
/// </summary>
private int m_currentSubTitleNumber;
/// <summary>
/// One flag per footnote, indexed by EPracticeDiagnosticFootnote values. The section formatters
/// only ever set flags to true. FormatRecommendations then reads indexes 1 to 10 by number, and
/// FormatMainInfo scans the whole array.
/// </summary>
private bool[] m_footnoteFlags;
/// <summary>
/// Month labels in MMM yy form for the previous, current and next month. They are set once in the
/// constructor and reused as series names in the chart tables.
/// </summary>
private string m_lastMonth;
private string m_thisMonth;
private string m_nextMonth;
/// <summary>
/// Converts flag bitmaps to byte arrays for the image columns of PracticeTotals and the level one
/// recommendation rows. The constructor assigns a new instance again.
/// </summary>
private System.Drawing.ImageConverter m_ic = new System.Drawing.ImageConverter();
/// <summary>
/// Generator used only in the constructor, to turn benchmark XML text into ProductionBenchmarks and
/// OtherBenchmarks objects.
/// </summary>
private XLMGenerator m_engine;
private XmlDocument m_xmlProdDoc;
private XmlDocument m_xmlOtherDoc;
private ProductionBenchmarks m_productionBenchmarks;
private OtherBenchmarks m_otherBenchmarks;
private AllProviders m_allProviders;
private DatabaseData m_databaseData;
private RecommendationsText m_recommendationsText;
/// <summary>
/// Ratio of A/R balance to production for last month and for this month, rounded to two places by
/// FillARRatios. Each stays at the constructor's 0 when the matching production total is 0.
/// </summary>
public decimal MTD_prevARBalanceRatio { get; private set; }
public decimal MTD_ActualARBalanceRatio { get; private set; }
/// <summary>
/// Stores the data sources, creates empty datasets, builds the blank and grey flag images, and
/// loads both benchmark files. XmlDocument.Load throws when it cannot read the file, so a missing
/// default benchmark file makes construction fail.
/// </summary>
public KeyPerformanceFormatter( AllProviders allProviders, DatabaseData databaseData ) {
m_allProviders = allProviders;
m_databaseData = databaseData;
// Explicitly resets every cached table field, so each helper looks its table up by name on first
// use.
m_coverPageInfoDataTable = null;
m_PracticeTotalsDataTable = null;
m_TotalsTypeDataTable = null;
m_SectionDataDataTable = null;
m_AgedAccountsDataTable = null;
SchedManagementTable = null;
DataAveDailyProdTable = null;
ChartHeadersTable = null;
CollectionsTable = null;
ContCareTable = null;
m_mainInfoTable = null;
// The ratios start at 0 and keep that value when FillARRatios skips a zero production total.
MTD_prevARBalanceRatio = 0;
MTD_ActualARBalanceRatio = 0;
// Recommendation subtitles are numbered from 1.
m_currentSubTitleNumber = 1;
m_DataSet = new KeyPerformanceDataSet();
m_coverpageDataset = new CoverPageDataSet();
m_recommendationsDataSet = new RecommendationsDataSet();
m_ic = new System.Drawing.ImageConverter();
// A white bitmap the same size as the first resource image. Using it as the blank flag gives every
// flag cell the same pixel size. The Graphics object is disposed right after filling.
m_blankImage = new System.Drawing.Bitmap( Resource1.Image1.Width, Resource1.Image1.Height );
Graphics tmpBlank1 = Graphics.FromImage( m_blankImage );
tmpBlank1.FillRectangle( new SolidBrush( Color.White ), 0, 0, m_blankImage.Width, m_blankImage.Height );
tmpBlank1.Dispose();
// A second bitmap of the same size, filled with RGB 230,230,230. Rows assign it where the cell
// should show grey instead of the blank white image. Both the Graphics object and the brush are
// disposed after use.
m_greyImage = new System.Drawing.Bitmap( Resource1.Image1.Width, Resource1.Image1.Height );
Graphics tmpBlank = Graphics.FromImage( m_greyImage );
SolidBrush tmpBrush = new SolidBrush( Color.FromArgb( 230, 230, 230 ) );
tmpBlank.FillRectangle( tmpBrush, 0, 0, m_greyImage.Width, m_greyImage.Height );
tmpBlank.Dispose();
tmpBrush.Dispose();
// Twelve slots: the generated images sit at 0 and 11 and the resources in between. Any
// EVarianceIcon value used for indexing must therefore stay within 0 to 11, or the lookup throws.
m_varianceIconArray = new System.Drawing.Image[12];
m_varianceIconArray[0] = m_blankImage;
m_varianceIconArray[1] = Resource1.Image1;
m_varianceIconArray[2] = Resource1.Image2;
m_varianceIconArray[3] = Resource1.Image3;
m_varianceIconArray[4] = Resource1.Image4;
m_varianceIconArray[5] = Resource1.Image5;
m_varianceIconArray[6] = Resource1.Image6;
m_varianceIconArray[7] = Resource1.Image7;
m_varianceIconArray[8] = Resource1.Image8;
m_varianceIconArray[9] = Resource1.Image9;
m_varianceIconArray[10] = Resource1.Image10;
m_varianceIconArray[11] = m_greyImage;
// Eleven footnote flags, all false at first. FormatRecommendations never reads index 0.
m_footnoteFlags = new bool[11];
m_engine = new XLMGenerator();
// Both benchmark files are read from the database folder. A practice-specific file is used when it
// exists; otherwise the matching Default file is loaded.
string tmpDatabasePath = RegFuncs.GetDatabasePath();
m_xmlProdDoc = new XmlDocument();
m_productionBenchmarks = new ProductionBenchmarks();
if( File.Exists( tmpDatabasePath + "\\ProdBenchmark.xml" ) ) {
m_xmlProdDoc.Load( tmpDatabasePath + "\\ProdBenchmark.xml" );
} else {
m_xmlProdDoc.Load( tmpDatabasePath + "\\DefaultProdBenchmark.xml" );
}
// The file is parsed into an XmlDocument first. Its InnerXml text is then handed to the generator,
// which returns an object that is cast to ProductionBenchmarks.
m_productionBenchmarks = (ProductionBenchmarks)m_engine.ToClass( typeof( ProductionBenchmarks ), m_xmlProdDoc.InnerXml );
m_xmlOtherDoc = new XmlDocument();
m_otherBenchmarks = new OtherBenchmarks();
// Same lookup for the other benchmarks. These later supply fixed low and high bounds that do not
// depend on the patient base.
if( File.Exists( tmpDatabasePath + "\\OtherBenchmark.xml" ) ) {
m_xmlOtherDoc.Load( tmpDatabasePath + "\\OtherBenchmark.xml" );
} else {
m_xmlOtherDoc.Load( tmpDatabasePath + "\\DefaultOtherBenchmark.xml" );
}
m_otherBenchmarks = (OtherBenchmarks)m_engine.ToClass( typeof( OtherBenchmarks ), m_xmlOtherDoc.InnerXml );
// Previous, current and next month labels for the chart rows, taken from the date fields of
// DatabaseData.
m_lastMonth = DateUtilities.DateToString( m_databaseData.m_firstDayOfPreviousMonth, "MMM yy" );
m_thisMonth = DateUtilities.DateToString( m_databaseData.m_asOfDate, "MMM yy" );
m_nextMonth = DateUtilities.DateToString( m_databaseData.m_firstDayOfNextMonth, "MMM yy" );
}
/// <summary>
/// Clears and disposes the cover page dataset and the main dataset, then drops the provider and
/// database references. After this call Data_Set returns null and none of the formatting methods
/// can run. The recommendations dataset is not touched.
/// </summary>
public void ClearMemory() {
if( m_coverpageDataset != null ) {
m_coverpageDataset.Clear();
m_coverpageDataset.Dispose();
}
m_DataSet.Clear();
m_DataSet.Dispose();
m_DataSet = null;
m_allProviders = null;
m_databaseData = null;
}
/// <summary>
/// Exposes the main report DataSet. It holds rows only after FormatData has run.
/// </summary>
public DataSet Data_Set {
get { return m_DataSet; }
}
/// <summary>
/// Exposes the cover page DataSet, filled by FormatCoverPage.
/// </summary>
public DataSet CoverpageDataset {
get { return m_coverpageDataset; }
}
/// <summary>
/// Exposes the recommendation tree. It stays empty when no footnote flag was set.
/// </summary>
public DataSet RecommendationsDataSet {
get { return m_recommendationsDataSet; }
}
/// <summary>
/// Must run before FormatData. It computes MTD_prevARBalanceRatio and MTD_ActualARBalanceRatio,
/// which FormatCollectionsTotals and FormatCollectionsGraph read without checking whether they were
/// set.
/// </summary>
public void GatherData() {
FillARRatios();
}
/// <summary>
/// Builds the single CoverPageInfo row: print and as-of dates, practice address, production and
/// year basis, wrapped provider lists, billing types, delivery options, and the included sections,
/// details and graphs. Any exception is written to the console and swallowed. Because the row is
/// added only at the very end, a failure leaves the table with no cover row.
/// </summary>
private void FormatCoverPage() {
Graphics tmpGraphics = null;
Font tmpFont = null;
try {
int tmpCnt = 0;
KPIOption tmpFilter = m_databaseData.m_filterOptions;
m_coverPageInfoDataTable = m_coverpageDataset.Tables[ "CoverPageInfo" ];
int lineWidth = 0;
// This Graphics object over the blank bitmap only measures text widths. The finally block disposes
// it and the font whether or not an exception occurred.
tmpGraphics = Graphics.FromImage( m_blankImage );
tmpFont = new Font( "Arial", 8.0f, FontStyle.Regular );
// The measured width of this fixed sample text in 8 point Arial sets the maximum width of each
// wrapped line in the provider and continuing care type lists.
lineWidth = GetLineSize( tmpGraphics, tmpFont, "All (PROHY, BITEWINGS, ORTHO, PANOREX, PERIO, SCREENING, FMX, ANOTHER, ABCD)" );
DataRow tmpRow = m_coverPageInfoDataTable.NewRow();
string tmpString = string.Empty;
string nextStr = string.Empty;
int lineCnt = 0, linePos = 0;
string[] tmpStrings = new string[5];
DateTime printDate = DateTime.Today;
// The same printed and as-of text goes into both the ReportDate and AsOfDate columns.
tmpString = "Printed " + DateUtilities.DateToString( printDate, "MM/dd/yyyy" ) + " for information as of " + DateUtilities.DateToString( m_databaseData.m_asOfDate, "MM/dd/yyyy" );
tmpRow [ "ReportDate" ] = tmpString;
tmpRow [ "AsOfDate" ] = tmpString;
tmpRow [ "PracticeName" ] = m_databaseData.m_practiceRec.Title;
tmpString = m_databaseData.m_practiceRec.Street;
tmpRow [ "PracticeAddressPhone" ] = tmpString;
tmpRow [ "PracticeAddress2" ] = m_databaseData.m_practiceRec.Street2;
// City, state and zip are joined into one line that ends with a newline character.
tmpString = m_databaseData.m_practiceRec.City + ", " + m_databaseData.m_practiceRec.State + " " + m_databaseData.m_practiceRec.Zip + "\n";
tmpRow [ "PracticeCity" ] = tmpString;
tmpRow [ "PracticePhone" ] = m_databaseData.m_practiceRec.Phone;
tmpString = string.Empty;
// The production basis is shown as Entry Date or Procedure Date, depending on the filter option.
if( tmpFilter.ByEntryDate ) {
tmpString += "Entry Date";
} else {
tmpString += "Procedure Date";
}
tmpRow [ "ProductionBy" ] = tmpString;
tmpString = string.Empty;
// The year basis label is followed by the month and year of m_firstDayOfYear, the start of the
// year-to-date period.
if( tmpFilter.ByFiscalYear ) {
tmpString += "Fiscal Year";
} else {
tmpString += "Calendar Year";
}
tmpString += " beginning ";
tmpString += DateUtilities.DateToString( m_databaseData.m_firstDayOfYear, "MMMM yyyy" );
tmpRow [ "YTDCalcBy" ] = tmpString;
// tmpStrings collects up to four wrapped lines. It is cleared before each list so that lines from
// the previous list do not carry over.
for( tmpCnt = 0; tmpCnt < tmpStrings.Length; tmpCnt++ ) {
tmpStrings[ tmpCnt ] = string.Empty;
}
tmpCnt = 0;
lineCnt = 0;
linePos = 0;
tmpString = string.Empty;
// With AllDentists set, the list is wrapped in "All (" and ")". Even so, only the IDs that
// IsDentistSelected accepts are written.
if( tmpFilter.AllDentists ) {
tmpString += "All (";
}
// Greedy wrap: before an ID is appended, the pending text plus that ID is measured. If the result
// would be wider than lineWidth, the pending text, which ends with its comma, is flushed to the
// current line, and the ID starts the next line's pending text.
for( tmpCnt = 0; tmpCnt < tmpFilter.AllDentistIDs.Count; tmpCnt++ ) {
if( tmpFilter.IsDentistSelected( tmpFilter.AllDentistIDs[ tmpCnt ] ) ) {
// lineCnt counts the IDs already written, so the separator goes before every ID except the first.
if( lineCnt > 0 ) {
tmpString += ", ";
}
// Example: the pending text is "All (A, B, " and adding C measures wider than lineWidth. Then "All
// (A, B, " is moved to the current line, the pending text becomes C, and linePos moves to the next
// line.
if( lineWidth < GetLineSize( tmpGraphics, tmpFont, tmpString + tmpFilter.AllDentistIDs[ tmpCnt ] ) ) {
tmpStrings[ linePos ] = tmpStrings[ linePos ] + tmpString;
tmpString = string.Empty;
// linePos stops at 3. Once the fourth line is reached, every later flush is appended to that same
// line, so a long list overflows there instead of running past the array.
if( linePos < 3 ) {
linePos++;
}
}
tmpString += tmpFilter.AllDentistIDs[ tmpCnt ];
lineCnt++;
}
}
if( tmpFilter.AllDentists ) {
tmpString += ")";
}
// The last pending text, including the closing parenthesis, is appended to whichever line linePos
// points at.
tmpStrings[ linePos ] = tmpStrings[ linePos ] + tmpString;
// The first SelectedDentists column is left empty and the wrapped lines go to columns 2 to 5. The
// fifth tmpStrings slot is never used by the provider lists.
tmpRow [ "SelectedDentists" ] = string.Empty;
tmpRow [ "SelectedDentists2" ] = tmpStrings[ 0 ];
tmpRow [ "SelectedDentists3" ] = tmpStrings[ 1 ];
tmpRow [ "SelectedDentists4" ] = tmpStrings[ 2 ];
tmpRow [ "SelectedDentists5" ] = tmpStrings[ 3 ];
for( tmpCnt = 0; tmpCnt < tmpStrings.Length; tmpCnt++ ) {
tmpStrings[ tmpCnt ] = string.Empty;
}
tmpCnt = 0;
linePos = 0;
lineCnt = 0;
tmpString = string.Empty;
// The hygienist list is built with the same measure-and-flush wrapping and the same four-line
// limit as the dentist list.
if( tmpFilter.AllHygienists ) {
tmpString += "All ";
tmpString += "(";
}
for( tmpCnt = 0; tmpCnt < tmpFilter.AllHygienistIDs.Count; tmpCnt++ ) {
if( tmpFilter.IsHygienistSelected( tmpFilter.AllHygienistIDs[ tmpCnt ] ) ) {
if( lineCnt > 0 ) {
tmpString += ", ";
}
if( lineWidth < GetLineSize( tmpGraphics, tmpFont, tmpString + tmpFilter.AllHygienistIDs[ tmpCnt ] ) ) {
tmpStrings[ linePos ] = tmpStrings[ linePos ] + tmpString;
tmpString = string.Empty;
if( linePos < 3 ) {
linePos++;
}
}
tmpString += tmpFilter.AllHygienistIDs[ tmpCnt ];
lineCnt++;
}
}
if( tmpFilter.AllHygienists ) {
tmpString += ")";
}
// Closes the hygienist list the same way, adding the pending text to the current line.
tmpStrings[ linePos ] = tmpStrings[ linePos ] + tmpString;
tmpRow [ "SelectedHygienists" ] = string.Empty;
tmpRow [ "SelectedHygienists2" ] = tmpStrings[ 0 ];
tmpRow [ "SelectedHygienists3" ] = tmpStrings[ 1 ];
tmpRow [ "SelectedHygienists4" ] = tmpStrings[ 2 ];
tmpRow [ "SelectedHygienists5" ] = tmpStrings[ 3 ];
for( tmpCnt = 0; tmpCnt < tmpStrings.Length; tmpCnt++ ) {
tmpStrings[ tmpCnt ] = string.Empty;
}
tmpCnt = 0;
tmpString = string.Empty;
// Billing types are joined on one line without measuring. When AllBillingTypes is set, every ID
// appears inside "All (" and ")". Otherwise only the selected IDs are listed, with no parentheses.
if( tmpFilter.AllBillingTypes ) {
tmpString += "All ";
tmpString += "(";
for( tmpCnt = 0; tmpCnt < tmpFilter.AllBillingTypeIDs.Count; tmpCnt++ ) {
if( tmpCnt > 0 ) {
tmpString += ", ";
}
tmpString += tmpFilter.AllBillingTypeIDs[ tmpCnt ].ToString();
}
tmpString += ")";
} else {
for( tmpCnt = 0; tmpCnt < tmpFilter.BillingTypesSelected.Count; tmpCnt++ ) {
if( tmpCnt > 0 ) {
tmpString += ", ";
}
tmpString += tmpFilter.BillingTypesSelected[ tmpCnt ].ToString();
}
}
tmpRow [ "BillingTypes" ] = string.Empty;
tmpRow [ "BillingTypes2" ] = tmpString;
tmpString = string.Empty;
// The number of copies is written as text.
tmpString += tmpFilter.NumberOfCopies.ToString();
tmpRow [ "NumCopies" ] = tmpString;
tmpString = string.Empty;
// The footnotes option is shown as Yes or No. FormatMainInfo shows the recommendations only when
// this option is on.
if( tmpFilter.IncludeFootnotes ) {
tmpString += "Yes";
} else {
tmpString += "No";
}
tmpRow [ "IncludeFootnotes" ] = tmpString;
tmpString = "Send To Document Center: ";
if( tmpFilter.SendToDocumentCenter ) {
tmpString += "Yes";
} else {
tmpString += "No";
}
tmpRow [ "SendToDocCenter" ] = tmpString;
tmpString = string.Empty;
nextStr = string.Empty;
// When e-mail delivery is on, the answer column says "Yes. " and the addresses go into the second
// column. When it is off, the second column is empty.
if( tmpFilter.SendToEmail ) {
tmpString += "Yes. ";
nextStr += tmpFilter.EmailAddresses;
} else {
tmpString += "No";
}
tmpRow [ "SendToEMail" ] = tmpString;
tmpRow [ "SendToEMail2" ] = nextStr;
tmpString = string.Empty;
// FormatSelectionString puts a newline before Schedule Management only when all five sections are
// chosen. Splitting at the last newline then puts the first four names in IncludeSections and
// Schedule Management in IncludeSections2. Otherwise the whole text stays in the first column and
// the second keeps the empty string from the earlier reset.
tmpString += FormatSelectionString( tmpFilter.Production, tmpFilter.Collections, tmpFilter.NewPatAnalysis, tmpFilter.ContinuingCare, tmpFilter.ScheduleManagement );
tmpCnt = tmpString.LastIndexOf( '\n' );
if( tmpCnt > 0 ) {
tmpStrings[ 0 ] = tmpString.Substring( 0, tmpCnt );
// The second part's length is the full length minus the first part and the one newline character,
// which is everything after the newline.
tmpStrings[ 1 ] = tmpString.Substring( tmpCnt + 1, tmpString.Length - tmpStrings[ 0 ].Length - 1 );
} else {
tmpStrings[ 0 ] = tmpString;
}
tmpRow [ "IncludeSections" ] = tmpStrings[ 0 ];
tmpRow [ "IncludeSections2" ] = tmpStrings[ 1 ];
for( tmpCnt = 0; tmpCnt < tmpStrings.Length; tmpCnt++ ) {
tmpStrings[ tmpCnt ] = string.Empty;
}
tmpCnt = 0;
tmpString = string.Empty;
// The detail options reuse FormatSelectionString, with false passed for the slots that have no
// detail option. Dentists can therefore list only Production, New Patient Analysis and Schedule
// Management, and hygienists only Production and Schedule Management. Fewer than five items never
// produce a newline, so no split is needed.
tmpString += FormatSelectionString( tmpFilter.IncludeProdDentDetail, false, tmpFilter.IncludePatAnalysisDetail, false, tmpFilter.Include_SM_DentistDetail );
tmpRow [ "DentistDetail" ] = tmpString;
tmpString = string.Empty;
tmpString += FormatSelectionString( tmpFilter.IncludeProdHygDetail, false, false, false, tmpFilter.Include_SM_HygientistDetail );
tmpRow [ "HygienistDetail" ] = tmpString;
for( tmpCnt = 0; tmpCnt < tmpStrings.Length; tmpCnt++ ) {
tmpStrings[ tmpCnt ] = string.Empty;
}
tmpString = string.Empty;
// Graph options cover all five sections, so they can produce the newline. They are split into
// IncludeGraphs and IncludeGraphs2 the same way as the section list.
tmpString += FormatSelectionString( tmpFilter.IncludeProdGraphs, tmpFilter.IncludeCollectionsGraphs, tmpFilter.IncludePatAnalysisGraphs, tmpFilter.IncludeContinuingCareGraphs, tmpFilter.Include_SM_Graphs );
tmpCnt = tmpString.LastIndexOf( '\n' );
if( tmpCnt > 0 ) {
tmpStrings[ 0 ] = tmpString.Substring( 0, tmpCnt );
tmpStrings[ 1 ] = tmpString.Substring( tmpCnt + 1, tmpString.Length - tmpStrings[ 0 ].Length - 1 );
} else {
tmpStrings[ 0 ] = tmpString;
}
tmpRow [ "IncludeGraphs" ] = tmpStrings[ 0 ];
tmpRow [ "IncludeGraphs2" ] = tmpStrings[ 1 ];
for( tmpCnt = 0; tmpCnt < tmpStrings.Length; tmpCnt++ ) {
tmpStrings[ tmpCnt ] = string.Empty;
}
tmpCnt = 0;
linePos = 0;
// Continuing care types are listed only when that section is included. They wrap like the provider
// lists, but linePos stops at 1, so there are at most two lines and any overflow stays on the
// second.
if( tmpFilter.ContinuingCare ) {
List<string> tmpList = null;
tmpString = "Selected Continuing Care Types:";
nextStr = string.Empty;
// With all types selected, the full list is wrapped in "All (" and ")". Otherwise only the
// selected types are written.
if( tmpFilter.AllContinuingCareTypes ) {
nextStr += "All (";
tmpList = tmpFilter.AllContinuingCareTypesStrings;
} else {
tmpList = new List<string>( tmpFilter.ContinuingCareTypesSelectedStrings );
}
foreach( var tmpItem in tmpList ) {
// tmpCnt was reset to 0 above and counts the items written, so the comma goes before every item
// except the first.
if( tmpCnt != 0 ) {
nextStr += ", ";
}
if( lineWidth < GetLineSize( tmpGraphics, tmpFont, nextStr + tmpItem ) ) {
tmpStrings[ linePos ] = tmpStrings[ linePos ] + nextStr;
nextStr = string.Empty;
if( linePos < 1 ) {
linePos++;
}
}
nextStr += tmpItem;
tmpCnt++;
}
// Only the All form is closed with a parenthesis. The final pending text is then appended to the
// current line.
if( tmpFilter.AllContinuingCareTypes ) {
nextStr += ")";
}
tmpStrings[ linePos ] = tmpStrings[ linePos ] + nextStr;
} else {
// When the continuing care section is excluded, the label is a single space and both type lines
// stay empty.
tmpString = " ";
nextStr = string.Empty;
}
tmpRow [ "ContCareTypes" ] = tmpString;
tmpRow [ "ContCareTypes2" ] = tmpStrings[ 0 ];
tmpRow [ "ContCareTypes3" ] = tmpStrings[ 1 ];
// The cover page is always marked as included, and the second detail columns are always left
// empty.
tmpRow [ "IncludeCoverPage" ] = 1;
tmpRow [ "DentistDetail2" ] = string.Empty;
tmpRow [ "HygienistDetail2" ] = string.Empty;
// The row is added only once every column has been set, so an exception anywhere above leaves the
// table unchanged.
m_coverPageInfoDataTable.Rows.Add( tmpRow );
} catch( Exception e ) {
System.Console.WriteLine( "error creating coverpage" + e.Message );
} finally {
if( tmpGraphics != null ) {
tmpGraphics.Dispose();
}
if( tmpFont != null ) {
tmpFont.Dispose();
}
}
}
/// <summary>
/// Returns the MeasureString width of the text in the given font, truncated to an int. For example,
/// a width of 312.8 becomes 312. The wrapping code compares this value with lineWidth.
/// </summary>
private int GetLineSize( Graphics tmpGraphics, Font tmpFont, string lineToMeasure ) {
return (int)( tmpGraphics.MeasureString( lineToMeasure, tmpFont ).Width );
}
/// <summary>
/// Joins the names of the chosen items in a fixed order. totalCount starts as the number chosen and
/// goes down as each name is written, so no comma follows the last name in the first four slots.
/// Schedule Management, when chosen, always comes last. With nothing chosen the result is empty.
/// </summary>
private string FormatSelectionString( bool production, bool collections, bool newPatAnalysis, bool continuingCare, bool scheduleManagement ) {
string tmpString = string.Empty;
int totalCount = 0;
if( production ) {
totalCount++;
}
if( collections ) {
totalCount++;
}
if( newPatAnalysis ) {
totalCount++;
}
if( continuingCare ) {
totalCount++;
}
if( scheduleManagement ) {
totalCount++;
}
// The original count is kept because totalCount is used up by the code below. Only the all-five
// case inserts the newline, which callers use to split the text into two columns.
int tmpTotalCount = totalCount;
if( production ) {
tmpString += "Production";
totalCount--;
if( totalCount > 0 ) {
tmpString += ", ";
}
}
if( collections ) {
tmpString += "Collections";
totalCount--;
if( totalCount > 0 ) {
tmpString += ", ";
}
}
if( newPatAnalysis ) {
tmpString += "New Patient Analysis";
totalCount--;
if( totalCount > 0 ) {
tmpString += ", ";
}
}
if( continuingCare ) {
tmpString += "Continuing Care";
totalCount--;
if( totalCount > 0 ) {
tmpString += ", ";
}
}
if( scheduleManagement ) {
// Example: with all five chosen, the result is "Production, Collections, New Patient Analysis,
// Continuing Care, " followed by a newline and "Schedule Management". With only Production and
// Schedule Management chosen, it is "Production, Schedule Management" on one line.
if( tmpTotalCount == 5 ) {
tmpString += "\n";
}
tmpString += "Schedule Management";
}
return tmpString;
}
/// <summary>
/// Writes the four production blocks, each under its own TotalsType key taken in turn, and returns
/// the next unused key. Starting from 1, the blocks use keys 1, 2, 3 and 4, and the method returns
/// 5. Only the practice totals block also writes the PRODUCTION section header row.
/// </summary>
private int FormatProductionTotals( int totTypeKey, EOuterSectionKey OuterSectionKey ) {
int tmpKey = totTypeKey;
FormatProductionPracticeTotals( m_sectionNames[ 0 ], tmpKey++, OuterSectionKey );
FormatProductionDentistTotals( tmpKey++, OuterSectionKey );
FormatProductionHygienistTotals( tmpKey++, OuterSectionKey );
FormatProductionCaseAcceptanceTotals( tmpKey++, OuterSectionKey );
return tmpKey;
}
/// <summary>
/// Adds a Case Acceptance Totals block with two rows. Diagnosed treatment shows amounts only, with
/// blank flags. Accepted treatment compares its acceptance percentage with the benchmark midpoint
/// for the month and for the year. A negative result sets the case acceptance footnote and shows
/// its icon; otherwise the grey image is shown.
/// </summary>
private void FormatProductionCaseAcceptanceTotals( int TotalsTypeKey, EOuterSectionKey OuterSectionKey ) {
AddTotalsType( TotalsTypeKey, "Case Acceptance Totals", (int)OuterSectionKey );
RowData tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = TotalsTypeKey;
tmpRowData.Name = "Amount of Treatment Diagnosed";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_allProviders.ProductionData.MTD_prevTotalAmountOfTxDiagnosed, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_allProviders.ProductionData.MTD_totalAmountOfTxDiagnosed, true );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_allProviders.ProductionData.YTD_totalAmountOfTxDiagnosed, true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = TotalsTypeKey;
tmpRowData.Name = "Amount of Treatment Accepted";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_allProviders.ProductionData.MTD_prevTotalAmountOfTxAccepted, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_allProviders.ProductionData.MTD_totalAmountOfTxAccepted, true );
// Production benchmarks take the active patient base as a decimal plus a multiplier: 1 for the
// month columns, and m_databaseData.YTD_Multiplier for the year columns here. The Range methods
// return display text, while Begin and End return the numbers used for the variance.
string tmpBenchmark = GetBenchMarkString( m_productionBenchmarks.GetTx_AcceptedBeginRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ),
m_productionBenchmarks.GetTx_AcceptedEndRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ) );
tmpRowData.BenchMark = tmpBenchmark;
// With usePercent true, the benchmark midpoint is scaled by 100 and compared with the acceptance
// percentage, giving a variance in whole percentage points.
tmpRowData.Variance = GetVarianceString( (decimal)m_allProviders.ProductionData.MTD_totalAmountOfTxAccepted_percent,
m_productionBenchmarks.GetTx_AcceptedBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetTx_AcceptedEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), true );
// The same arguments are passed again to GetVarianceValue, so the sign of the numeric variance,
// not the formatted string, decides whether the row is flagged.
if( GetVarianceValue( (decimal)m_allProviders.ProductionData.MTD_totalAmountOfTxAccepted_percent,
m_productionBenchmarks.GetTx_AcceptedBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetTx_AcceptedEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), true, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.CaseAcceptanceOrNPitIsLow ] = true;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.CaseAcceptanceOrNPitIsLow ];
} else {
tmpRowData.FlagIcon = m_greyImage;
}
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_allProviders.ProductionData.YTD_totalAmountOfTxAccepted, true );
tmpBenchmark = GetBenchMarkString( m_productionBenchmarks.GetTx_AcceptedBeginRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ),
m_productionBenchmarks.GetTx_AcceptedEndRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ) );
tmpRowData.YTD_BenchMark = tmpBenchmark;
tmpRowData.YTD_Variance = GetVarianceString( (decimal)m_allProviders.ProductionData.YTD_totalAmountOfTxAccepted_percent,
m_productionBenchmarks.GetTx_AcceptedBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ), m_productionBenchmarks.GetTx_AcceptedEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ), true );
// The percentage columns show the stored values as they are, followed by a percent sign.
tmpRowData.PrevActualPercent = m_allProviders.ProductionData.MTD_prevTotalAmountOfTxAccepted_percent.ToString() + "%";
tmpRowData.ActualPercent = m_allProviders.ProductionData.MTD_totalAmountOfTxAccepted_percent.ToString() + "%";
tmpRowData.YTD_percent = m_allProviders.ProductionData.YTD_totalAmountOfTxAccepted_percent.ToString() + "%";
tmpRowData.TotalID = 0;
if( GetVarianceValue( (decimal)m_allProviders.ProductionData.YTD_totalAmountOfTxAccepted_percent,
m_productionBenchmarks.GetTx_AcceptedBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ), m_productionBenchmarks.GetTx_AcceptedEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ), true, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.CaseAcceptanceOrNPitIsLow ] = true;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.CaseAcceptanceOrNPitIsLow ];
} else {
tmpRowData.YTD_FlagIcon = m_greyImage;
}
// The accepted row is italic, while the diagnosed row above is plain right-justified.
tmpRowData.RowType = ERowColumnType.RightJustifiedItalic;
AddTotPracRow( tmpRowData );
}
/// <summary>
/// Adds the Dentist Totals block: production, production days, average daily production, average
/// hourly production and unfilled hours. After the first add, one RowData object is reused. This
/// works because AddTotPracRow copies each field into a new DataRow, and every copied field except
/// MTD_Next and MTD_Percent, which this method never sets, is assigned again before each later add.
/// </summary>
private void FormatProductionDentistTotals( int TotalsTypeKey, EOuterSectionKey OuterSectionKey ) {
AddTotalsType( TotalsTypeKey, "Dentist Totals", (int)OuterSectionKey );
RowData tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = TotalsTypeKey;
tmpRowData.Name = "Dentist Production";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_allProviders.ProductionData.MTD_prevTotalDentistProduction, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_allProviders.ProductionData.MTD_totalDentistProduction, true );
string tmpBenchmark = GetBenchMarkString( m_productionBenchmarks.GetDentistTotalProductionBeginRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ),
m_productionBenchmarks.GetDentistTotalProductionEndRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ) );
tmpRowData.BenchMark = tmpBenchmark;
tmpRowData.Variance = GetVarianceString( (decimal)m_allProviders.ProductionData.MTD_totalDentistProduction_percent,
m_productionBenchmarks.GetDentistTotalProductionBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetDentistTotalProductionEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), true );
// A negative month variance sets the dentist production footnote and shows its icon. Otherwise the
// blank icon is shown.
if( GetVarianceValue( (decimal)m_allProviders.ProductionData.MTD_totalDentistProduction_percent,
m_productionBenchmarks.GetDentistTotalProductionBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetDentistTotalProductionEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), true, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfTotalOfficeDrProductionIsDown ] = true;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfTotalOfficeDrProductionIsDown ];
} else {
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_allProviders.ProductionData.YTD_totalDentistProduction, true );
tmpBenchmark = GetBenchMarkString( m_productionBenchmarks.GetDentistTotalProductionBeginRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ),
m_productionBenchmarks.GetDentistTotalProductionEndRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ) );
tmpRowData.YTD_BenchMark = tmpBenchmark;
tmpRowData.YTD_Variance = GetVarianceString( (decimal)m_allProviders.ProductionData.YTD_totalDentistProduction_percent,
m_productionBenchmarks.GetDentistTotalProductionBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ), m_productionBenchmarks.GetDentistTotalProductionEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ), true );
tmpRowData.PrevActualPercent = m_allProviders.ProductionData.MTD_prevTotalDentistProduction_percent.ToString() + "%";
tmpRowData.ActualPercent = m_allProviders.ProductionData.MTD_totalDentistProduction_percent.ToString() + "%";
tmpRowData.YTD_percent = m_allProviders.ProductionData.YTD_totalDentistProduction_percent.ToString() + "%";
tmpRowData.TotalID = 0;
if( GetVarianceValue( (decimal)m_allProviders.ProductionData.YTD_totalDentistProduction_percent,
m_productionBenchmarks.GetDentistTotalProductionBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ), m_productionBenchmarks.GetDentistTotalProductionEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ), true, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfTotalOfficeDrProductionIsDown ] = true;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfTotalOfficeDrProductionIsDown ];
} else {
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.RowType = ERowColumnType.RightJustifiedItalic;
AddTotPracRow( tmpRowData );
// tmpRowData is not replaced here. The assignments below overwrite the fields of the row that was
// just copied into the table.
tmpRowData.TotalsTypeKey = TotalsTypeKey;
tmpRowData.Name = "# of Dentist Production Days";
// Day counts go through the same money formatter as the amounts.
tmpRowData.PrevActual = Utilities.GetMoneyString( m_allProviders.MTD_prevTotalDentistAvailableDays, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_allProviders.MTD_totalDentistAvailableDays, true );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_allProviders.YTD_totalDentistAvailableDays, true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_greyImage;
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_greyImage;
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = TotalsTypeKey;
tmpRowData.Name = "Dentist Average Daily Production";
// The average daily values come from AllProviders as strings. They are shown as they are and
// parsed only to compute the variance.
tmpRowData.PrevActual = m_allProviders.MTD_prevTotalDentistAverageDailyProduction;
tmpRowData.Actual = m_allProviders.MTD_totalDentistAverageDailyProduction;
tmpBenchmark = GetBenchMarkString( m_productionBenchmarks.GetDentistAveDailyBeginRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ),
m_productionBenchmarks.GetDentistAveDailyEndRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ) );
tmpRowData.BenchMark = tmpBenchmark;
decimal MTD_totalDentistAverageDailyProductionValue = 0;
// With fewer than 0.1 available days, the variance is measured from 0 and the average string is
// not parsed. Otherwise decimal.Parse reads it, and it throws if the text is not a number.
if( m_allProviders.MTD_totalDentistAvailableDays < .1M ) {
MTD_totalDentistAverageDailyProductionValue = 0;
} else {
MTD_totalDentistAverageDailyProductionValue = decimal.Parse( m_allProviders.MTD_totalDentistAverageDailyProduction );
}
// decimals 2 rounds the benchmark midpoint to two places before subtracting, and with usePercent
// false the variance is a money difference. Example: bounds of 2,000 and 2,600 give a midpoint of
// 2,300, and an average of 2,150.50 gives -149.50, which sets the dentist production footnote.
tmpRowData.Variance = GetVarianceString( MTD_totalDentistAverageDailyProductionValue,
m_productionBenchmarks.GetDentistAveDailyBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetDentistAveDailyEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), false, 2 );
if( GetVarianceValue( MTD_totalDentistAverageDailyProductionValue,
m_productionBenchmarks.GetDentistAveDailyBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetDentistAveDailyEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), false, 2 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfTotalOfficeDrProductionIsDown ] = true;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfTotalOfficeDrProductionIsDown ];
} else {
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.YTD_Actual = m_allProviders.YTD_totalDentistAverageDailyProduction;
tmpBenchmark = GetBenchMarkString( m_productionBenchmarks.GetDentistAveDailyBeginRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ),
m_productionBenchmarks.GetDentistAveDailyEndRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ) );
tmpRowData.YTD_BenchMark = tmpBenchmark;
decimal YTD_totalDentistAverageDailyProductionValue = 0;
// The year-to-date average uses the same guard, based on the year-to-date available days.
if( m_allProviders.YTD_totalDentistAvailableDays < .1M ) {
YTD_totalDentistAverageDailyProductionValue = 0;
} else {
YTD_totalDentistAverageDailyProductionValue = decimal.Parse( m_allProviders.YTD_totalDentistAverageDailyProduction );
}
tmpRowData.YTD_Variance = GetVarianceString( YTD_totalDentistAverageDailyProductionValue,
m_productionBenchmarks.GetDentistAveDailyBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetDentistAveDailyEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), false, 2 );
if( GetVarianceValue( YTD_totalDentistAverageDailyProductionValue,
m_productionBenchmarks.GetDentistAveDailyBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetDentistAveDailyEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), false, 2 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfTotalOfficeDrProductionIsDown ] = true;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfTotalOfficeDrProductionIsDown ];
} else {
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.TotalID = 0;
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
// Hourly production and unfilled hours are shown without a benchmark. Their flags are fixed at
// grey for the hourly row and blank for the unfilled hours row.
tmpRowData.TotalsTypeKey = TotalsTypeKey;
tmpRowData.Name = "Dentist Average Hourly Production";
tmpRowData.PrevActual = m_allProviders.MTD_prevTotalDentistAverageHourlyProductionString;
tmpRowData.Actual = m_allProviders.MTD_totalDentistAverageHourlyProductionString;
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = m_allProviders.YTD_totalDentistAverageHourlyProductionString;
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_greyImage;
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_greyImage;
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = TotalsTypeKey;
tmpRowData.Name = "Dentist Unfilled Hours";
tmpRowData.PrevActual = m_allProviders.MTD_prevTotalDentistUnfilledHoursString;
tmpRowData.Actual = m_allProviders.MTD_totalDentistUnfilledHoursString;
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = m_allProviders.YTD_totalDentistUnfilledHoursString;
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
}
/// <summary>
/// Adds the Hygienist Totals block, which mirrors the dentist block and uses the hygienist
/// production figures and the hygiene footnote. One RowData object is again reused after the first
/// add.
/// </summary>
private void FormatProductionHygienistTotals( int TotalsTypeKey, EOuterSectionKey OuterSectionKey ) {
AddTotalsType( TotalsTypeKey, "Hygienist Totals", (int)OuterSectionKey );
RowData tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = TotalsTypeKey;
tmpRowData.Name = "Hygienist Production";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_allProviders.ProductionData.MTD_prevTotalHygienistProduction, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_allProviders.ProductionData.MTD_totalHygienistProduction, true );
string tmpBenchmark = GetBenchMarkString( m_productionBenchmarks.GetHygienistTotalProductionBeginRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ),
m_productionBenchmarks.GetHygienistTotalProductionEndRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ) );
tmpRowData.BenchMark = tmpBenchmark;
// Percentage variance against the hygienist production benchmark for the month. The year columns
// below use YTD_Multiplier.
tmpRowData.Variance = GetVarianceString( (decimal)m_allProviders.ProductionData.MTD_totalHygienistProduction_percent,
m_productionBenchmarks.GetHygienistTotalProductionBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetHygienistTotalProductionEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), true );
if( GetVarianceValue( (decimal)m_allProviders.ProductionData.MTD_totalHygienistProduction_percent,
m_productionBenchmarks.GetHygienistTotalProductionBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetHygienistTotalProductionEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), true, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfHygieneProductionIsDown ] = true;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfHygieneProductionIsDown ];
} else {
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_allProviders.ProductionData.YTD_totalHygienistProduction, true );
tmpBenchmark = GetBenchMarkString( m_productionBenchmarks.GetHygienistTotalProductionBeginRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ),
m_productionBenchmarks.GetHygienistTotalProductionEndRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ) );
tmpRowData.YTD_BenchMark = tmpBenchmark;
tmpRowData.YTD_Variance = GetVarianceString( (decimal)m_allProviders.ProductionData.YTD_totalHygienistProduction_percent,
m_productionBenchmarks.GetHygienistTotalProductionBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ), m_productionBenchmarks.GetHygienistTotalProductionEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ), true );
tmpRowData.PrevActualPercent = m_allProviders.ProductionData.MTD_prevTotalHygienistProduction_percent.ToString() + "%";
tmpRowData.ActualPercent = m_allProviders.ProductionData.MTD_totalHygienistProduction_percent.ToString() + "%";
tmpRowData.YTD_percent = m_allProviders.ProductionData.YTD_totalHygienistProduction_percent.ToString() + "%";
tmpRowData.TotalID = 0;
if( GetVarianceValue( (decimal)m_allProviders.ProductionData.YTD_totalHygienistProduction_percent,
m_productionBenchmarks.GetHygienistTotalProductionBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ), m_productionBenchmarks.GetHygienistTotalProductionEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ), true, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfHygieneProductionIsDown ] = true;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfHygieneProductionIsDown ];
} else {
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.RowType = ERowColumnType.RightJustifiedItalic;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = TotalsTypeKey;
tmpRowData.Name = "# of Hygienist Production Days";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_allProviders.MTD_prevTotalHygienistAvailableDays, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_allProviders.MTD_totalHygienistAvailableDays, true );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_allProviders.YTD_totalHygienistAvailableDays, true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_greyImage;
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_greyImage;
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = TotalsTypeKey;
tmpRowData.Name = "Hygienist Average Daily Production";
tmpRowData.PrevActual = m_allProviders.MTD_prevTotalHygienistAverageDailyProduction;
tmpRowData.Actual = m_allProviders.MTD_totalHygienistAverageDailyProduction;
tmpBenchmark = GetBenchMarkString( m_productionBenchmarks.GetHygienistAveDailyBeginRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ),
m_productionBenchmarks.GetHygienistAveDailyEndRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ) );
tmpRowData.BenchMark = tmpBenchmark;
decimal MTD_totalHygienistAverageDailyProductionValue = 0;
if( m_allProviders.MTD_totalHygienistAvailableDays < .1M ) {
MTD_totalHygienistAverageDailyProductionValue = 0;
} else {
MTD_totalHygienistAverageDailyProductionValue = decimal.Parse( m_allProviders.MTD_totalHygienistAverageDailyProduction );
}
// Unlike the dentist block, the hygienist average daily variance uses the four-argument overload,
// so the benchmark midpoint is rounded to whole units before subtracting.
tmpRowData.Variance = GetVarianceString( MTD_totalHygienistAverageDailyProductionValue,
m_productionBenchmarks.GetHygienistAveDailyBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetHygienistAveDailyEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), false );
if( GetVarianceValue( MTD_totalHygienistAverageDailyProductionValue,
m_productionBenchmarks.GetHygienistAveDailyBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetHygienistAveDailyEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), false, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfHygieneProductionIsDown ] = true;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfHygieneProductionIsDown ];
} else {
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.YTD_Actual = m_allProviders.YTD_totalHygienistAverageDailyProduction;
tmpBenchmark = GetBenchMarkString( m_productionBenchmarks.GetHygienistAveDailyBeginRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ),
m_productionBenchmarks.GetHygienistAveDailyEndRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ) );
tmpRowData.YTD_BenchMark = tmpBenchmark;
decimal YTD_totalHygienistAverageDailyProductionValue = 0;
// The year-to-date average is parsed only when there is at least 0.1 year-to-date available
// hygienist days; otherwise the variance is measured from 0.
if( m_allProviders.YTD_totalHygienistAvailableDays < .1M ) {
YTD_totalHygienistAverageDailyProductionValue = 0;
} else {
YTD_totalHygienistAverageDailyProductionValue = decimal.Parse( m_allProviders.YTD_totalHygienistAverageDailyProduction );
}
tmpRowData.YTD_Variance = GetVarianceString( YTD_totalHygienistAverageDailyProductionValue,
m_productionBenchmarks.GetHygienistAveDailyBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetHygienistAveDailyEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), false );
if( GetVarianceValue( YTD_totalHygienistAverageDailyProductionValue,
m_productionBenchmarks.GetHygienistAveDailyBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetHygienistAveDailyEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), false, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfHygieneProductionIsDown ] = true;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfHygieneProductionIsDown ];
} else {
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.TotalID = 0;
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = TotalsTypeKey;
tmpRowData.Name = "Hygienist Average Hourly Production";
tmpRowData.PrevActual = m_allProviders.MTD_prevTotalHygienistAverageHourlyProductionString;
tmpRowData.Actual = m_allProviders.MTD_totalHygienistAverageHourlyProductionString;
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = m_allProviders.YTD_totalHygienistAverageHourlyProductionString;
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_greyImage;
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_greyImage;
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = TotalsTypeKey;
tmpRowData.Name = "Hygienist Unfilled Hours";
tmpRowData.PrevActual = m_allProviders.MTD_prevTotalHygienistUnfilledHoursString;
tmpRowData.Actual = m_allProviders.MTD_totalHygienistUnfilledHoursString;
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = m_allProviders.YTD_totalHygienistUnfilledHoursString;
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
}
/// <summary>
/// Writes the PRODUCTION section header row and then the Practice Totals block: production,
/// adjustments, adjusted production, offsetting adjustments, provider days, average daily and
/// average hourly production. Production and the two averages are compared with benchmarks and set
/// the production-down footnote when they fall below the midpoint.
/// </summary>
private void FormatProductionPracticeTotals( string sectionName, int TotalsTypeKey, EOuterSectionKey OuterSectionKey ) {
SectionData sectionData = new SectionData();
sectionData.SectionKey = (int)OuterSectionKey;
// The section title reads "PRODUCTION as of" followed by the as-of date. The header row also
// carries the active patient base count and the column captions.
sectionData.SectionName = sectionName + " as of " + DateUtilities.DateToString( m_databaseData.m_asOfDate, "MM/dd/yyyy" );
sectionData.ActivePatBase = m_databaseData.m_numActivePatientBaseByLastVisit.ToString( "#,0" );
sectionData.MTDstring = string.Empty;
sectionData.YTDstring = string.Empty;
sectionData.SectionType = 0;
// The column captions are the previous month, "MTD" plus the current month, and "YTD" plus the
// as-of month. The benchmark and variance captions appear for both periods.
sectionData.PrevActual = DateUtilities.DateToString( m_databaseData.m_firstDayOfPreviousMonth, "MMM yy" );
sectionData.Actual = "MTD " + DateUtilities.DateToString( m_databaseData.m_firstDayOfThisMonth, "MMM yy" );
sectionData.Benchmark = "Benchmark";
sectionData.Variance = "Variance";
sectionData.YTDActual = "YTD " + DateUtilities.DateToString( m_databaseData.m_asOfDate, "MMM yy" );
sectionData.YTDBenchmark = "Benchmark";
sectionData.YTDVariance = "Variance";
AddSectionData( sectionData );
AddTotalsType( TotalsTypeKey, "Practice Totals", (int)OuterSectionKey );
RowData tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = TotalsTypeKey;
tmpRowData.Name = "Production";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_allProviders.ProductionData.MTD_prevTotalProduction, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_allProviders.ProductionData.MTD_totalProduction, true );
string tmpBenchmark = GetBenchMarkString( m_productionBenchmarks.GetPracticeTotalProductionBeginRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ),
m_productionBenchmarks.GetPracticeTotalProductionEndRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ) );
tmpRowData.BenchMark = tmpBenchmark;
// Total production is already a decimal, so it is passed directly with usePercent false, and the
// variance is an amount.
tmpRowData.Variance = GetVarianceString( m_allProviders.ProductionData.MTD_totalProduction,
m_productionBenchmarks.GetPracticeTotalProductionBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetPracticeTotalProductionEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), false );
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_allProviders.ProductionData.YTD_totalProduction, true );
tmpBenchmark = GetBenchMarkString( m_productionBenchmarks.GetPracticeTotalProductionBeginRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ),
m_productionBenchmarks.GetPracticeTotalProductionEndRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ) );
tmpRowData.YTD_BenchMark = tmpBenchmark;
tmpRowData.YTD_Variance = GetVarianceString( m_allProviders.ProductionData.YTD_totalProduction,
m_productionBenchmarks.GetPracticeTotalProductionBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ), m_productionBenchmarks.GetPracticeTotalProductionEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ), false );
// Each percentage column shows 100% when its production total is nonzero and 0% when it is zero.
if( m_allProviders.ProductionData.MTD_prevTotalProduction == 0 ) {
tmpRowData.PrevActualPercent = "0%";
} else {
tmpRowData.PrevActualPercent = "100%";
}
if( m_allProviders.ProductionData.MTD_totalProduction == 0 ) {
tmpRowData.ActualPercent = "0%";
} else {
tmpRowData.ActualPercent = "100%";
}
if( m_allProviders.ProductionData.YTD_totalProduction == 0 ) {
tmpRowData.YTD_percent = "0%";
} else {
tmpRowData.YTD_percent = "100%";
}
// A negative variance sets the production-down footnote. For this row the unflagged case shows the
// blank icon, while the average daily row below shows grey.
if( GetVarianceValue( m_allProviders.ProductionData.MTD_totalProduction,
m_productionBenchmarks.GetPracticeTotalProductionBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetPracticeTotalProductionEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), false, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfProductionIsDown ] = true;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfProductionIsDown ];
} else {
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.TotalID = 0;
if( GetVarianceValue( m_allProviders.ProductionData.YTD_totalProduction,
m_productionBenchmarks.GetPracticeTotalProductionBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ), m_productionBenchmarks.GetPracticeTotalProductionEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, m_databaseData.YTD_Multiplier ), false, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfProductionIsDown ] = true;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfProductionIsDown ];
} else {
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = TotalsTypeKey;
tmpRowData.Name = "Adjustments to Production";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_allProviders.ProductionData.MTD_prevProductionAdjustments, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_allProviders.ProductionData.MTD_productionAdjustments, true );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_allProviders.ProductionData.YTD_productionAdjustments, true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_greyImage;
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_greyImage;
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = TotalsTypeKey;
tmpRowData.Name = "Adjusted Production";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_allProviders.ProductionData.MTD_prevAdjustedProduction, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_allProviders.ProductionData.MTD_actualAdjustedProduction, true );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_allProviders.ProductionData.YTD_actualAdjustedProduction, true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = TotalsTypeKey;
tmpRowData.Name = "Production Offsetting Adjustments";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_allProviders.ProductionData.MTD_prevProductionOffsettingAdjustments, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_allProviders.ProductionData.MTD_productionOffsettingAdjustments, true );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_allProviders.ProductionData.YTD_productionOffsettingAdjustments, true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_greyImage;
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_greyImage;
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = TotalsTypeKey;
// The provider production days row uses the dentist available day counts.
tmpRowData.Name = "# of Provider Production Days";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_allProviders.MTD_prevTotalDentistAvailableDays, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_allProviders.MTD_totalDentistAvailableDays, true );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_allProviders.YTD_totalDentistAvailableDays, true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = TotalsTypeKey;
tmpRowData.Name = "Average Daily Production";
tmpRowData.PrevActual = m_allProviders.MTD_prevTotalAverageDailyProduction;
tmpRowData.Actual = m_allProviders.MTD_totalAverageDailyProduction;
tmpBenchmark = GetBenchMarkString( m_productionBenchmarks.GetPracticeAveDailyBeginRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ),
m_productionBenchmarks.GetPracticeAveDailyEndRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ) );
tmpRowData.BenchMark = tmpBenchmark;
decimal MTD_totalAverageDailyProductionValue = 0;
// The guard for the practice average daily production also uses the dentist available days.
if( m_allProviders.MTD_totalDentistAvailableDays < .1M ) {
MTD_totalAverageDailyProductionValue = 0;
} else {
MTD_totalAverageDailyProductionValue = decimal.Parse( m_allProviders.MTD_totalAverageDailyProduction );
}
tmpRowData.Variance = GetVarianceString( MTD_totalAverageDailyProductionValue,
m_productionBenchmarks.GetPracticeAveDailyBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetPracticeAveDailyEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), false );
if( GetVarianceValue( MTD_totalAverageDailyProductionValue,
m_productionBenchmarks.GetPracticeAveDailyBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetPracticeAveDailyEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), false, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfProductionIsDown ] = true;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfProductionIsDown ];
} else {
tmpRowData.FlagIcon = m_greyImage;
}
tmpRowData.YTD_Actual = m_allProviders.YTD_totalAverageDailyProduction;
tmpBenchmark = GetBenchMarkString( m_productionBenchmarks.GetPracticeAveDailyBeginRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ),
m_productionBenchmarks.GetPracticeAveDailyEndRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ) );
tmpRowData.YTD_BenchMark = tmpBenchmark;
decimal YTD_totalDentistAverageDailyProductionValue = 0;
if( m_allProviders.YTD_totalDentistAvailableDays < .1M ) {
YTD_totalDentistAverageDailyProductionValue = 0;
} else {
YTD_totalDentistAverageDailyProductionValue = decimal.Parse( m_allProviders.YTD_totalAverageDailyProduction );
}
tmpRowData.YTD_Variance = GetVarianceString( YTD_totalDentistAverageDailyProductionValue,
m_productionBenchmarks.GetPracticeAveDailyBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetPracticeAveDailyEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), false );
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.TotalID = 0;
if( GetVarianceValue( YTD_totalDentistAverageDailyProductionValue,
m_productionBenchmarks.GetPracticeAveDailyBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetPracticeAveDailyEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), false, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfProductionIsDown ] = true;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfProductionIsDown ];
} else {
tmpRowData.YTD_FlagIcon = m_greyImage;
}
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = TotalsTypeKey;
tmpRowData.Name = "Average Hourly Production";
tmpRowData.PrevActual = m_allProviders.MTD_prevTotalAverageHourlyProductionString;
tmpRowData.Actual = m_allProviders.MTD_totalAverageHourlyProductionString;
tmpBenchmark = GetBenchMarkString( m_productionBenchmarks.GetPracticeAveHourlyBeginRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ),
m_productionBenchmarks.GetPracticeAveHourlyEndRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ) );
tmpRowData.BenchMark = tmpBenchmark;
decimal MTD_totalAverageHourlyProductionValue = 0;
// The hourly guard uses available time rather than available days. The hourly string is parsed
// only when that time is at least 0.1.
if( m_allProviders.MTD_totalDentistAvailableTime < .1M ) {
MTD_totalAverageHourlyProductionValue = 0;
} else {
MTD_totalAverageHourlyProductionValue = decimal.Parse( m_allProviders.MTD_totalAverageHourlyProductionString );
}
tmpRowData.Variance = GetVarianceString( MTD_totalAverageHourlyProductionValue,
m_productionBenchmarks.GetPracticeAveHourlyBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetPracticeAveHourlyEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), false );
if( GetVarianceValue( MTD_totalAverageHourlyProductionValue,
m_productionBenchmarks.GetPracticeAveHourlyBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetPracticeAveHourlyEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), false, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfProductionIsDown ] = true;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfProductionIsDown ];
} else {
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.YTD_Actual = m_allProviders.YTD_totalAverageHourlyProductionString;
tmpBenchmark = GetBenchMarkString( m_productionBenchmarks.GetPracticeAveHourlyBeginRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ),
m_productionBenchmarks.GetPracticeAveHourlyEndRange( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ) );
tmpRowData.YTD_BenchMark = tmpBenchmark;
decimal YTD_totalHygienistAverageDailyProductionValue = 0;
if( m_allProviders.YTD_totalDentistAvailableTime < .1M ) {
YTD_totalHygienistAverageDailyProductionValue = 0;
} else {
YTD_totalHygienistAverageDailyProductionValue = decimal.Parse( m_allProviders.YTD_totalAverageHourlyProductionString );
}
tmpRowData.YTD_Variance = GetVarianceString( YTD_totalHygienistAverageDailyProductionValue,
m_productionBenchmarks.GetPracticeAveHourlyBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetPracticeAveHourlyEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), false );
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.TotalID = 0;
if( GetVarianceValue( YTD_totalHygienistAverageDailyProductionValue,
m_productionBenchmarks.GetPracticeAveHourlyBegin( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), m_productionBenchmarks.GetPracticeAveHourlyEnd( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 ), false, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfProductionIsDown ] = true;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfProductionIsDown ];
} else {
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
}
/// <summary>
/// Writes the CONTINUING CARE header row and a CC Visits block of three rows under a single key.
/// The compliance row compares the current percentage of patients with a recent CC visit against
/// the other-benchmark range and flags low compliance. Its year columns stay empty.
/// </summary>
private void FormatContinuingCare( string sectionName, int totTypeKey, EOuterSectionKey OuterSectionKey ) {
int tmpKey = totTypeKey;
SectionData sectionData = new SectionData();
sectionData.SectionKey = (int)OuterSectionKey;
sectionData.SectionName = sectionName + " as of " + DateUtilities.DateToString( m_databaseData.m_asOfDate, "MM/dd/yyyy" );
sectionData.ActivePatBase = m_databaseData.m_numActivePatientBaseByLastVisit.ToString( "#,0" );
sectionData.MTDstring = string.Empty;
sectionData.YTDstring = string.Empty;
sectionData.SectionType = 0;
sectionData.PrevActual = DateUtilities.DateToString( m_databaseData.m_firstDayOfPreviousMonth, "MMM yy" );
sectionData.Actual = "MTD " + DateUtilities.DateToString( m_databaseData.m_firstDayOfThisMonth, "MMM yy" );
sectionData.Benchmark = "Benchmark";
sectionData.Variance = "Variance";
sectionData.YTDActual = "YTD " + DateUtilities.DateToString( m_databaseData.m_asOfDate, "MMM yy" );
// This header leaves the year benchmark and variance captions empty, because no row here compares
// year-to-date figures with a benchmark.
sectionData.YTDBenchmark = string.Empty;
sectionData.YTDVariance = string.Empty;
AddSectionData( sectionData );
AddTotalsType( tmpKey, "CC Visits", (int)OuterSectionKey );
RowData tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
// The row label includes CC_VisitSpan in months. Only the current count and percentage are shown.
tmpRowData.Name = "Patients with CC Visit within last " + m_databaseData.CC_VisitSpan.ToString() + " months";
tmpRowData.PrevActual = string.Empty;
tmpRowData.Actual = m_databaseData.Patient_Data.MTD_patientsWithCCVisitWithinVisitSpan.ToString( "#,0" );
// Other benchmarks take no patient base. The range strings come from Get methods, while the low
// and high numeric bounds come from properties.
string tmpBenchmark = GetBenchMarkString( m_otherBenchmarks.GetPatConCareBeginRange(), m_otherBenchmarks.GetPatConCaretEndRange() );
tmpRowData.BenchMark = tmpBenchmark;
tmpRowData.Variance = GetVarianceString( m_databaseData.Patient_Data.MTD_percentOfPatientsWithCCVisitWithinVisitSpan, m_otherBenchmarks.Pat_ConCare_CCL, m_otherBenchmarks.Pat_ConCare_CCH, true );
if( GetVarianceValue( m_databaseData.Patient_Data.MTD_percentOfPatientsWithCCVisitWithinVisitSpan, m_otherBenchmarks.Pat_ConCare_CCL, m_otherBenchmarks.Pat_ConCare_CCH, true, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfCCComplianceIsLow ] = true;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfCCComplianceIsLow ];
} else {
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.YTD_Actual = string.Empty;
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = m_databaseData.Patient_Data.MTD_percentOfPatientsWithCCVisitWithinVisitSpan.ToString() + "%";
tmpRowData.YTD_percent = string.Empty;
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
// TwoMonthYTDShort is the row layout used for all three continuing care visit rows.
tmpRowData.RowType = ERowColumnType.TwoMonthYTDShort;
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "# of CC Patients Seen";
tmpRowData.PrevActual = m_databaseData.Patient_Data.MTD_prevCCPatientsSeen.ToString( "#,0" );
tmpRowData.Actual = m_databaseData.Patient_Data.MTD_ccPatientsSeen.ToString( "#,0" );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = m_databaseData.Patient_Data.YTD_ccPatientsSeen.ToString( "#,0" );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_greyImage;
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_greyImage;
tmpRowData.RowType = ERowColumnType.TwoMonthYTDShort;
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "# of Patients Seen with Appt Scheduled";
tmpRowData.PrevActual = m_databaseData.Patient_Data.MTD_prevPatientsSeenWithAppt.ToString( "#,0" );
tmpRowData.Actual = m_databaseData.Patient_Data.MTD_patientsSeenWithAppt.ToString( "#,0" );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = m_databaseData.Patient_Data.YTD_patientsSeenWithAppt.ToString( "#,0" );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = m_databaseData.Patient_Data.MTD_prevPatientsSeenWithApptPercentOfCCPatientsSeen.ToString() + "%";
tmpRowData.ActualPercent = m_databaseData.Patient_Data.MTD_patientsSeenWithApptPercentOfCCPatientsSeen.ToString() + "%";
tmpRowData.YTD_percent = m_databaseData.Patient_Data.YTD_patientsSeenWithApptPercentOfCCPatientsSeen.ToString() + "%";
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.TwoMonthYTDShort;
AddTotPracRow( tmpRowData );
}
/// <summary>
/// Writes a header row for the four-column continuing care due layout and a CC Due block of two
/// rows. No benchmarks or variances apply. The header has no section name or patient base.
/// </summary>
private void FormatContinuingCareDue( string sectionName, int totTypeKey, EOuterSectionKey OuterSectionKey ) {
int tmpKey = totTypeKey;
SectionData sectionData = new SectionData();
sectionData.SectionKey = (int)OuterSectionKey;
sectionData.MTDstring = string.Empty;
sectionData.YTDstring = string.Empty;
// SectionType 2 is used together with FourMonthRightJustified rows. The captions are relabelled so
// PrevActual reads Prior Overdue, Actual reads the previous month, Benchmark reads the current
// month and YTDActual reads the next month.
sectionData.SectionType = 2;
sectionData.PrevActual = "Prior Overdue";
sectionData.Actual = DateUtilities.DateToString( m_databaseData.m_firstDayOfPreviousMonth, "MMM yy" );
sectionData.Benchmark = DateUtilities.DateToString( m_databaseData.m_firstDayOfThisMonth, "MMM yy" );
sectionData.Variance = string.Empty;
sectionData.YTDActual = DateUtilities.DateToString( m_databaseData.m_firstDayOfNextMonth, "MMM yy" );
sectionData.YTDBenchmark = string.Empty;
sectionData.YTDVariance = string.Empty;
AddSectionData( sectionData );
AddTotalsType( tmpKey, "CC Due", (int)OuterSectionKey );
RowData tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "# of Patients Due for CC";
// The values follow the relabelled captions: prior overdue in PrevActual, the previous month in
// Actual, the current month in MTD_Next and the next month in YTD_Actual.
tmpRowData.PrevActual = m_databaseData.Patient_Data.Prior_overduePatientsDueForCC.ToString( "#,0" );
tmpRowData.Actual = m_databaseData.Patient_Data.MTD_prevPatientsDueForCC.ToString( "#,0" );
tmpRowData.MTD_Next = m_databaseData.Patient_Data.MTD_patientsDueForCC.ToString( "#,0" );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = m_databaseData.Patient_Data.NextMonth_patientsDueForCC.ToString( "#,0" );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.FourMonthRightJustified;
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "# of Patients Due with Appt Scheduled";
tmpRowData.PrevActual = m_databaseData.Patient_Data.Prior_overduePatientsDueForCCWithAppt.ToString( "#,0" );
tmpRowData.Actual = m_databaseData.Patient_Data.MTD_prevPatientsDueForCCWithAppt.ToString( "#,0" );
tmpRowData.MTD_Next = m_databaseData.Patient_Data.MTD_patientsDueForCCWithAppt.ToString( "#,0" );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = m_databaseData.Patient_Data.NextMonth_patientsDueForCCWithAppt.ToString( "#,0" );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
// The percentage of due patients who have an appointment follows the same four-column mapping,
// with the current month in MTD_Percent.
tmpRowData.PrevActualPercent = m_databaseData.Patient_Data.Prior_overduePatientsDueWithApptPercentOfCCPatientsDue.ToString() + "%";
tmpRowData.ActualPercent = m_databaseData.Patient_Data.MTD_prevPatientsDueWithApptPercentOfCCPatientsDue.ToString() + "%";
tmpRowData.MTD_Percent = m_databaseData.Patient_Data.MTD_patientsDueWithApptPercentOfCCPatientsDue.ToString() + "%";
tmpRowData.YTD_percent = m_databaseData.Patient_Data.NextMonth_patientsDueWithApptPercentOfCCPatientsDue.ToString() + "%";
tmpRowData.FlagIcon = m_greyImage;
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_greyImage;
tmpRowData.RowType = ERowColumnType.FourMonthRightJustified;
AddTotPracRow( tmpRowData );
}
/// <summary>
/// Writes the NEW PATIENT ANALYSIS header row and a Practice Totals block. It covers new patient
/// counts, diagnosed and accepted treatment, average potential, and referrals by patient, doctor or
/// person, and marketing. Four rows are compared with the other benchmarks. It returns the key it
/// was given, unchanged.
/// </summary>
private int FormatNewPatientAnalysis( string sectionName, int totTypeKey, EOuterSectionKey OuterSectionKey ) {
int tmpKey = totTypeKey;
SectionData sectionData = new SectionData();
sectionData.SectionKey = (int)OuterSectionKey;
sectionData.SectionName = sectionName + " as of " + DateUtilities.DateToString( m_databaseData.m_asOfDate, "MM/dd/yyyy" );
sectionData.ActivePatBase = m_databaseData.m_numActivePatientBaseByLastVisit.ToString( "#,0" );
sectionData.MTDstring = string.Empty;
sectionData.YTDstring = string.Empty;
sectionData.SectionType = 0;
sectionData.PrevActual = DateUtilities.DateToString( m_databaseData.m_firstDayOfPreviousMonth, "MMM yy" );
sectionData.Actual = "MTD " + DateUtilities.DateToString( m_databaseData.m_firstDayOfThisMonth, "MMM yy" );
sectionData.Benchmark = "Benchmark";
sectionData.Variance = "Variance";
sectionData.YTDActual = "YTD " + DateUtilities.DateToString( m_databaseData.m_asOfDate, "MMM yy" );
sectionData.YTDBenchmark = "Benchmark";
sectionData.YTDVariance = "Variance";
AddSectionData( sectionData );
AddTotalsType( tmpKey, "Practice Totals", (int)OuterSectionKey );
RowData tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "# of New Patients by First Visit";
tmpRowData.PrevActual = m_databaseData.Patient_Data.MTD_prevNewPatients.ToString( "#,0" );
tmpRowData.Actual = m_databaseData.Patient_Data.MTD_newPatients.ToString( "#,0" );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = m_databaseData.Patient_Data.YTD_newPatients.ToString( "#,0" );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "Tx Amount Diagnosed, New Patients";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_databaseData.Patient_Data.MTD_prevAmountOfTxDiagnosedForNewPatients, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_databaseData.Patient_Data.MTD_amountOfTxDiagnosedForNewPatients, true );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_databaseData.Patient_Data.YTD_amountOfTxDiagnosedForNewPatients, true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_greyImage;
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_greyImage;
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "Tx Amount Accepted, New Patients";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_databaseData.Patient_Data.MTD_prevAmountAcceptedByNewPatients, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_databaseData.Patient_Data.MTD_amountAcceptedByNewPatients, true );
// The acceptance benchmark comes from the other benchmarks, and the variance compares the
// percentage of treatment accepted, not the accepted amount.
string tmpBenchmark = GetBenchMarkString( m_otherBenchmarks.GetAmtBy_NewPatBeginRange(), m_otherBenchmarks.GetAmtBy_NewPatEndRange() );
tmpRowData.BenchMark = tmpBenchmark;
tmpRowData.Variance = GetVarianceString( m_databaseData.Patient_Data.MTD_percentOfTxAccepted, m_otherBenchmarks.AmtBy_NewPat_NPL, m_otherBenchmarks.AmtBy_NewPat_NPH, true );
if( GetVarianceValue( m_databaseData.Patient_Data.MTD_percentOfTxAccepted, m_otherBenchmarks.AmtBy_NewPat_NPL, m_otherBenchmarks.AmtBy_NewPat_NPH, true, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfNPanalysisIsLow ] = true;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfNPanalysisIsLow ];
} else {
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_databaseData.Patient_Data.YTD_amountAcceptedByNewPatients, true );
// Other benchmarks are not scaled by period, so the same range string and the same low and high
// bounds serve both the month and year columns.
tmpRowData.YTD_BenchMark = tmpBenchmark;
tmpRowData.YTD_Variance = GetVarianceString( m_databaseData.Patient_Data.YTD_percentOfTxAccepted, m_otherBenchmarks.AmtBy_NewPat_NPL, m_otherBenchmarks.AmtBy_NewPat_NPH, true );
tmpRowData.PrevActualPercent = m_databaseData.Patient_Data.MTD_prevPercentOfTxAccepted.ToString() + "%";
tmpRowData.ActualPercent = m_databaseData.Patient_Data.MTD_percentOfTxAccepted.ToString() + "%";
tmpRowData.YTD_percent = m_databaseData.Patient_Data.YTD_percentOfTxAccepted.ToString() + "%";
tmpRowData.TotalID = 0;
if( GetVarianceValue( m_databaseData.Patient_Data.YTD_percentOfTxAccepted, m_otherBenchmarks.AmtBy_NewPat_NPL, m_otherBenchmarks.AmtBy_NewPat_NPH, true, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfNPanalysisIsLow ] = true;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfNPanalysisIsLow ];
} else {
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.RowType = ERowColumnType.RightJustifiedItalic;
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "Average Tx Amt Diagnosed, New Patients";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_databaseData.Patient_Data.MTD_prevAverageNewPatientPotential, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_databaseData.Patient_Data.MTD_averageNewPatientPotential, true );
tmpBenchmark = GetBenchMarkString( m_otherBenchmarks.GetAvg_NewPatPotBeginRange(), m_otherBenchmarks.GetAvg_NewPatPotEndRange() );
tmpRowData.BenchMark = tmpBenchmark;
// Average new patient potential is an amount, so usePercent is false and the variance is a money
// difference from the midpoint of its bounds.
tmpRowData.Variance = GetVarianceString( m_databaseData.Patient_Data.MTD_averageNewPatientPotential, m_otherBenchmarks.Avg_NewPatPot_NPL, m_otherBenchmarks.Avg_NewPatPot_NPH, false );
if( GetVarianceValue( m_databaseData.Patient_Data.MTD_averageNewPatientPotential, m_otherBenchmarks.Avg_NewPatPot_NPL, m_otherBenchmarks.Avg_NewPatPot_NPH, false, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfNPanalysisIsLow ] = true;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfNPanalysisIsLow ];
} else {
tmpRowData.FlagIcon = m_greyImage;
}
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_databaseData.Patient_Data.YTD_averageNewPatientPotential, true );
tmpRowData.YTD_BenchMark = tmpBenchmark;
tmpRowData.YTD_Variance = GetVarianceString( m_databaseData.Patient_Data.YTD_averageNewPatientPotential, m_otherBenchmarks.Avg_NewPatPot_NPL, m_otherBenchmarks.Avg_NewPatPot_NPH, false );
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.TotalID = 0;
if( GetVarianceValue( m_databaseData.Patient_Data.YTD_averageNewPatientPotential, m_otherBenchmarks.Avg_NewPatPot_NPL, m_otherBenchmarks.Avg_NewPatPot_NPH, false, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfNPanalysisIsLow ] = true;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfNPanalysisIsLow ];
} else {
tmpRowData.YTD_FlagIcon = m_greyImage;
}
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "# of New Patients Referred BY Patient";
tmpRowData.PrevActual = m_databaseData.Patient_Data.MTD_prevNewPatientsReferredBYPatient.ToString( "#,0" );
tmpRowData.Actual = m_databaseData.Patient_Data.MTD_newPatientsReferredBYPatient.ToString( "#,0" );
tmpBenchmark = GetBenchMarkString( m_otherBenchmarks.GetPatRef_ByPatBeginRange(), m_otherBenchmarks.GetPatRef_ByPatEndRange() );
tmpRowData.BenchMark = tmpBenchmark;
tmpRowData.Variance = GetVarianceString( m_databaseData.Patient_Data.MTD_percentOfNewPatientsReferredBYPatient, m_otherBenchmarks.PatRef_ByPat_NPL, m_otherBenchmarks.PatRef_ByPat_NPH, true );
// A negative referral variance sets the few-referrals footnote. Doctor or person and marketing
// referrals share a separate footnote.
if( GetVarianceValue( m_databaseData.Patient_Data.MTD_percentOfNewPatientsReferredBYPatient, m_otherBenchmarks.PatRef_ByPat_NPL, m_otherBenchmarks.PatRef_ByPat_NPH, true, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfFewPatientReferrals ] = true;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfFewPatientReferrals ];
} else {
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.YTD_Actual = m_databaseData.Patient_Data.YTD_newPatientsReferredBYPatient.ToString( "#,0" );
tmpRowData.YTD_BenchMark = tmpBenchmark;
tmpRowData.YTD_Variance = GetVarianceString( m_databaseData.Patient_Data.YTD_percentOfNewPatientsReferredBYPatient, m_otherBenchmarks.PatRef_ByPat_NPL, m_otherBenchmarks.PatRef_ByPat_NPH, true );
tmpRowData.PrevActualPercent = m_databaseData.Patient_Data.MTD_prevPercentOfNewPatientsReferredBYPatient.ToString() + "%";
tmpRowData.ActualPercent = m_databaseData.Patient_Data.MTD_percentOfNewPatientsReferredBYPatient.ToString() + "%";
tmpRowData.YTD_percent = m_databaseData.Patient_Data.YTD_percentOfNewPatientsReferredBYPatient.ToString() + "%";
tmpRowData.TotalID = 0;
if( GetVarianceValue( m_databaseData.Patient_Data.YTD_percentOfNewPatientsReferredBYPatient, m_otherBenchmarks.PatRef_ByPat_NPL, m_otherBenchmarks.PatRef_ByPat_NPH, true, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfFewPatientReferrals ] = true;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfFewPatientReferrals ];
} else {
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.RowType = ERowColumnType.RightJustifiedItalic;
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "# of New Patients Referred BY Doctor/Person";
tmpRowData.PrevActual = m_databaseData.Patient_Data.MTD_prevNewPatientsReferredBYDrPerson.ToString( "#,0" );
tmpRowData.Actual = m_databaseData.Patient_Data.MTD_newPatientsReferredBYDrPerson.ToString( "#,0" );
tmpBenchmark = GetBenchMarkString( m_otherBenchmarks.GetPatRef_ByDocBeginRange(), m_otherBenchmarks.GetPatRef_ByDocEndRange() );
tmpRowData.BenchMark = tmpBenchmark;
tmpRowData.Variance = GetVarianceString( m_databaseData.Patient_Data.MTD_percentOfNewPatientsReferredBYDrPerson, m_otherBenchmarks.PatRef_ByDoc_NPL, m_otherBenchmarks.PatRef_ByDoc_NPH, true );
if( GetVarianceValue( m_databaseData.Patient_Data.MTD_percentOfNewPatientsReferredBYDrPerson, m_otherBenchmarks.PatRef_ByDoc_NPL, m_otherBenchmarks.PatRef_ByDoc_NPH, true, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfRefByDrAndMarketingLow ] = true;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfRefByDrAndMarketingLow ];
} else {
tmpRowData.FlagIcon = m_greyImage;
}
tmpRowData.YTD_Actual = m_databaseData.Patient_Data.YTD_newPatientsReferredBYDrPerson.ToString( "#,0" );
tmpRowData.YTD_BenchMark = tmpBenchmark;
tmpRowData.YTD_Variance = GetVarianceString( m_databaseData.Patient_Data.YTD_percentOfNewPatientsReferredBYDrPerson, m_otherBenchmarks.PatRef_ByDoc_NPL, m_otherBenchmarks.PatRef_ByDoc_NPH, true );
tmpRowData.PrevActualPercent = m_databaseData.Patient_Data.MTD_prevPercentOfNewPatientsReferredBYDrPerson.ToString() + "%";
tmpRowData.ActualPercent = m_databaseData.Patient_Data.MTD_percentOfNewPatientsReferredBYDrPerson.ToString() + "%";
tmpRowData.YTD_percent = m_databaseData.Patient_Data.YTD_percentOfNewPatientsReferredBYDrPerson.ToString() + "%";
tmpRowData.TotalID = 0;
if( GetVarianceValue( m_databaseData.Patient_Data.YTD_percentOfNewPatientsReferredBYDrPerson, m_otherBenchmarks.PatRef_ByDoc_NPL, m_otherBenchmarks.PatRef_ByDoc_NPH, true, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfRefByDrAndMarketingLow ] = true;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfRefByDrAndMarketingLow ];
} else {
tmpRowData.YTD_FlagIcon = m_greyImage;
}
tmpRowData.RowType = ERowColumnType.RightJustifiedItalic;
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "# of New Patients Referred BY Marketing";
tmpRowData.PrevActual = m_databaseData.Patient_Data.MTD_prevNewPatientsReferredBYMarketing.ToString( "#,0" );
tmpRowData.Actual = m_databaseData.Patient_Data.MTD_newPatientsReferredBYMarketing.ToString( "#,0" );
tmpBenchmark = GetBenchMarkString( m_otherBenchmarks.GetPatRef_ByMktgBeginRange(), m_otherBenchmarks.GetPatRef_ByMktgEndRange() );
tmpRowData.BenchMark = tmpBenchmark;
tmpRowData.Variance = GetVarianceString( m_databaseData.Patient_Data.MTD_percentOfNewPatientsReferredBYMarketing, m_otherBenchmarks.PatRef_ByMktg_NPL, m_otherBenchmarks.PatRef_ByMktg_NPH, true );
if( GetVarianceValue( m_databaseData.Patient_Data.MTD_percentOfNewPatientsReferredBYMarketing, m_otherBenchmarks.PatRef_ByMktg_NPL, m_otherBenchmarks.PatRef_ByMktg_NPH, true, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfRefByDrAndMarketingLow ] = true;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfRefByDrAndMarketingLow ];
} else {
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.YTD_Actual = m_databaseData.Patient_Data.YTD_newPatientsReferredBYMarketing.ToString( "#,0" );
tmpRowData.YTD_BenchMark = tmpBenchmark;
tmpRowData.YTD_Variance = GetVarianceString( m_databaseData.Patient_Data.YTD_percentOfNewPatientsReferredBYMarketing, m_otherBenchmarks.PatRef_ByMktg_NPL, m_otherBenchmarks.PatRef_ByMktg_NPH, true );
tmpRowData.PrevActualPercent = m_databaseData.Patient_Data.MTD_prevPercentOfNewPatientsReferredBYMarketing.ToString() + "%";
tmpRowData.ActualPercent = m_databaseData.Patient_Data.MTD_percentOfNewPatientsReferredBYMarketing.ToString() + "%";
tmpRowData.YTD_percent = m_databaseData.Patient_Data.YTD_percentOfNewPatientsReferredBYMarketing.ToString() + "%";
tmpRowData.TotalID = 0;
if( GetVarianceValue( m_databaseData.Patient_Data.YTD_percentOfNewPatientsReferredBYMarketing, m_otherBenchmarks.PatRef_ByMktg_NPL, m_otherBenchmarks.PatRef_ByMktg_NPH, true, 0 ) < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfRefByDrAndMarketingLow ] = true;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfRefByDrAndMarketingLow ];
} else {
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
tmpRowData.RowType = ERowColumnType.RightJustifiedItalic;
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
// The referred-by-all row has no benchmark and always shows grey flags.
tmpRowData.Name = "# of New Patients Referred BY all";
tmpRowData.PrevActual = m_databaseData.Patient_Data.MTD_prevNewPatientsReferredBYAll.ToString( "#,0" );
tmpRowData.Actual = m_databaseData.Patient_Data.MTD_newPatientsReferredBYAll.ToString( "#,0" );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = m_databaseData.Patient_Data.YTD_newPatientsReferredBYAll.ToString( "#,0" );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = m_databaseData.Patient_Data.MTD_prevPercentOfNewPatientsReferredBYAll.ToString() + "%";
tmpRowData.ActualPercent = m_databaseData.Patient_Data.MTD_percentOfNewPatientsReferredBYAll.ToString() + "%";
tmpRowData.YTD_percent = m_databaseData.Patient_Data.YTD_percentOfNewPatientsReferredBYAll.ToString() + "%";
tmpRowData.FlagIcon = m_greyImage;
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_greyImage;
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
// FormatData ignores this return value.
return tmpKey;
}
/// <summary>
/// Writes the aged receivables row, the COLLECTIONS header row and a Practice Totals block. The
/// block covers the A/R ratio, A/R over 90 days, collections, over-the-counter collections,
/// adjustments, adjusted collections, offsetting adjustments, and insurance and patient
/// collections. Three comparisons can set the collections-down footnote and one sets the
/// over-the-counter footnote. It returns the key it was given.
/// </summary>
private int FormatCollectionsTotals(string sectionName, int totTypeKey, EOuterSectionKey OuterSectionKey) {
int tmpKey = totTypeKey;
string tmpBenchmark = string.Empty;
// The aged receivables row is added first, once per call.
AddAgedAccountsReceivable();
SectionData sectionData = new SectionData();
sectionData.SectionKey = (int)OuterSectionKey;
sectionData.SectionName = sectionName+" as of " + DateUtilities.DateToString( m_databaseData.m_asOfDate, "MM/dd/yyyy" );
sectionData.ActivePatBase = m_databaseData.m_numActivePatientBaseByLastVisit.ToString( "#,0" );
sectionData.MTDstring = string.Empty;
sectionData.YTDstring = string.Empty;
// SectionType 1 is used by this section only.
sectionData.SectionType = 1;
sectionData.PrevActual = DateUtilities.DateToString( m_databaseData.m_firstDayOfPreviousMonth, "MMM yy" );
sectionData.Actual = "MTD " + DateUtilities.DateToString( m_databaseData.m_firstDayOfThisMonth, "MMM yy" );
sectionData.Benchmark = "Benchmark";
sectionData.Variance = "Variance";
sectionData.YTDActual = "YTD " + DateUtilities.DateToString( m_databaseData.m_asOfDate, "MMM yy" );
sectionData.YTDBenchmark = "Benchmark";
sectionData.YTDVariance = "Variance";
AddSectionData( sectionData );
AddTotalsType( tmpKey, "Practice Totals", (int)OuterSectionKey );
RowData tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "A/R to Production";
// This row shows A/R balances in the amount columns and the A/R-to-production ratios, without a
// percent sign, in the percentage columns. The ratios come from FillARRatios, so if GatherData was
// not called they read 0.
tmpRowData.PrevActual = Utilities.GetMoneyString( m_databaseData.AR_balanceData.MTD_prevAR_Balance, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_databaseData.AR_balanceData.MTD_ActualAR_Balance, true );
tmpBenchmark = GetBenchMarkString( m_otherBenchmarks.GetAcct_RecXBeginRange(), m_otherBenchmarks.GetAcct_RecXEndRange() );
// The benchmark range is followed by " Xs", because it is a multiple of production rather than an
// amount.
tmpBenchmark += " Xs";
tmpRowData.BenchMark = tmpBenchmark;
// GetVarianceForTimes returns the midpoint minus the ratio, so a ratio above the midpoint gives a
// negative value and is flagged. Example: bounds of 1.0 and 1.5 give a midpoint of 1.25, and a
// ratio of 1.6 gives -0.35.
decimal tmpValue = GetVarianceForTimes( MTD_ActualARBalanceRatio, m_otherBenchmarks.Acct_RecX_CLL, m_otherBenchmarks.Acct_RecX_CLH );
tmpRowData.Variance = Utilities.GetMoneyString( tmpValue );
if( tmpValue < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfYourCollectionsAreDown ] = true;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfYourCollectionsAreDown ];
} else {
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
}
// The year amount column repeats the current A/R balance, and the year benchmark and variance
// columns stay empty.
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_databaseData.AR_balanceData.MTD_ActualAR_Balance, true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = MTD_prevARBalanceRatio.ToString();
tmpRowData.ActualPercent = MTD_ActualARBalanceRatio.ToString();
tmpRowData.YTD_percent = string.Empty;
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.RightJustifiedItalic;
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "A/R over 90 days (% A/R)";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_databaseData.AR_balanceData.MTD_prevAR_Over90, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_databaseData.AR_balanceData.MTD_ActualAR_Over90, true );
tmpBenchmark = GetBenchMarkString( m_otherBenchmarks.GetAcct_Rec90BeginRange(), m_otherBenchmarks.GetAcct_Rec90EndRange() );
tmpRowData.BenchMark = tmpBenchmark;
// A larger share over 90 days is worse, so GetOppositeVarianceValue subtracts the actual from the
// midpoint. Example: bounds of 0.10 and 0.20 become a midpoint of 15.00, and 18% over 90 days
// gives -3, which sets the collections footnote.
tmpValue = GetOppositeVarianceValue( m_databaseData.AR_balanceData.MTD_ActualAR_Over90Percent, m_otherBenchmarks.Acct_Rec90_CLL, m_otherBenchmarks.Acct_Rec90_CLH, true, 0 );
tmpRowData.Variance = tmpValue.ToString() + "%";
if( tmpValue < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfYourCollectionsAreDown ] = true;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfYourCollectionsAreDown ];
} else {
tmpRowData.FlagIcon = m_greyImage;
}
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_databaseData.AR_balanceData.MTD_ActualAR_Over90, true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
// The over-90 percentages are rounded to whole numbers before the percent sign is added.
tmpRowData.PrevActualPercent = decimal.Round( m_databaseData.AR_balanceData.MTD_prevAR_Over90Percent, 0 ).ToString() + "%";
tmpRowData.ActualPercent = decimal.Round( m_databaseData.AR_balanceData.MTD_ActualAR_Over90Percent, 0 ).ToString() + "%";
tmpRowData.YTD_percent = string.Empty;
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_greyImage;
tmpRowData.RowType = ERowColumnType.RightJustifiedItalic;
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "Collections (% Production)";
// Collection totals and their percentages are shown as absolute values, so the sign of the stored
// amounts never appears in these columns.
tmpRowData.PrevActual = Utilities.GetMoneyString( AbsoluteValue( m_allProviders.m_CollectionsData.MTD_prevTotalCollections ), true );
tmpRowData.Actual = Utilities.GetMoneyString( AbsoluteValue( m_allProviders.m_CollectionsData.MTD_totalCollections ), true );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = Utilities.GetMoneyString( AbsoluteValue( m_allProviders.m_CollectionsData.YTD_totalCollections ), true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = AbsoluteValue( (decimal)m_allProviders.m_CollectionsData.MTD_prevTotalCollections_percent ).ToString() + "%";
tmpRowData.ActualPercent = AbsoluteValue( (decimal)m_allProviders.m_CollectionsData.MTD_totalCollections_percent ).ToString() + "%";
tmpRowData.YTD_percent = AbsoluteValue( (decimal)m_allProviders.m_CollectionsData.YTD_totalCollections_percent ).ToString() + "%";
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "Over-the-Counter Collections (% Production)";
tmpRowData.PrevActual = Utilities.GetMoneyString( AbsoluteValue( m_allProviders.m_CollectionsData.MTD_prevOTCCollections ), true );
tmpRowData.Actual = Utilities.GetMoneyString( AbsoluteValue( m_allProviders.m_CollectionsData.MTD_actualOTCCollections ), true );
tmpBenchmark = GetBenchMarkString( m_otherBenchmarks.GetOTC_CollectBeginRange(), m_otherBenchmarks.GetOTC_CollectEndRange() );
tmpRowData.BenchMark = tmpBenchmark;
// The over-the-counter percentage is compared with its benchmark for both periods, and a shortfall
// sets its own footnote.
tmpRowData.Variance = GetVarianceString( (decimal)m_allProviders.m_CollectionsData.MTD_actualOTCCollections_percent, m_otherBenchmarks.OTC_Collect_CLL, m_otherBenchmarks.OTC_Collect_CLH, true );
tmpValue = GetVarianceValue( (decimal)m_allProviders.m_CollectionsData.MTD_actualOTCCollections_percent, m_otherBenchmarks.OTC_Collect_CLL, m_otherBenchmarks.OTC_Collect_CLH, true, 0 );
if( tmpValue < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfOverTheCounterCollectionsAreLow ] = true;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfOverTheCounterCollectionsAreLow ];
} else {
tmpRowData.FlagIcon = m_greyImage;
}
tmpRowData.YTD_Actual = Utilities.GetMoneyString( AbsoluteValue( m_allProviders.m_CollectionsData.YTD_actualOTCCollections ), true );
tmpRowData.YTD_BenchMark = tmpBenchmark;
tmpRowData.YTD_Variance = GetVarianceString( (decimal)m_allProviders.m_CollectionsData.YTD_actualOTCCollections_percent, m_otherBenchmarks.OTC_Collect_CLL, m_otherBenchmarks.OTC_Collect_CLH, true );
tmpRowData.PrevActualPercent = AbsoluteValue( (decimal)m_allProviders.m_CollectionsData.MTD_prevOTCCollections_percent ).ToString() + "%";
tmpRowData.ActualPercent = AbsoluteValue( (decimal)m_allProviders.m_CollectionsData.MTD_actualOTCCollections_percent ).ToString() + "%";
tmpRowData.YTD_percent = AbsoluteValue( (decimal)m_allProviders.m_CollectionsData.YTD_actualOTCCollections_percent ).ToString() + "%";
tmpValue = GetVarianceValue( (decimal)m_allProviders.m_CollectionsData.YTD_actualOTCCollections_percent, m_otherBenchmarks.OTC_Collect_CLL, m_otherBenchmarks.OTC_Collect_CLH, true, 0 );
if( tmpValue < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfOverTheCounterCollectionsAreLow ] = true;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfOverTheCounterCollectionsAreLow ];
} else {
tmpRowData.YTD_FlagIcon = m_greyImage;
}
tmpRowData.TotalID = 0;
tmpRowData.RowType = ERowColumnType.RightJustifiedItalic;
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "Adjustments to Collections";
// Adjustment amounts are negated rather than made absolute, so a stored negative amount prints as
// positive and a stored positive amount prints as negative.
tmpRowData.PrevActual = Utilities.GetMoneyString( -m_allProviders.m_CollectionsData.MTD_prevCollectionsAdjustments, true );
tmpRowData.Actual = Utilities.GetMoneyString( -m_allProviders.m_CollectionsData.MTD_actualCollectionsAdjustments, true );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = Utilities.GetMoneyString( -m_allProviders.m_CollectionsData.YTD_actualCollectionsAdjustments, true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "Adjusted Collections (% Adj Production)";
tmpRowData.PrevActual = Utilities.GetMoneyString( -m_allProviders.m_CollectionsData.MTD_prevAdjustedCollections, true );
tmpRowData.Actual = Utilities.GetMoneyString( -m_allProviders.m_CollectionsData.MTD_actualAdjustedCollections, true );
tmpBenchmark = GetBenchMarkString( m_otherBenchmarks.GetAdj_CollectBeginRange(), m_otherBenchmarks.GetAdj_CollectEndRange() );
tmpRowData.BenchMark = tmpBenchmark;
// The adjusted collections percentage is negated before the variance, so it is compared with the
// benchmark with its sign flipped.
tmpRowData.Variance = GetVarianceString( (decimal)( -m_allProviders.m_CollectionsData.MTD_actualAdjustedCollections_percent ), m_otherBenchmarks.Adj_Collect_CLL, m_otherBenchmarks.Adj_Collect_CLH, true );
tmpValue = GetVarianceValue( (decimal)( -m_allProviders.m_CollectionsData.MTD_actualAdjustedCollections_percent ), m_otherBenchmarks.Adj_Collect_CLL, m_otherBenchmarks.Adj_Collect_CLH, true, 0 );
if( tmpValue < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfYourCollectionsAreDown ] = true;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfYourCollectionsAreDown ];
} else {
tmpRowData.FlagIcon = m_greyImage;
}
tmpRowData.YTD_Actual = Utilities.GetMoneyString( -m_allProviders.m_CollectionsData.YTD_actualAdjustedCollections, true );
tmpRowData.YTD_BenchMark = tmpBenchmark;
tmpRowData.YTD_Variance = GetVarianceString( (decimal)( -m_allProviders.m_CollectionsData.YTD_actualAdjustedCollections_percent ), m_otherBenchmarks.Adj_Collect_CLL, m_otherBenchmarks.Adj_Collect_CLH, true );
tmpRowData.PrevActualPercent = ( -m_allProviders.m_CollectionsData.MTD_prevAdjustedCollections_percent ).ToString() + "%";
tmpRowData.ActualPercent = ( -m_allProviders.m_CollectionsData.MTD_actualAdjustedCollections_percent ).ToString() + "%";
tmpRowData.YTD_percent = ( -m_allProviders.m_CollectionsData.YTD_actualAdjustedCollections_percent ).ToString() + "%";
tmpRowData.TotalID = 0;
tmpValue = GetVarianceValue( (decimal)( -m_allProviders.m_CollectionsData.YTD_actualAdjustedCollections_percent ), m_otherBenchmarks.Adj_Collect_CLL, m_otherBenchmarks.Adj_Collect_CLH, true, 0 );
if( tmpValue < 0 ) {
m_footnoteFlags[ (int)EPracticeDiagnosticFootnote.IfYourCollectionsAreDown ] = true;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.IfYourCollectionsAreDown ];
} else {
tmpRowData.YTD_FlagIcon = m_greyImage;
}
tmpRowData.RowType = ERowColumnType.RightJustifiedItalic;
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
// This row sets only the name, the amounts and the two flags. Every other column is copied from
// the values a new RowData starts with.
tmpRowData.Name = "Collections Offsetting Adjustments";
tmpRowData.PrevActual = Utilities.GetMoneyString( -m_allProviders.m_CollectionsData.MTD_prevCollectionsOffsettingAdjustments, true );
tmpRowData.Actual = Utilities.GetMoneyString( -m_allProviders.m_CollectionsData.MTD_actualCollectionsOffsettingAdjustments, true );
tmpRowData.YTD_Actual = Utilities.GetMoneyString( -m_allProviders.m_CollectionsData.YTD_actualCollectionsOffsettingAdjustments, true );
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "Collections from Insurance";
tmpRowData.PrevActual = Utilities.GetMoneyString( AbsoluteValue( m_allProviders.m_CollectionsData.MTD_prevInsuranceCollections ), true );
tmpRowData.Actual = Utilities.GetMoneyString( AbsoluteValue( m_allProviders.m_CollectionsData.MTD_actualInsuranceCollections ), true );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = Utilities.GetMoneyString( AbsoluteValue( m_allProviders.m_CollectionsData.YTD_actualInsuranceCollections ), true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_greyImage;
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_greyImage;
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "Collections from Patients";
tmpRowData.PrevActual = Utilities.GetMoneyString( AbsoluteValue( m_allProviders.m_CollectionsData.MTD_prevPatientPayments ), true );
tmpRowData.Actual = Utilities.GetMoneyString( AbsoluteValue( m_allProviders.m_CollectionsData.MTD_patientPayments ), true );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.YTD_Actual = Utilities.GetMoneyString( AbsoluteValue( m_allProviders.m_CollectionsData.YTD_patientPayments ), true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.RightJustified;
AddTotPracRow( tmpRowData );
return tmpKey;
}
/// <summary>
/// Returns the value with its sign removed. For example, -250 becomes 250, and zero or positive
/// input is returned unchanged.
/// </summary>
private decimal AbsoluteValue( decimal value ) {
if( value < 0 ) {
value = -value;
}
return value;
}
/// <summary>
/// Divides the A/R balance by total production for each month and rounds to two places with
/// midpoints away from zero. Example: an A/R of 45,000 against production of 30,000 gives 1.5. A
/// zero production total skips the division, so the ratio keeps its previous value.
/// </summary>
private void FillARRatios() {
if( m_allProviders.ProductionData.MTD_prevTotalProduction != 0 ) {
MTD_prevARBalanceRatio = decimal.Round( m_databaseData.AR_balanceData.MTD_prevAR_Balance / m_allProviders.ProductionData.MTD_prevTotalProduction, 2, MidpointRounding.AwayFromZero );
}
if( m_allProviders.ProductionData.MTD_totalProduction != 0 ) {
MTD_ActualARBalanceRatio = decimal.Round( m_databaseData.AR_balanceData.MTD_ActualAR_Balance / m_allProviders.ProductionData.MTD_totalProduction, 2, MidpointRounding.AwayFromZero );
}
}
/// <summary>
/// Returns the actual value minus the midpoint of the benchmark bounds, so a negative result means
/// below the midpoint. Without usePercent, the midpoint is rounded to `decimals` places. With
/// usePercent, the bounds are read as fractions: the midpoint is multiplied by 100, rounded to two
/// places, and the result is rounded to a whole number.
/// </summary>
private decimal GetVarianceValue( decimal actualAmount, decimal beginBenchmark, decimal endBenchmark, bool usePercent, int decimals ) {
decimal tmpReturn = 0;
// Example: with usePercent, bounds of 0.20 and 0.30 give 25.00, and an actual of 22.6 gives -2.6,
// which rounds to -3. Without it, bounds of 100 and 151 with decimals 0 give a midpoint of 125.5,
// which rounds to 126.
decimal tmpBenchmark = ( beginBenchmark + endBenchmark ) / 2;
if( !usePercent ) {
tmpBenchmark = decimal.Round( tmpBenchmark, decimals, MidpointRounding.AwayFromZero );
tmpReturn = ( actualAmount - tmpBenchmark );
} else {
tmpBenchmark = decimal.Round( tmpBenchmark * 100, 2, MidpointRounding.AwayFromZero );
tmpReturn = decimal.Round( actualAmount - tmpBenchmark, 0, MidpointRounding.AwayFromZero );
}
return tmpReturn;
}
/// <summary>
/// Same midpoint and rounding as GetVarianceValue. In the percent branch the subtraction is
/// reversed (midpoint minus actual), so an actual above the midpoint is negative. The only caller
/// here passes usePercent true.
/// </summary>
private decimal GetOppositeVarianceValue( decimal actualAmount, decimal beginBenchmark, decimal endBenchmark, bool usePercent, int decimals ) {
decimal tmpReturn = 0;
decimal tmpBenchmark = ( beginBenchmark + endBenchmark ) / 2;
if( !usePercent ) {
tmpBenchmark = decimal.Round( tmpBenchmark, decimals, MidpointRounding.AwayFromZero );
tmpReturn = ( actualAmount - tmpBenchmark );
} else {
tmpBenchmark = decimal.Round( tmpBenchmark * 100, 2, MidpointRounding.AwayFromZero );
tmpReturn = decimal.Round( tmpBenchmark - actualAmount, 0, MidpointRounding.AwayFromZero );
}
return tmpReturn;
}
/// <summary>
/// Convenience overload that rounds the money midpoint to whole units (decimals 0).
/// </summary>
private string GetVarianceString( decimal actualAmount, decimal beginBenchmark, decimal endBenchmark, bool usePercent ) {
return GetVarianceString( actualAmount, beginBenchmark, endBenchmark, usePercent, 0 );
}
/// <summary>
/// Produces the same numbers as GetVarianceValue, but as display text. Money differences go through
/// Utilities.GetMoneyString, and percent differences become a whole number followed by a percent
/// sign. Example: an actual of 22.6 against bounds of 0.20 and 0.30 gives -3%.
/// </summary>
private string GetVarianceString( decimal actualAmount, decimal beginBenchmark, decimal endBenchmark, bool usePercent, int decimals ) {
string tmpReturn = string.Empty;
decimal tmpBenchmark = ( beginBenchmark + endBenchmark ) / 2;
if( !usePercent ) {
tmpBenchmark = decimal.Round( tmpBenchmark, decimals, MidpointRounding.AwayFromZero );
tmpReturn = Utilities.GetMoneyString( actualAmount - tmpBenchmark, true );
} else {
tmpBenchmark = decimal.Round( tmpBenchmark * 100, 2, MidpointRounding.AwayFromZero );
tmpReturn = decimal.Round( actualAmount - tmpBenchmark, 0, MidpointRounding.AwayFromZero ).ToString() + "%";
}
return tmpReturn;
}
/// <summary>
/// Returns the midpoint of the bounds minus the actual ratio, with no rounding. The only caller
/// uses it for A/R to production, where lower is better.
/// </summary>
private decimal GetVarianceForTimes( decimal actualAmount, decimal beginBenchmark, decimal endBenchmark ) {
decimal tmpBenchmark = ( beginBenchmark + endBenchmark ) / 2;
return ( tmpBenchmark - actualAmount );
}
/// <summary>
/// Entry point for formatting, to be called after GatherData. It writes the cover page, then each
/// enabled section in a fixed order, handing out TotalsType keys as it goes. Graphs come next, then
/// the main-info switches and the recommendations, because those read the footnote flags the
/// sections set.
/// </summary>
public void FormatData() {
FormatCoverPage();
int tmpKey = 1;
EOuterSectionKey outerSectionKey = EOuterSectionKey.Production;
if( m_databaseData.m_filterOptions.Production ) {
outerSectionKey = EOuterSectionKey.Production;
tmpKey = FormatProductionTotals( tmpKey, outerSectionKey );
}
if( m_databaseData.m_filterOptions.Collections ) {
outerSectionKey = EOuterSectionKey.Collections;
// The key is advanced before collections, so after production returns 5 the collections block uses
// 6. Keys only have to differ between TotalsType rows; gaps do not matter. With production off,
// collections gets key 2.
tmpKey++;
tmpKey = FormatCollectionsTotals( m_sectionNames[ 1 ], tmpKey, outerSectionKey );
}
if( m_databaseData.m_filterOptions.NewPatAnalysis ) {
outerSectionKey = EOuterSectionKey.NewPatientAnalysis;
tmpKey++;
// The new patient block uses its key directly, and the returned value is not used.
FormatNewPatientAnalysis( m_sectionNames[ 2 ], tmpKey, outerSectionKey );
}
// Continuing care writes two sections with consecutive keys, both titled from entry 3 of
// m_sectionNames.
if( m_databaseData.m_filterOptions.ContinuingCare ) {
outerSectionKey = EOuterSectionKey.ContinuingCareVisits;
tmpKey++;
FormatContinuingCare( m_sectionNames[ 3 ], tmpKey, outerSectionKey );
outerSectionKey = EOuterSectionKey.ContinuingCareDue;
tmpKey++;
FormatContinuingCareDue( m_sectionNames[ 3 ], tmpKey, outerSectionKey );
}
if( m_databaseData.m_filterOptions.ScheduleManagement ) {
outerSectionKey = EOuterSectionKey.ScheduleManagement;
tmpKey++;
FormatScheduleManagement( m_sectionNames[ 4 ], tmpKey, outerSectionKey );
}
// Graph tables are filled when any graph option is on, whether or not its section is included.
// FormatMainInfo records which charts should actually show.
if( IncludeGraphs() ) {
FormatGraphs();
}
// Both calls read m_footnoteFlags, so they must stay after every section formatter.
FormatMainInfo();
FormatRecommendations();
SectionData sectionData = new SectionData();
}
/// <summary>
/// Builds the recommendations tree from the footnote flags. Each level one row holds up to three
/// icon images for one group of related flags. Level two rows hold the group's titles, level three
/// rows its numbered subtitles, and level four rows the individual recommendations. Keys link each
/// level to its parent.
/// </summary>
private void FormatRecommendations() {
// The level one key is incremented before each use, so the first group gets key 2.
int levelOneKey = 1;
int levelTwoKey = 100; //this is arbitrary, just make sure it doesn't duplicate other keys
int levelThreeKey = 1000; //this is arbitrary, just make sure it doesn't duplicate other keys
m_recommendationsText = new RecommendationsText( m_footnoteFlags );
m_levelOneTable = m_recommendationsDataSet.Tables[ "LevelOneDataTable" ];
m_levelTwoTable = m_recommendationsDataSet.Tables[ "LevelTwoDataTable" ];
m_levelThreeTable = m_recommendationsDataSet.Tables[ "LevelThreeDataTable" ];
m_levelFourTable = m_recommendationsDataSet.Tables[ "LevelFourDataTable" ];
DataRow tmpLevelOneRow;
// Flags 1 and 2 form one group. Bitmap1 shows the production-down icon when flag 1 is set,
// otherwise the doctor production icon.
if( m_footnoteFlags[ 1 ] || m_footnoteFlags[ 2 ] ) {
levelOneKey++;
tmpLevelOneRow = m_levelOneTable.NewRow();
tmpLevelOneRow[ "LevelOneKey" ] = levelOneKey;
if( m_footnoteFlags[ 1 ] ) {
tmpLevelOneRow[ "Bitmap1" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.IfProductionIsDown ] );
} else if( m_footnoteFlags[ 2 ] ) {
tmpLevelOneRow[ "Bitmap1" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.IfTotalOfficeDrProductionIsDown ] );
}
// The second and third icons add the other flags that are set. For example, flags 1 and 3 without
// flag 2 give the production icon, then the hygiene icon, then blank. All three flags give
// production, doctor production and hygiene.
if( m_footnoteFlags[ 1 ] && m_footnoteFlags[ 2 ] ) {
tmpLevelOneRow[ "Bitmap2" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.IfTotalOfficeDrProductionIsDown ] );
} else if( m_footnoteFlags[ 1 ] && m_footnoteFlags[ 3 ] ) {
tmpLevelOneRow[ "Bitmap2" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.IfHygieneProductionIsDown ] );
} else {
tmpLevelOneRow[ "Bitmap2" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.None ] );
}
if( m_footnoteFlags[ 1 ] && m_footnoteFlags[ 2 ] && m_footnoteFlags[ 3 ] ) {
tmpLevelOneRow[ "Bitmap3" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.IfHygieneProductionIsDown ] );
} else {
tmpLevelOneRow[ "Bitmap3" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.None ] );
}
// The level two and three rows for this group are written, using levelOneKey, before the level one
// row itself is added. The ref counters carry the level two and three keys across groups, so each
// key is used once.
FillFootnotes1or2( levelOneKey, ref levelTwoKey, ref levelThreeKey );
m_levelOneTable.Rows.Add( tmpLevelOneRow );
}
// Hygiene gets its own group only when flag 1 is clear. When flag 1 is set, FillFootnotes1or2
// already includes the hygiene titles.
if( !m_footnoteFlags[ 1 ] && m_footnoteFlags[ 3 ] ) {
levelOneKey++;
tmpLevelOneRow = m_levelOneTable.NewRow();
tmpLevelOneRow[ "LevelOneKey" ] = levelOneKey;
tmpLevelOneRow[ "Bitmap1" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.IfHygieneProductionIsDown ] );
tmpLevelOneRow[ "Bitmap2" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.None ] );
tmpLevelOneRow[ "Bitmap3" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.None ] );
FillFootnotes3( levelOneKey, ref levelTwoKey, ref levelThreeKey );
m_levelOneTable.Rows.Add( tmpLevelOneRow );
}
// Flag 4 leads a group that also shows the new patient icon when flag 7 is set. FillFootnotes4and7
// picks its titles from flag 4.
if( m_footnoteFlags[ 4 ] ) {
levelOneKey++;
tmpLevelOneRow = m_levelOneTable.NewRow();
tmpLevelOneRow[ "LevelOneKey" ] = levelOneKey;
tmpLevelOneRow[ "Bitmap1" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.CaseAcceptanceOrNPitIsLow ] );
if( m_footnoteFlags[ 7 ] ) {
tmpLevelOneRow[ "Bitmap2" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.IfNPanalysisIsLow ] );
} else {
tmpLevelOneRow[ "Bitmap2" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.None ] );
}
tmpLevelOneRow[ "Bitmap3" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.None ] );
FillFootnotes4and7( levelOneKey, ref levelTwoKey, ref levelThreeKey );
m_levelOneTable.Rows.Add( tmpLevelOneRow );
}
// Collections group. Bitmap1 is the collections-down icon when flag 5 is set, otherwise the
// over-the-counter icon. The over-the-counter icon moves to second place only when both flags are
// set.
if( m_footnoteFlags[ 5 ] || m_footnoteFlags[ 6 ] ) {
levelOneKey++;
tmpLevelOneRow = m_levelOneTable.NewRow();
tmpLevelOneRow[ "LevelOneKey" ] = levelOneKey;
if( m_footnoteFlags[ 5 ] ) {
tmpLevelOneRow[ "Bitmap1" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.IfYourCollectionsAreDown ] );
} else {
tmpLevelOneRow[ "Bitmap1" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.IfOverTheCounterCollectionsAreLow ] );
}
if( m_footnoteFlags[ 5 ] && m_footnoteFlags[ 6 ] ) {
tmpLevelOneRow[ "Bitmap2" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.IfOverTheCounterCollectionsAreLow ] );
} else {
tmpLevelOneRow[ "Bitmap2" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.None ] );
}
tmpLevelOneRow[ "Bitmap3" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.None ] );
FillFootnotes5and6( levelOneKey, ref levelTwoKey, ref levelThreeKey );
m_levelOneTable.Rows.Add( tmpLevelOneRow );
}
// Flag 7 gets its own group only when flag 4 is clear. It reuses FillFootnotes4and7, which then
// chooses the alternate titles.
if( !m_footnoteFlags[ 4 ] && m_footnoteFlags[ 7 ] ) {
levelOneKey++;
tmpLevelOneRow = m_levelOneTable.NewRow();
tmpLevelOneRow[ "LevelOneKey" ] = levelOneKey;
tmpLevelOneRow[ "Bitmap1" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.IfNPanalysisIsLow ] );
tmpLevelOneRow[ "Bitmap2" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.None ] );
tmpLevelOneRow[ "Bitmap3" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.None ] );
FillFootnotes4and7( levelOneKey, ref levelTwoKey, ref levelThreeKey );
m_levelOneTable.Rows.Add( tmpLevelOneRow );
}
// The referral, doctor and marketing referral, and compliance flags each form a single-icon group
// with its own fill method.
if( m_footnoteFlags[ 8 ] ) {
levelOneKey++;
tmpLevelOneRow = m_levelOneTable.NewRow();
tmpLevelOneRow[ "LevelOneKey" ] = levelOneKey;
tmpLevelOneRow[ "Bitmap1" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.IfFewPatientReferrals ] );
tmpLevelOneRow[ "Bitmap2" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.None ] );
tmpLevelOneRow[ "Bitmap3" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.None ] );
FillFootnotes8( levelOneKey, ref levelTwoKey, ref levelThreeKey );
m_levelOneTable.Rows.Add( tmpLevelOneRow );
}
if( m_footnoteFlags[ 9 ] ) {
levelOneKey++;
tmpLevelOneRow = m_levelOneTable.NewRow();
tmpLevelOneRow[ "LevelOneKey" ] = levelOneKey;
tmpLevelOneRow[ "Bitmap1" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.IfRefByDrAndMarketingLow ] );
tmpLevelOneRow[ "Bitmap2" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.None ] );
tmpLevelOneRow[ "Bitmap3" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.None ] );
FillFootnotes9( levelOneKey, ref levelTwoKey, ref levelThreeKey );
m_levelOneTable.Rows.Add( tmpLevelOneRow );
}
if( m_footnoteFlags[ 10 ] ) {
levelOneKey++;
tmpLevelOneRow = m_levelOneTable.NewRow();
tmpLevelOneRow[ "LevelOneKey" ] = levelOneKey;
tmpLevelOneRow[ "Bitmap1" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.IfCCComplianceIsLow ] );
tmpLevelOneRow[ "Bitmap2" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.None ] );
tmpLevelOneRow[ "Bitmap3" ] = GetBitmapData( m_varianceIconArray[ (int)EVarianceIcon.None ] );
FillFootnotes10( levelOneKey, ref levelTwoKey, ref levelThreeKey );
m_levelOneTable.Rows.Add( tmpLevelOneRow );
}
}
/// <summary>
/// Adds one level two row with the compliance title and fills its subtitles and recommendations.
/// The subtitle numbering restarts at 1, and the returned key is written back to levelThreeKey so
/// the next group continues after it.
/// </summary>
private void FillFootnotes10( int levelOneKey, ref int levelTwoKey, ref int levelThreeKey ) {
DataRow tmpLevelTwoRow = m_levelTwoTable.NewRow();
levelTwoKey++;
tmpLevelTwoRow[ "LevelOneKey" ] = levelOneKey;
tmpLevelTwoRow[ "LevelTwoKey" ] = levelTwoKey;
// The column name is spelled Tilte, and it must match the LevelTwoDataTable column name, because
// DataRow throws for a name the table does not have.
tmpLevelTwoRow[ "Tilte" ] = RecommendationsText.m_contCareComplianceIsLowFootnoteTitle;
levelThreeKey = FillLevelThreeAndFour( levelTwoKey, levelThreeKey, m_recommendationsText.m_contCareComplianceIsLow, m_recommendationsText.m_contCareComplianceIsLowPart1, m_recommendationsText.m_contCareComplianceIsLowPart2, true );
m_levelTwoTable.Rows.Add( tmpLevelTwoRow );
}
private void FillFootnotes9( int levelOneKey, ref int levelTwoKey, ref int levelThreeKey ) {
DataRow tmpLevelTwoRow = m_levelTwoTable.NewRow();
levelTwoKey++;
tmpLevelTwoRow[ "LevelOneKey" ] = levelOneKey;
tmpLevelTwoRow[ "LevelTwoKey" ] = levelTwoKey;
tmpLevelTwoRow[ "Tilte" ] = RecommendationsText.m_numReferredByDoctorAreLowFootnoteTitle;
// A null second array means the second subtitle gets no recommendation rows.
levelThreeKey = FillLevelThreeAndFour( levelTwoKey, levelThreeKey, m_recommendationsText.m_numReferredByDoctorAreLow, m_recommendationsText.m_numReferredByDoctorAreLowPart1, null, true );
m_levelTwoTable.Rows.Add( tmpLevelTwoRow );
}
/// <summary>
/// Referral group: one title, with recommendations under the first two subtitles, and numbering
/// restarted at 1.
/// </summary>
private void FillFootnotes8( int levelOneKey, ref int levelTwoKey, ref int levelThreeKey ) {
DataRow tmpLevelTwoRow = m_levelTwoTable.NewRow();
levelTwoKey++;
tmpLevelTwoRow[ "LevelOneKey" ] = levelOneKey;
tmpLevelTwoRow[ "LevelTwoKey" ] = levelTwoKey;
tmpLevelTwoRow[ "Tilte" ] = RecommendationsText.m_numPatReferralsTooLowFootnoteTitle;
levelThreeKey = FillLevelThreeAndFour( levelTwoKey, levelThreeKey, m_recommendationsText.m_numPatReferralsTooLow, m_recommendationsText.m_numPatReferralsTooLowPart1, m_recommendationsText.m_numPatReferralsTooLowPart2, true );
m_levelTwoTable.Rows.Add( tmpLevelTwoRow );
}
/// <summary>
/// Adds the collections-down title only when flag 5 is set, then always adds the over-the-counter
/// title. The over-the-counter subtitles restart their numbering only when flag 5 is clear, so with
/// both flags set they continue the numbering of the collections list.
/// </summary>
private void FillFootnotes5and6( int levelOneKey, ref int levelTwoKey, ref int levelThreeKey ) {
DataRow tmpLevelTwoRow;
if( m_footnoteFlags[ 5 ] ) {
tmpLevelTwoRow = m_levelTwoTable.NewRow();
levelTwoKey++;
tmpLevelTwoRow[ "LevelOneKey" ] = levelOneKey;
tmpLevelTwoRow[ "LevelTwoKey" ] = levelTwoKey;
tmpLevelTwoRow[ "Tilte" ] = RecommendationsText.m_yourCollectionsAreDownFootnoteTitle;
levelThreeKey = FillLevelThreeAndFour( levelTwoKey, levelThreeKey, m_recommendationsText.m_yourCollectionsAreDown, m_recommendationsText.m_yourCollectionsAreDownPart1, m_recommendationsText.m_yourCollectionsAreDownPart2, true );
m_levelTwoTable.Rows.Add( tmpLevelTwoRow );
}
if( m_footnoteFlags[ 5 ] || m_footnoteFlags[ 6 ] ) {
tmpLevelTwoRow = m_levelTwoTable.NewRow();
levelTwoKey++;
tmpLevelTwoRow[ "LevelOneKey" ] = levelOneKey;
tmpLevelTwoRow[ "LevelTwoKey" ] = levelTwoKey;
tmpLevelTwoRow[ "Tilte" ] = RecommendationsText.m_OTC_CollectionsAreDownFootnoteTitle;
bool resetCount = false;
if( !m_footnoteFlags[ 5 ] ) {
resetCount = true;
}
levelThreeKey = FillLevelThreeAndFour( levelTwoKey, levelThreeKey, m_recommendationsText.m_OTC_CollectionsAreDown, m_recommendationsText.m_OTC_CollectionsAreDownPart1, m_recommendationsText.m_OTC_CollectionsAreDownPart2, resetCount );
m_levelTwoTable.Rows.Add( tmpLevelTwoRow );
}
}
/// <summary>
/// Adds two level two rows. Each takes its first or alternate title depending on flag 4. The first
/// list restarts numbering at 1, and the second continues it. The second list gets recommendations
/// under its second subtitle only when flag 4 is set.
/// </summary>
private void FillFootnotes4and7( int levelOneKey, ref int levelTwoKey, ref int levelThreeKey ) {
DataRow tmpLevelTwoRow = m_levelTwoTable.NewRow();
levelTwoKey++;
tmpLevelTwoRow[ "LevelOneKey" ] = levelOneKey;
tmpLevelTwoRow[ "LevelTwoKey" ] = levelTwoKey;
if( m_footnoteFlags[ 4 ] ) {
tmpLevelTwoRow[ "Tilte" ] = RecommendationsText.m_caseAcceptanceIsLowFootnoteTitle;
} else {
tmpLevelTwoRow[ "Tilte" ] = RecommendationsText.m_caseAcceptanceIsLowFootnoteTitle2;
}
levelThreeKey = FillLevelThreeAndFour( levelTwoKey, levelThreeKey, m_recommendationsText.m_caseAcceptanceIsLow, m_recommendationsText.m_caseAcceptanceIsLowPart1, null, true );
m_levelTwoTable.Rows.Add( tmpLevelTwoRow );
tmpLevelTwoRow = m_levelTwoTable.NewRow();
levelTwoKey++;
tmpLevelTwoRow[ "LevelOneKey" ] = levelOneKey;
tmpLevelTwoRow[ "LevelTwoKey" ] = levelTwoKey;
if( m_footnoteFlags[ 4 ] ) {
tmpLevelTwoRow[ "Tilte" ] = RecommendationsText.m_amountOfTreatmentAcceptedIsLowFootnoteTitle;
} else {
tmpLevelTwoRow[ "Tilte" ] = RecommendationsText.m_amountOfTreatmentAcceptedIsLowFootnoteTitle2;
}
if( m_footnoteFlags[ 4 ] ) {
levelThreeKey = FillLevelThreeAndFour( levelTwoKey, levelThreeKey, m_recommendationsText.m_amountOfTreatmentAcceptedIsLow, m_recommendationsText.m_amountOfTreatmentAcceptedIsLowPart1, m_recommendationsText.m_amountOfTreatmentAcceptedIsLowPart2, false );
} else {
levelThreeKey = FillLevelThreeAndFour( levelTwoKey, levelThreeKey, m_recommendationsText.m_amountOfTreatmentAcceptedIsLow, m_recommendationsText.m_amountOfTreatmentAcceptedIsLowPart1, null, false );
}
m_levelTwoTable.Rows.Add( tmpLevelTwoRow );
}
/// <summary>
/// Adds the office or doctor production title, chosen by flag 1. When flag 1 is set it also adds
/// the hygiene title, and it always adds the no-show title. Only the first list restarts the
/// subtitle numbering, so the later lists continue it.
/// </summary>
private void FillFootnotes1or2( int levelOneKey, ref int levelTwoKey, ref int levelThreeKey ) {
DataRow tmpLevelTwoRow = m_levelTwoTable.NewRow();
levelTwoKey++;
tmpLevelTwoRow[ "LevelOneKey" ] = levelOneKey;
tmpLevelTwoRow[ "LevelTwoKey" ] = levelTwoKey;
if( m_footnoteFlags[ 1 ] ) {
tmpLevelTwoRow[ "Tilte" ] = RecommendationsText.m_officeOrDrProdIsDownFootnoteTitle;
} else {
tmpLevelTwoRow[ "Tilte" ] = RecommendationsText.m_officeOrDrProdIsDownFootnoteTitle2;
}
levelThreeKey = FillLevelThreeAndFour( levelTwoKey, levelThreeKey, m_recommendationsText.m_officeOrDrProdIsDown, m_recommendationsText.m_officeOrDrProdIsDownPart1, m_recommendationsText.m_officeOrDrProdIsDownPart2, true );
m_levelTwoTable.Rows.Add( tmpLevelTwoRow );
if( m_footnoteFlags[ 1 ] ) {
tmpLevelTwoRow = m_levelTwoTable.NewRow();
levelTwoKey++;
tmpLevelTwoRow[ "LevelOneKey" ] = levelOneKey;
tmpLevelTwoRow[ "LevelTwoKey" ] = levelTwoKey;
tmpLevelTwoRow[ "Tilte" ] = RecommendationsText.m_hygieneProductionIsDownFootnoteTitle;
levelThreeKey = FillLevelThreeAndFour( levelTwoKey, levelThreeKey, m_recommendationsText.m_hygieneProductionIsDown, m_recommendationsText.m_hygieneProductionIsDownPart1, null, false );
m_levelTwoTable.Rows.Add( tmpLevelTwoRow );
}
tmpLevelTwoRow = m_levelTwoTable.NewRow();
levelTwoKey++;
tmpLevelTwoRow[ "LevelOneKey" ] = levelOneKey;
tmpLevelTwoRow[ "LevelTwoKey" ] = levelTwoKey;
tmpLevelTwoRow[ "Tilte" ] = RecommendationsText.m_highNumOfNoShowsFootnoteTitle;
levelThreeKey = FillLevelThreeAndFour( levelTwoKey, levelThreeKey, m_recommendationsText.m_highNumOfNoShows, m_recommendationsText.m_highNumOfNoShowsPart1, m_recommendationsText.m_highNumOfNoShowsPart2, false );
m_levelTwoTable.Rows.Add( tmpLevelTwoRow );
}
/// <summary>
/// Hygiene-only group: the hygiene title, then the no-show title with the hygienist-specific
/// recommendation arrays. Numbering restarts only for the first.
/// </summary>
private void FillFootnotes3( int levelOneKey, ref int levelTwoKey, ref int levelThreeKey ) {
DataRow tmpLevelTwoRow = m_levelTwoTable.NewRow();
levelTwoKey++;
tmpLevelTwoRow[ "LevelOneKey" ] = levelOneKey;
tmpLevelTwoRow[ "LevelTwoKey" ] = levelTwoKey;
tmpLevelTwoRow[ "Tilte" ] = RecommendationsText.m_hygieneProductionIsDownFootnoteTitle;
levelThreeKey = FillLevelThreeAndFour( levelTwoKey, levelThreeKey, m_recommendationsText.m_hygieneProductionIsDown, m_recommendationsText.m_hygieneProductionIsDownPart1, null, true );
m_levelTwoTable.Rows.Add( tmpLevelTwoRow );
tmpLevelTwoRow = m_levelTwoTable.NewRow();
levelTwoKey++;
tmpLevelTwoRow[ "LevelOneKey" ] = levelOneKey;
tmpLevelTwoRow[ "LevelTwoKey" ] = levelTwoKey;
tmpLevelTwoRow[ "Tilte" ] = RecommendationsText.m_highNumOfNoShowsFootnoteTitle;
levelThreeKey = FillLevelThreeAndFour( levelTwoKey, levelThreeKey, m_recommendationsText.m_highNumOfNoShows, m_recommendationsText.m_highNumOfNoShowsPart1ForHyg, m_recommendationsText.m_highNumOfNoShowsPart2ForHyg, false );
m_levelTwoTable.Rows.Add( tmpLevelTwoRow );
}
/// <summary>
/// Adds one level three row per entry in levelThreeArray, each with the next key and a numbered
/// subtitle. The first subtitle gets the levelFourPart1 rows and the second the levelFourPart2
/// rows; any later subtitles get none. It returns the last key used. Example: starting at 1000 with
/// three subtitles gives keys 1001 to 1003, with recommendations under 1001 and 1002, and 1003
/// returned.
/// </summary>
private int FillLevelThreeAndFour( int levelTwoKey, int levelThreeKey, string[] levelThreeArray, string[] levelFourPart1, string[] levelFourPart2, bool resetCount ) {
// When resetCount is false, numbering continues from the previous call. That is how several level
// two titles share one numbered list.
if( resetCount ) {
m_currentSubTitleNumber = 1;
}
int returnKey = levelThreeKey;
int lvl3cnt;
int lvl4cnt;
DataRow tmpLevelThreeRow;
DataRow tmpLevelFourRow;
int arraySize = levelThreeArray.Length;
int lvl4len = 0;
string[] lvl4array = null;
for( lvl3cnt = 0; lvl3cnt < arraySize; lvl3cnt++ ) {
returnKey++;
lvl4array = null;
tmpLevelThreeRow = m_levelThreeTable.NewRow();
tmpLevelThreeRow[ "LevelTwoKey" ] = levelTwoKey;
tmpLevelThreeRow[ "LevelThreeKey" ] = returnKey;
// Subtitle text is the current number, a period and a space, then the entry, for example "3. "
// followed by the text.
tmpLevelThreeRow[ "SubTitle" ] = ( m_currentSubTitleNumber ).ToString() + ". " + levelThreeArray[ lvl3cnt ];
m_levelThreeTable.Rows.Add( tmpLevelThreeRow );
if( lvl3cnt == 0 ) {
lvl4array = levelFourPart1;
} else if( lvl3cnt == 1 ) {
lvl4array = levelFourPart2;
}
// A null array gives zero recommendation rows instead of failing.
if( lvl4array != null ) {
lvl4len = lvl4array.Length;
} else {
lvl4len = 0;
}
// Level four rows have no key of their own; they point to their subtitle through LevelThreeKey.
for( lvl4cnt = 0; lvl4cnt < lvl4len; lvl4cnt++ ) {
tmpLevelFourRow = m_levelFourTable.NewRow();
tmpLevelFourRow[ "LevelThreeKey" ] = returnKey;
tmpLevelFourRow[ "Recommendation" ] = lvl4array[ lvl4cnt ];
m_levelFourTable.Rows.Add( tmpLevelFourRow );
}
m_currentSubTitleNumber++;
}
return returnKey;
}
/// <summary>
/// Converts a flag image to bytes with the shared ImageConverter. The array sized from width times
/// height only supplies the byte[] type to ConvertTo, and the converter's result replaces it.
/// </summary>
private byte[] GetBitmapData( Image FlagIcon ) {
byte[] tmpFlagIcon = null;
int actualHeight = FlagIcon.Height;
tmpFlagIcon = new byte[ FlagIcon.Width * actualHeight ];
tmpFlagIcon = (byte[])m_ic.ConvertTo( (Bitmap)FlagIcon, tmpFlagIcon.GetType() );
return tmpFlagIcon;
}
/// <summary>
/// True when any of the five graph options is set. The section filters are not checked here.
/// </summary>
private bool IncludeGraphs() {
bool tmpReturn = false;
if( m_databaseData.m_filterOptions.Include_SM_Graphs || m_databaseData.m_filterOptions.IncludeCollectionsGraphs || m_databaseData.m_filterOptions.IncludeContinuingCareGraphs || m_databaseData.m_filterOptions.IncludePatAnalysisGraphs || m_databaseData.m_filterOptions.IncludeProdGraphs ) {
tmpReturn = true;
}
return tmpReturn;
}
/// <summary>
/// Fills the chart header row, three schedule management rows, four production and referral rows,
/// and then the collections and continuing care charts. These always run together once any graph
/// option is on.
/// </summary>
private void FormatGraphs() {
int dataNumber = 0;
SchedManagementTable = m_DataSet.Tables[ "SchedManagement" ];
DataAveDailyProdTable = m_DataSet.Tables[ "DataPrevMtdYtdB" ];
ChartHeadersTable = m_DataSet.Tables[ "ChartHeaders" ];
DataRow dataRow;
DataRow tmpRow = ChartHeadersTable.NewRow();
// Each chart title is the upper-case section name followed by the as-of date.
tmpRow[ "Production" ] = "PRODUCTION as of " + DateUtilities.DateToString( m_databaseData.m_asOfDate, "MM/dd/yyyy" );
tmpRow[ "Collections" ] = "COLLECTIONS as of " + DateUtilities.DateToString( m_databaseData.m_asOfDate, "MM/dd/yyyy" );
tmpRow[ "NewPatAnalysis" ] = "NEW PATIENT ANALYSIS as of " + DateUtilities.DateToString( m_databaseData.m_asOfDate, "MM/dd/yyyy" );
tmpRow[ "ContinuingCare" ] = "CONTINUING CARE as of " + DateUtilities.DateToString( m_databaseData.m_asOfDate, "MM/dd/yyyy" );
tmpRow[ "SchedManagement" ] = "SCHEDULE MANAGEMENT as of " + DateUtilities.DateToString( m_databaseData.m_asOfDate, "MM/dd/yyyy" );
ChartHeadersTable.Rows.Add( tmpRow );
//Schedule Man col prev month
dataRow = SchedManagementTable.NewRow();
// dataNumber is shared between the schedule management and production tables, so their keys run 0
// to 2 and then 3 to 6.
dataRow [ "smKey" ] = dataNumber++;
dataRow [ "smMonthName" ] = m_lastMonth;
dataRow[ "RevLostFromBrokeAppt" ] = m_allProviders.MTD_prevTotalBrokenApptRevenueLost;
dataRow[ "DentValueOfUHours" ] = m_allProviders.MTD_prevTotalValueOfDentistUnfilledHours;
dataRow[ "HygValueOfUHours" ] = m_allProviders.MTD_prevTotalValueOfHygienistUnfilledHours;
SchedManagementTable.Rows.Add( dataRow );
//Schedule Man col actual month
dataRow = SchedManagementTable.NewRow();
dataRow [ "smKey" ] = dataNumber++;
dataRow [ "smMonthName" ] = m_thisMonth;
dataRow[ "RevLostFromBrokeAppt" ] = m_allProviders.MTD_totalBrokenApptRevenueLost;
dataRow[ "DentValueOfUHours" ] = m_allProviders.MTD_totalValueOfDentistUnfilledHours;
dataRow[ "HygValueOfUHours" ] = m_allProviders.MTD_totalValueOfHygienistUnfilledHours;
SchedManagementTable.Rows.Add( dataRow );
//Schedule Man col next month
dataRow = SchedManagementTable.NewRow();
dataRow [ "smKey" ] = dataNumber++;
dataRow [ "smMonthName" ] = m_nextMonth;
dataRow[ "RevLostFromBrokeAppt" ] = m_allProviders.Next_totalBrokenApptRevenueLost;
dataRow[ "DentValueOfUHours" ] = m_allProviders.Next_totalValueOfDentistUnfilledHours;
dataRow[ "HygValueOfUHours" ] = m_allProviders.Next_totalValueOfHygienistUnfilledHours;
SchedManagementTable.Rows.Add( dataRow );
//production graph last month
dataRow = DataAveDailyProdTable.NewRow();
dataRow [ "PMYB_Key" ] = dataNumber++;
dataRow [ "MonthName" ] = m_lastMonth;
// Average daily production strings are parsed through StringToDecimal, so text that cannot be
// parsed becomes 0 instead of throwing.
dataRow [ "PracticeAveProd" ] = StringToDecimal( m_allProviders.MTD_prevTotalAverageDailyProduction );
dataRow [ "DentistAveProd" ] = StringToDecimal( m_allProviders.MTD_prevTotalDentistAverageDailyProduction );
dataRow [ "HygienistAveProd" ] = StringToDecimal( m_allProviders.MTD_prevTotalHygienistAverageDailyProduction );
// Percentages are divided by 100 to give fractions for the charts. For example, 45 becomes 0.45.
dataRow [ "TxCaseAccept" ] = (decimal)m_allProviders.ProductionData.MTD_prevTotalAmountOfTxAccepted_percent / 100;
dataRow [ "RefByPatient" ] = m_databaseData.Patient_Data.MTD_prevPercentOfNewPatientsReferredBYPatient / 100;
dataRow [ "RefByDoctor" ] = m_databaseData.Patient_Data.MTD_prevPercentOfNewPatientsReferredBYDrPerson / 100;
dataRow [ "RefByMarketing" ] = m_databaseData.Patient_Data.MTD_prevPercentOfNewPatientsReferredBYMarketing / 100;
dataRow [ "NewPatCaseAccept" ] = m_databaseData.Patient_Data.MTD_prevPercentOfTxAccepted / 100;
// Collection percentages are made absolute after dividing, so the chart does not depend on the
// stored sign.
dataRow [ "AdjustedCollections" ] = AbsoluteValue( ( (decimal)m_allProviders.m_CollectionsData.MTD_prevAdjustedCollections_percent / 100 ) );
dataRow [ "OTCCollections" ] = AbsoluteValue( ( (decimal)m_allProviders.m_CollectionsData.MTD_prevOTCCollections_percent / 100 ) );
dataRow [ "PatientPotential" ] = m_databaseData.Patient_Data.MTD_prevAverageNewPatientPotential;
DataAveDailyProdTable.Rows.Add( dataRow );
//production graph actual month
dataRow = DataAveDailyProdTable.NewRow();
dataRow [ "PMYB_Key" ] = dataNumber++;
dataRow [ "MonthName" ] = m_thisMonth;
dataRow [ "PracticeAveProd" ] = StringToDecimal( m_allProviders.MTD_totalAverageDailyProduction );
dataRow [ "DentistAveProd" ] = StringToDecimal( m_allProviders.MTD_totalDentistAverageDailyProduction );
dataRow [ "HygienistAveProd" ] = StringToDecimal( m_allProviders.MTD_totalHygienistAverageDailyProduction );
dataRow [ "TxCaseAccept" ] = (decimal)m_allProviders.ProductionData.MTD_totalAmountOfTxAccepted_percent / 100;
dataRow [ "RefByPatient" ] = m_databaseData.Patient_Data.MTD_percentOfNewPatientsReferredBYPatient / 100;
dataRow [ "RefByDoctor" ] = m_databaseData.Patient_Data.MTD_percentOfNewPatientsReferredBYDrPerson / 100;
dataRow [ "RefByMarketing" ] = m_databaseData.Patient_Data.MTD_percentOfNewPatientsReferredBYMarketing / 100;
dataRow [ "NewPatCaseAccept" ] = m_databaseData.Patient_Data.MTD_percentOfTxAccepted / 100;
dataRow [ "AdjustedCollections" ] = AbsoluteValue( ( (decimal)m_allProviders.m_CollectionsData.MTD_actualAdjustedCollections_percent / 100 ) );
dataRow [ "OTCCollections" ] = AbsoluteValue( ( (decimal)m_allProviders.m_CollectionsData.MTD_actualOTCCollections_percent / 100 ) );
dataRow [ "PatientPotential" ] = m_databaseData.Patient_Data.MTD_averageNewPatientPotential;
DataAveDailyProdTable.Rows.Add( dataRow );
//production graph ytd
dataRow = DataAveDailyProdTable.NewRow();
dataRow [ "PMYB_Key" ] = dataNumber++;
dataRow [ "MonthName" ] = "YTD";
dataRow [ "PracticeAveProd" ] = StringToDecimal( m_allProviders.YTD_totalAverageDailyProduction );
dataRow [ "DentistAveProd" ] = StringToDecimal( m_allProviders.YTD_totalDentistAverageDailyProduction );
dataRow [ "HygienistAveProd" ] = StringToDecimal( m_allProviders.YTD_totalHygienistAverageDailyProduction );
dataRow [ "TxCaseAccept" ] = (decimal)m_allProviders.ProductionData.YTD_totalAmountOfTxAccepted_percent / 100;
dataRow [ "RefByPatient" ] = m_databaseData.Patient_Data.YTD_percentOfNewPatientsReferredBYPatient / 100;
dataRow [ "RefByDoctor" ] = m_databaseData.Patient_Data.YTD_percentOfNewPatientsReferredBYDrPerson / 100;
dataRow [ "RefByMarketing" ] = m_databaseData.Patient_Data.YTD_percentOfNewPatientsReferredBYMarketing / 100;
dataRow [ "NewPatCaseAccept" ] = m_databaseData.Patient_Data.YTD_percentOfTxAccepted / 100;
dataRow [ "AdjustedCollections" ] = AbsoluteValue( ( (decimal)m_allProviders.m_CollectionsData.YTD_actualAdjustedCollections_percent / 100 ) );
dataRow [ "OTCCollections" ] = AbsoluteValue( ( (decimal)m_allProviders.m_CollectionsData.YTD_actualOTCCollections_percent / 100 ) );
dataRow [ "PatientPotential" ] = m_databaseData.Patient_Data.YTD_averageNewPatientPotential;
DataAveDailyProdTable.Rows.Add( dataRow );
// The fourth row holds the month benchmarks, computed for the active patient base with multiplier
// 1 for the production values and from the other benchmarks for the rest.
dataRow = DataAveDailyProdTable.NewRow();
dataRow [ "PMYB_Key" ] = dataNumber++;
dataRow [ "MonthName" ] = "Benchmark";
dataRow [ "PracticeAveProd" ] = m_productionBenchmarks.AverageDailyProductionMTDBenchmark( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 );
dataRow [ "DentistAveProd" ] = m_productionBenchmarks.DentistAverageDailyProductionMTDBenchmark( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 );
dataRow [ "HygienistAveProd" ] = m_productionBenchmarks.HygienistAverageDailyProductionMTDBenchmark( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 );
dataRow [ "TxCaseAccept" ] = m_productionBenchmarks.GetAmountOfTxAcceptedMTDBenchmark( (decimal)m_databaseData.m_numActivePatientBaseByLastVisit, 1 );
dataRow [ "RefByPatient" ] = m_otherBenchmarks.NumOfNewPatientsReferredBYPatientMTDBenchmark();
dataRow [ "RefByDoctor" ] = m_otherBenchmarks.NumOfNewPatientsReferredBYDoctorPersonMTDBenchmark();
dataRow [ "RefByMarketing" ] = m_otherBenchmarks.NumOfNewPatientsReferredBYMarketingMTDBenchmark();
dataRow [ "NewPatCaseAccept" ] = m_otherBenchmarks.GetAmountAcceptedByNewPatientsMTDBenchmark();
dataRow [ "AdjustedCollections" ] = m_otherBenchmarks.GetAdjustedCollectionsMTDBenchmark();
dataRow [ "OTCCollections" ] = m_otherBenchmarks.GetOverTheCounterCollectionsMTDBenchmark();
dataRow [ "PatientPotential" ] = m_otherBenchmarks.AverageNewPatientsPotentialMTDBenchmark();
DataAveDailyProdTable.Rows.Add( dataRow );
FormatCollectionsGraph();
FormatContCareGraph();
}
/// <summary>
/// Parses text as a decimal. On any failure, including null, it writes the message to the console
/// and returns 0.
/// </summary>
private decimal StringToDecimal( string value ) {
decimal tmpReturn;
tmpReturn = 0;
try {
tmpReturn = decimal.Parse( value );
} catch( Exception e ) {
System.Console.WriteLine( "error converting string to decimal" + e.Message );
}
return tmpReturn;
}
/// <summary>
/// Writes one MainInfo row of 1 or 0 switches. Each chart shows only when both its section and its
/// graph option are on. Recommendations show only when footnotes are requested and at least one
/// flag is set. The row also carries today's date.
/// </summary>
private void FormatMainInfo() {
int tmpVal = 0;
m_mainInfoTable = m_DataSet.Tables[ "MainInfo" ];
DataRow tmpRow = m_mainInfoTable.NewRow();
if( m_databaseData.m_filterOptions.IncludeProdGraphs && m_databaseData.m_filterOptions.Production ) {
tmpVal = 1;
} else {
tmpVal = 0;
}
tmpRow [ "GraphsProduction" ] = tmpVal;
if( m_databaseData.m_filterOptions.IncludeCollectionsGraphs && m_databaseData.m_filterOptions.Collections ) {
tmpVal = 1;
} else {
tmpVal = 0;
}
tmpRow [ "GraphsCollections" ] = tmpVal;
if( m_databaseData.m_filterOptions.IncludePatAnalysisGraphs && m_databaseData.m_filterOptions.NewPatAnalysis ) {
tmpVal = 1;
} else {
tmpVal = 0;
}
tmpRow [ "GraphsAnalysis" ] = tmpVal;
if( m_databaseData.m_filterOptions.Include_SM_Graphs && m_databaseData.m_filterOptions.ScheduleManagement ) {
tmpVal = 1;
} else {
tmpVal = 0;
}
tmpRow [ "GraphsScheduleMan" ] = tmpVal;
if( m_databaseData.m_filterOptions.IncludeContinuingCareGraphs && m_databaseData.m_filterOptions.ContinuingCare ) {
tmpVal = 1;
} else {
tmpVal = 0;
}
tmpRow[ "GraphContCare" ] = tmpVal;
bool tmpReco = false;
// Any true flag in the whole array, including index 0, counts as a reason to show recommendations.
foreach( var item in m_footnoteFlags ) {
if( item ) {
tmpReco = true;
}
}
if( ( m_databaseData.m_filterOptions.IncludeFootnotes ) && ( tmpReco != false ) ) {
tmpRow[ "Recommendations" ] = 1;
} else {
tmpRow[ "Recommendations" ] = 0;
}
tmpRow[ "ReportDate" ] = DateUtilities.DateToString( DateTime.Today, "MM/dd/yyyy" );
m_mainInfoTable.Rows.Add( tmpRow );
}
/// <summary>
/// Fills three collections chart rows: last month, this month and the benchmark. The A/R ratios
/// come from FillARRatios, and the over-90 percentages are divided by 100 to give fractions.
/// </summary>
private void FormatCollectionsGraph() {
int dataRow = 0;
CollectionsTable = m_DataSet.Tables[ "CollectionsData" ];
DataRow tmpRow = CollectionsTable.NewRow();
tmpRow[ "C_Key" ] = dataRow++;
tmpRow[ "CMonthName" ] = m_lastMonth;
tmpRow[ "ARtoProduction" ] = MTD_prevARBalanceRatio;
tmpRow[ "ARover90Days" ] = m_databaseData.AR_balanceData.MTD_prevAR_Over90Percent / 100;
CollectionsTable.Rows.Add( tmpRow );
tmpRow = CollectionsTable.NewRow();
tmpRow[ "C_Key" ] = dataRow++;
tmpRow[ "CMonthName" ] = m_thisMonth;
tmpRow[ "ARtoProduction" ] = MTD_ActualARBalanceRatio;
tmpRow[ "ARover90Days" ] = m_databaseData.AR_balanceData.MTD_ActualAR_Over90Percent / 100;
CollectionsTable.Rows.Add( tmpRow );
tmpRow = CollectionsTable.NewRow();
tmpRow[ "C_Key" ] = dataRow++;
tmpRow[ "CMonthName" ] = "Benchmark";
// The benchmark row takes its values from the other benchmarks, which need no patient base.
tmpRow[ "ARtoProduction" ] = m_otherBenchmarks.GetAccountsReceivableMTDBenchmark();
tmpRow[ "ARover90Days" ] = m_otherBenchmarks.GetAROver90DaysMTDBenchmark();
CollectionsTable.Rows.Add( tmpRow );
}
/// <summary>
/// Fills four continuing care chart rows: prior overdue, last month, this month and next month.
/// Each holds the share of due patients with an appointment, as a fraction.
/// </summary>
private void FormatContCareGraph() {
int dataRow = 0;
ContCareTable = m_DataSet.Tables[ "ContCare" ];
DataRow tmpRow = ContCareTable.NewRow();
tmpRow[ "ccKey" ] = dataRow++;
tmpRow[ "ccMonthName" ] = "Prior";
tmpRow[ "PatsDueWithAppt" ] = m_databaseData.Patient_Data.Prior_overduePatientsDueWithApptPercentOfCCPatientsDue / 100;
ContCareTable.Rows.Add( tmpRow );
tmpRow = ContCareTable.NewRow();
tmpRow[ "ccKey" ] = dataRow++;
tmpRow[ "ccMonthName" ] = m_lastMonth;
tmpRow[ "PatsDueWithAppt" ] = m_databaseData.Patient_Data.MTD_prevPatientsDueWithApptPercentOfCCPatientsDue / 100;
ContCareTable.Rows.Add( tmpRow );
tmpRow = ContCareTable.NewRow();
tmpRow[ "ccKey" ] = dataRow++;
tmpRow[ "ccMonthName" ] = m_thisMonth;
tmpRow[ "PatsDueWithAppt" ] = m_databaseData.Patient_Data.MTD_patientsDueWithApptPercentOfCCPatientsDue / 100;
ContCareTable.Rows.Add( tmpRow );
tmpRow = ContCareTable.NewRow();
tmpRow[ "ccKey" ] = dataRow++;
tmpRow[ "ccMonthName" ] = m_nextMonth;
tmpRow[ "PatsDueWithAppt" ] = m_databaseData.Patient_Data.NextMonth_patientsDueWithApptPercentOfCCPatientsDue / 100;
ContCareTable.Rows.Add( tmpRow );
}
/// <summary>
/// Writes the SCHEDULE MANAGEMENT header and a block of four-column rows. The rows cover hourly
/// production, unfilled hours, scheduled hours, broken appointments and the value of unfilled
/// hours. None has a benchmark. One RowData object is reused for every row.
/// </summary>
private void FormatScheduleManagement( string sectionName, int totTypeKey, EOuterSectionKey OuterSectionKey ) {
int tmpKey = totTypeKey;
SectionData sectionData = new SectionData();
sectionData.SectionKey = (int)OuterSectionKey;
sectionData.SectionName = sectionName + " as of " + DateUtilities.DateToString( m_databaseData.m_asOfDate, "MM/dd/yyyy" );
sectionData.ActivePatBase = m_databaseData.m_numActivePatientBaseByLastVisit.ToString( "#,0" );
sectionData.MTDstring = string.Empty;
sectionData.YTDstring = string.Empty;
// SectionType 2 with the Benchmark caption set to the next month and NextActual also set, so next
// month's values, placed in MTD_Next, show under that caption.
sectionData.SectionType = 2;
sectionData.PrevActual = DateUtilities.DateToString( m_databaseData.m_firstDayOfPreviousMonth, "MMM yy" );
sectionData.Actual = "MTD " + DateUtilities.DateToString( m_databaseData.m_firstDayOfThisMonth, "MMM yy" );
sectionData.Benchmark = DateUtilities.DateToString( m_databaseData.m_firstDayOfNextMonth, "MMM yy" );
sectionData.Variance = string.Empty;
sectionData.YTDActual = "YTD " + DateUtilities.DateToString( m_databaseData.m_asOfDate, "MMM yy" );
sectionData.YTDBenchmark = string.Empty;
sectionData.YTDVariance = string.Empty;
sectionData.NextActual = DateUtilities.DateToString( m_databaseData.m_firstDayOfNextMonth, "MMM yy" );
AddSectionData( sectionData );
AddTotalsType( tmpKey, "Practice Totals", (int)OuterSectionKey );
RowData tmpRowData = new RowData();
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "Dentist Average Hourly Production";
tmpRowData.PrevActual = m_allProviders.MTD_prevTotalDentistAverageHourlyProductionString;
tmpRowData.Actual = m_allProviders.MTD_totalDentistAverageHourlyProductionString;
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
// Next month's figures come from the Next_ members of AllProviders.
tmpRowData.MTD_Next = m_allProviders.Next_totalDentistAverageHourlyProductionString;
tmpRowData.YTD_Actual = m_allProviders.YTD_totalDentistAverageHourlyProductionString;
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.FourMonthRightJustified;
AddTotPracRow( tmpRowData );
// The same RowData is filled again. Fields not assigned before an add keep the values from the
// previous row.
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "Dentist Unfilled Hours";
tmpRowData.PrevActual = m_allProviders.MTD_prevTotalDentistUnfilledHoursString;
tmpRowData.Actual = m_allProviders.MTD_totalDentistUnfilledHoursString;
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.MTD_Next = m_allProviders.Next_totalDentistUnfilledHoursString;
tmpRowData.YTD_Actual = m_allProviders.YTD_totalDentistUnfilledHoursString;
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.FourMonthRightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "Hygienist Average Hourly Production";
tmpRowData.PrevActual = m_allProviders.MTD_prevTotalHygienistAverageHourlyProductionString;
tmpRowData.Actual = m_allProviders.MTD_totalHygienistAverageHourlyProductionString;
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.MTD_Next = m_allProviders.Next_totalHygienistAverageHourlyProductionString;
tmpRowData.YTD_Actual = m_allProviders.YTD_totalHygienistAverageHourlyProductionString;
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.FourMonthRightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "Hygienist Unfilled Hours";
tmpRowData.PrevActual = m_allProviders.MTD_prevTotalHygienistUnfilledHoursString;
tmpRowData.Actual = m_allProviders.MTD_totalHygienistUnfilledHoursString;
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.MTD_Next = m_allProviders.Next_totalHygienistUnfilledHoursString;
tmpRowData.YTD_Actual = m_allProviders.YTD_totalHygienistUnfilledHoursString;
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.FourMonthRightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "Scheduled Hours";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_allProviders.MTD_prevTotalScheduledHours, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_allProviders.MTD_totalScheduledHours, true );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.MTD_Next = Utilities.GetMoneyString( m_allProviders.Next_totalScheduledHours, true );
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_allProviders.YTD_totalScheduledHours, true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
// Scheduled hours are the base of the broken appointment percentages, so all four percentage
// columns show 100%. The next rows reset MTD_Percent.
tmpRowData.PrevActualPercent = "100%";
tmpRowData.ActualPercent = "100%";
tmpRowData.MTD_Percent = "100%";
tmpRowData.YTD_percent = "100%";
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.FourMonthRightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "# of Broken Appointments not re-appointed";
tmpRowData.PrevActual = m_allProviders.MTD_prevTotalBrokenAppointments.ToString( "#,0" );
tmpRowData.Actual = m_allProviders.MTD_totalBrokenAppointments.ToString( "#,0" );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.MTD_Next = m_allProviders.Next_totalBrokenAppointments.ToString( "#,0" );
tmpRowData.YTD_Actual = m_allProviders.YTD_totalBrokenAppointments.ToString( "#,0" );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.MTD_Percent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.FourMonthRightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "Scheduled Hours for Broken Appts";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_allProviders.MTD_prevTotalBrokenApptScheduledHours, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_allProviders.MTD_totalBrokenApptScheduledHours, true );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.MTD_Next = Utilities.GetMoneyString( m_allProviders.Next_totalBrokenApptScheduledHours, true );
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_allProviders.YTD_totalBrokenApptScheduledHours, true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
// Broken appointment hours are shown as a percentage of the scheduled hours for each of the four
// periods.
tmpRowData.PrevActualPercent = m_allProviders.MTD_prevTotalBrokenApptPercentOfScheduled.ToString() + "%";
tmpRowData.ActualPercent = m_allProviders.MTD_totalBrokenApptPercentOfScheduled.ToString() + "%";
tmpRowData.MTD_Percent = m_allProviders.Next_totalBrokenApptPercentOfScheduled.ToString() + "%";
tmpRowData.YTD_percent = m_allProviders.YTD_totalBrokenApptPercentOfScheduled.ToString() + "%";
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.FourMonthRightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "Revenue Lost from Broken Appointments";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_allProviders.MTD_prevTotalBrokenApptRevenueLost, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_allProviders.MTD_totalBrokenApptRevenueLost, true );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.MTD_Next = Utilities.GetMoneyString( m_allProviders.Next_totalBrokenApptRevenueLost, true );
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_allProviders.YTD_totalBrokenApptRevenueLost, true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.MTD_Percent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.FourMonthRightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "Value of Dentist Unfilled Hours";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_allProviders.MTD_prevTotalValueOfDentistUnfilledHours, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_allProviders.MTD_totalValueOfDentistUnfilledHours, true );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.MTD_Next = Utilities.GetMoneyString( m_allProviders.Next_totalValueOfDentistUnfilledHours, true );
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_allProviders.YTD_totalValueOfDentistUnfilledHours, true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.MTD_Percent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.FourMonthRightJustified;
AddTotPracRow( tmpRowData );
tmpRowData.TotalsTypeKey = tmpKey;
tmpRowData.Name = "Value of Hygienist Unfilled Hours";
tmpRowData.PrevActual = Utilities.GetMoneyString( m_allProviders.MTD_prevTotalValueOfHygienistUnfilledHours, true );
tmpRowData.Actual = Utilities.GetMoneyString( m_allProviders.MTD_totalValueOfHygienistUnfilledHours, true );
tmpRowData.BenchMark = string.Empty;
tmpRowData.Variance = string.Empty;
tmpRowData.MTD_Next = Utilities.GetMoneyString( m_allProviders.Next_totalValueOfHygienistUnfilledHours, true );
tmpRowData.YTD_Actual = Utilities.GetMoneyString( m_allProviders.YTD_totalValueOfHygienistUnfilledHours, true );
tmpRowData.YTD_BenchMark = string.Empty;
tmpRowData.YTD_Variance = string.Empty;
tmpRowData.PrevActualPercent = string.Empty;
tmpRowData.ActualPercent = string.Empty;
tmpRowData.MTD_Percent = string.Empty;
tmpRowData.YTD_percent = string.Empty;
tmpRowData.FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.TotalID = 0;
tmpRowData.YTD_FlagIcon = m_varianceIconArray[ (int)EVarianceIcon.None ];
tmpRowData.RowType = ERowColumnType.FourMonthRightJustified;
AddTotPracRow( tmpRowData );
}
/// <summary>
/// Adds one AgedAccounts row with the current A/R and pending claim amounts for each age bucket and
/// in total, and each bucket's percentage with a percent sign.
/// </summary>
private void AddAgedAccountsReceivable() {
if( m_AgedAccountsDataTable == null ) {
m_AgedAccountsDataTable = m_DataSet.Tables[ "AgedAccounts" ];
}
DataRow tmpRow = m_AgedAccountsDataTable.NewRow();
tmpRow[ "AR_current" ] = Utilities.GetMoneyString( m_databaseData.AR_balanceData.MTD_ActualAR_Current, true );
tmpRow[ "AR_3160" ] = Utilities.GetMoneyString( m_databaseData.AR_balanceData.MTD_ActualAR_3160, true );
tmpRow[ "AR_6190" ] = Utilities.GetMoneyString( m_databaseData.AR_balanceData.MTD_ActualAR_6190, true );
tmpRow[ "AR_over90" ] = Utilities.GetMoneyString( m_databaseData.AR_balanceData.MTD_ActualAR_Over90, true );
tmpRow[ "AR_balance" ] = Utilities.GetMoneyString( m_databaseData.AR_balanceData.MTD_ActualAR_Balance, true );
tmpRow[ "Pend_current" ] = Utilities.GetMoneyString( m_databaseData.AR_balanceData.MTD_PendingClaim_Current, true );
tmpRow[ "Pend_3160" ] = Utilities.GetMoneyString( m_databaseData.AR_balanceData.MTD_PendingClaim_3160, true );
tmpRow[ "Pend_6190" ] = Utilities.GetMoneyString( m_databaseData.AR_balanceData.MTD_PendingClaim_6190, true );
tmpRow[ "Pend_over90" ] = Utilities.GetMoneyString( m_databaseData.AR_balanceData.MTD_PendingClaim_Over90, true );
tmpRow[ "Pend_balance" ] = Utilities.GetMoneyString( m_databaseData.AR_balanceData.MTD_PendingClaim_Balance, true );
tmpRow[ "ARpercentCurrent" ] = m_databaseData.AR_balanceData.MTD_ActualAR_CurrentPercent.ToString() + "%";
tmpRow[ "ARpercent3160" ] = m_databaseData.AR_balanceData.MTD_ActualAR_3160Percent.ToString() + "%";
tmpRow[ "ARpercent6190" ] = m_databaseData.AR_balanceData.MTD_ActualAR_6190Percent.ToString() + "%";
tmpRow[ "ARpercentOver90" ] = m_databaseData.AR_balanceData.MTD_ActualAR_Over90Percent.ToString() + "%";
tmpRow[ "ARpercentBalance" ] = m_databaseData.AR_balanceData.MTD_prevARBalancePercent.ToString() + "%";
tmpRow[ "Pend_per_current" ] = m_databaseData.AR_balanceData.MTD_PendingClaim_CurrentPercent.ToString() + "%";
tmpRow[ "Pend_per_3160" ] = m_databaseData.AR_balanceData.MTD_PendingClaim_3160Percent.ToString() + "%";
tmpRow[ "Pend_per_6190" ] = m_databaseData.AR_balanceData.MTD_PendingClaim_6190Percent.ToString() + "%";
tmpRow[ "Pend_per_over90" ] = m_databaseData.AR_balanceData.MTD_PendingClaim_Over90Percent.ToString() + "%";
tmpRow[ "Pend_per_balance" ] = m_databaseData.AR_balanceData.MTD_PendingClaim_BalancePercent.ToString() + "%";
m_AgedAccountsDataTable.Rows.Add( tmpRow );
}
/// <summary>
/// Copies a SectionData into a new SectionData row. The table is looked up once and cached.
/// </summary>
private void AddSectionData( SectionData tmpSectionData ) {
if( m_SectionDataDataTable == null ) {
m_SectionDataDataTable = m_DataSet.Tables[ "SectionData" ];
}
DataRow tmpRow = m_SectionDataDataTable.NewRow();
tmpRow [ "SectionKey" ] = tmpSectionData.SectionKey;
tmpRow[ "SectionName" ] = tmpSectionData.SectionName;
tmpRow[ "ActivePatBase" ] = tmpSectionData.ActivePatBase;
tmpRow [ "MTDstring" ] = tmpSectionData.MTDstring;
tmpRow [ "YTDstring" ] = tmpSectionData.YTDstring;
tmpRow [ "SectionType" ] = tmpSectionData.SectionType;
tmpRow [ "PrevActual" ] = tmpSectionData.PrevActual;
tmpRow [ "Actual" ] = tmpSectionData.Actual;
tmpRow [ "Benchmark" ] = tmpSectionData.Benchmark;
tmpRow [ "Variance" ] = tmpSectionData.Variance;
tmpRow [ "YTDActual" ] = tmpSectionData.YTDActual;
tmpRow [ "YTDBenchmark" ] = tmpSectionData.YTDBenchmark;
tmpRow [ "YTDVariance" ] = tmpSectionData.YTDVariance;
tmpRow [ "NextActual" ] = tmpSectionData.NextActual;
m_SectionDataDataTable.Rows.Add( tmpRow );
}
/// <summary>
/// Adds a TotalsType row that links a key and a block name to its section. PracticeTotals rows
/// refer to it through TotalsTypeKey.
/// </summary>
private void AddTotalsType( int key, string name, int SectionKey ) {
if( m_TotalsTypeDataTable == null ) {
m_TotalsTypeDataTable = m_DataSet.Tables[ "TotalsType" ];
}
DataRow tmpRow = m_TotalsTypeDataTable.NewRow();
tmpRow[ "TotalsTypeKey" ] = key;
tmpRow[ "TotalsName" ] = name;
tmpRow[ "SectionKey" ] = SectionKey;
m_TotalsTypeDataTable.Rows.Add( tmpRow );
}
/// <summary>
/// Copies a RowData into a new PracticeTotals row. The values are copied, so the caller can reuse
/// and change the same RowData afterwards. Both flag images are converted to byte arrays for the
/// image columns.
/// </summary>
private void AddTotPracRow( RowData tmpRowData ) {
if( m_PracticeTotalsDataTable == null ) {
m_PracticeTotalsDataTable = m_DataSet.Tables[ "PracticeTotals" ];
}
DataRow tmpRow = m_PracticeTotalsDataTable.NewRow();
tmpRow[ "TotalsTypeKey" ] = tmpRowData.TotalsTypeKey;
tmpRow[ "Name" ] = tmpRowData.Name;
tmpRow[ "PrevActual" ] = tmpRowData.PrevActual;
tmpRow[ "Actual" ] = tmpRowData.Actual;
tmpRow[ "BenchMark" ] = tmpRowData.BenchMark;
tmpRow[ "Variance" ] = tmpRowData.Variance;
tmpRow[ "YTD_Actual" ] = tmpRowData.YTD_Actual;
tmpRow[ "YTD_BenchMark" ] = tmpRowData.YTD_BenchMark;
tmpRow[ "YTD_Variance" ] = tmpRowData.YTD_Variance;
tmpRow[ "PrevActualPercent" ] = tmpRowData.PrevActualPercent;
tmpRow[ "ActualPercent" ] = tmpRowData.ActualPercent;
tmpRow[ "YTD_ActualPercent" ] = tmpRowData.YTD_percent;
tmpRow[ "RowType" ] = (int)( tmpRowData.RowType );
// The arrays sized from width times height only supply the byte[] type, and the converter's
// results replace them. The YTD conversion reuses the month icon's dimensions for that
// placeholder.
byte[] FlagIcon = null;
int actualHeight = tmpRowData.FlagIcon.Height;
FlagIcon = new byte[ tmpRowData.FlagIcon.Width * actualHeight ];
FlagIcon = (byte[])m_ic.ConvertTo( (Bitmap)tmpRowData.FlagIcon, FlagIcon.GetType() );
tmpRow[ "FlagIcon" ] = FlagIcon;
tmpRow[ "TotalID" ] = tmpRowData.TotalID;
actualHeight = tmpRowData.FlagIcon.Height;
FlagIcon = new byte[ tmpRowData.FlagIcon.Width * actualHeight ];
FlagIcon = (byte[])m_ic.ConvertTo( (Bitmap)tmpRowData.YTD_FlagIcon, FlagIcon.GetType() );
tmpRow[ "YTD_FlagIcon" ] = FlagIcon;
tmpRow[ "MTD_Next" ] = tmpRowData.MTD_Next;
tmpRow[ "MTD_Percent" ] = tmpRowData.MTD_Percent;
m_PracticeTotalsDataTable.Rows.Add( tmpRow );
}
/// <summary>
/// Returns the single value when the begin and end strings compare equal, otherwise "begin - end".
/// For example, A and B give "A - B", and two equal strings give one of them.
/// </summary>
private string GetBenchMarkString( string BeginRange, string EndRange ) {
string retValue = string.Empty;
if( string.Compare( BeginRange, EndRange ) == 0 ) {
retValue = BeginRange;
} else {
retValue = BeginRange + " - " + EndRange;
}
return retValue;
}
}
}
