/*
 * Reads the first table of a CSV, XLS or XLSX file into a DataTable through OLE DB, working on a
 * temporary copy so the provider never opens the source file. GetData copies the file,
 * CreateCSVReader picks a connection string and query by the original extension, and the adapter
 * fills a DataSet. For a CSV whose inferred column types are not all text, ConstructSchema writes
 * a Schema.ini beside the copy that forces every column to Text, then reads it again. The copy is
 * deleted after the read.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace FeeSchedule
{
    public class CSVReader
    {
        public static DataTable GetData(string fileFullPath)
        {
   
            DataTable returnTable = null;
            // The extension is taken from fileFullPath rather than from the copy, because the
            // temporary file gets its own generated name.
            string tempFileName = Path.GetTempFileName();
            File.Copy(fileFullPath, tempFileName, true);
            FileInfo info = new FileInfo(tempFileName);

            OleDbConnection conn = null;
            OleDbDataAdapter adapter = null;


            CreateCSVReader(info, Path.GetExtension(fileFullPath), out conn, out adapter);

            DataSet ds = new DataSet("QueryCSV");
            adapter.Fill(ds);
            returnTable = ds.Tables[0];

            // The text driver infers column types from the data, so a numeric-looking column comes
            // back typed. Only CSV files are re-read this way, because the Excel connections
            // already use IMEX=1.
            if (String.Compare(Path.GetExtension(fileFullPath), ".csv", true) == 0)
            {
                foreach (DataColumn col in returnTable.Columns)
                {
                    if (col.DataType != typeof(string))
                    { 
                        // ConstructSchema re-reads the file and deletes the copy itself before
                        // returning.
                        return ConstructSchema(info, returnTable, Path.GetExtension(fileFullPath));
                    }
                }
            }

            conn.Close();
            conn.Dispose();
            adapter.Dispose();

            File.Delete(info.FullName);


            return returnTable;
        }


        private static void CreateCSVReader(FileInfo info, string extension, out OleDbConnection conn, out OleDbDataAdapter adapter)
        {

            if (String.Compare(extension, ".CSV", true) == 0)
            {
                // For text files, Data Source is the folder and the table is the file name. HDR=NO
                // makes the first line data, so the columns are named F1, F2 and so on.
                string connString = "Provider=Microsoft.Jet.OleDb.4.0;Data Source=" + info.DirectoryName + ";Extended Properties=\"Text;HDR=NO;FMT=Delimited\"";
                conn = new OleDbConnection(connString);
                conn.Open();
                adapter = new OleDbDataAdapter("SELECT * FROM [" + info.Name + "]", conn);
            }
            else if (String.Compare(extension, ".xls", true) == 0)
            {
                string connString = String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"{0}\";Extended Properties=\"Excel 8.0;HDR=NO;IMEX=1\"", info.FullName);
                conn = new OleDbConnection(connString);
                conn.Open();
                // Takes the first table row the provider lists, so only one sheet is read.
                string sheet = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" }).Rows[0]["TABLE_NAME"].ToString();
                adapter = new OleDbDataAdapter("SELECT * FROM [" + sheet + "]", conn);
            }
            else if (String.Compare(extension, ".xlsx", true) == 0)
            {
                string connString = String.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=\"{0}\";Extended Properties=\"Excel 12.0;HDR=NO;IMEX=1\"", info.FullName);
                conn = new OleDbConnection(connString);
                conn.Open();
                string sheet = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" }).Rows[0]["TABLE_NAME"].ToString();
                adapter = new OleDbDataAdapter("SELECT * FROM [" + sheet + "]", conn);
            }
            else
            {
                // The out parameters are set to null before the exception is thrown for any other
                // extension.
                conn = null;
                adapter = null;
                throw new Exception(string.Format("File type {0} is not supported.", extension));
            }
        }


        public static DataTable ConstructSchema(FileInfo info, DataTable data, string extenstion)
        {

            StringBuilder sb = new StringBuilder();
            // Schema.ini sections are keyed by file name, so the section names the temporary copy
            // in its own folder.
            sb.AppendLine("[" + info.Name + "]");
            sb.AppendLine("ColNameHeader=false");

            for (int col = 0; col < data.Columns.Count; col++)
            {
                // Reuses the column names from the first read. With HDR=NO and three columns this
                // gives col1=F1 Text, col2=F2 Text and col3=F3 Text.
                sb.AppendLine("col" + (col + 1).ToString() + "=" + data.Columns[col].ColumnName + " Text");
            }

            string schmePath = info.DirectoryName + "\\Schema.ini";

            StreamWriter wr = new StreamWriter(schmePath);
            wr.WriteLine(sb.ToString());
            wr.Close();

            OleDbConnection conn;
            OleDbDataAdapter adapter;
            CreateCSVReader(info, extenstion, out conn, out adapter);


            DataSet ds = new DataSet("QueryCSV");
            adapter.Fill(ds);
            DataTable returnTable = ds.Tables[0];

            conn.Close();
            conn.Dispose();
            adapter.Dispose();

            File.Delete(info.FullName);
            // Schema.ini is removed so it cannot affect later reads in the same temporary folder.
            File.Delete(schmePath);

            return returnTable;
        }
    }
}
