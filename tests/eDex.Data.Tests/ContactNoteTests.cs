using System.Data.Odbc;
using eDex.DataRecords;
using Xunit;

/// <summary>The eDex note of a directory entry (admin.edex_notes), as the note control keeps it.</summary>
public class ContactNoteTests
{
    private static void Sql(string sql)
    {
        using (var c = new OdbcConnection("DSN=c-treeACE ODBC Driver"))
        {
            c.Open();
            new OdbcCommand(sql, c).ExecuteNonQuery();
        }
    }

    [Fact]
    public void NoteIsStoredForItsEntryAndKindOnly()
    {
        Sql("DELETE FROM admin.edex_notes WHERE attachedtoid = 943160");
        try
        {
            PelneroConnection.GetPelneroConnection();
            var note = new AdditionalNoteRecord(ENoteSource.Custom, 943160);
            Assert.Equal(0, note.NoteId);
            note.RTFText = "{\\rtf1 Call before noon}";
            Assert.True(note.ApplyToDatabase());

            Assert.Equal("{\\rtf1 Call before noon}", new AdditionalNoteRecord(ENoteSource.Custom, 943160).RTFText);
            Assert.Equal(0, new AdditionalNoteRecord(ENoteSource.Lab, 943160).NoteId);
        }
        finally
        {
            Sql("DELETE FROM admin.edex_notes WHERE attachedtoid = 943160");
        }
    }
}
