using System.Collections.Generic;
using SignatureManager.Entities;
using Xunit;

namespace SignatureManager.Entities.Tests
{
    public class SignatureManagerListDataTests
    {
        /// <summary>
        /// A grid row as the list shows it: signing a note changes the button's text and announces
        /// the computed properties; a note that was never written reads "Missing note.".
        /// </summary>
        [Fact]
        public void Row_AnnouncesStatusAndNoteChanges()
        {
            var row = new SignatureManagerListData { Status = ClinicalNoteStatus.Unsigned, NoteText = "Pt tolerated well." };
            var changed = new List<string>();
            row.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            Assert.Equal("Sign note", row.SignOrViewButtonText);
            row.Status = ClinicalNoteStatus.Signed;
            Assert.Equal("View Signature", row.SignOrViewButtonText);
            Assert.Equal(new[] { "Status", "SignOrViewButtonText", "ShowSignButton", "CheckboxIsEnabled" }, changed);

            changed.Clear();
            row.Status = ClinicalNoteStatus.Signed;
            row.IsSelected = false;
            Assert.Empty(changed);

            row.NoteText = null;
            Assert.Equal("Missing note.", row.NoteText);
            row.NoteText = string.Empty;
            Assert.Equal("Blank note.", row.NoteText);
            Assert.Equal(new[] { "NoteText", "NoteText" }, changed);
        }
    }
}
