/*
 * Maps a SignedConsent row that links a consent form and an owner object to patient and practice
 * signature ids. The row also carries two text notes, kept in separate note records. Those note
 * records are created lazily, from the consent's id, on first access. Insert, Update and Delete
 * extend the base operations to keep the notes in step: notes are written only after the consent
 * row succeeds, inserted when their text is non-empty, and updated or deleted when already stored.
 * Static loaders run the named filters declared on the class, and each setter marks the record
 * dirty only when the value changes.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.Common.Progress;
using Rallato.PORep.Misc;

namespace Rallato.PORep.Consents
{
	/// <summary>
	/// Represents a persistent record of a Consent
	/// </summary>
    [TableMapping("SignedConsent")]
    [DefineFilter("SearchSignedConsentsByOwner", "ConsentType = ? AND OwnerObjectId = ?", "@ConsentType", "@OwnerObjectId")]
    [DefineFilter("SearchSignedConsentsByForm", "ConsentFormId =  ?", "@ConsentFormId")]
    [DefineFilter("SearchSignedConsentsById", "SignedConsentId = ?", "@SignedConsentId")]
    [DefineFilter("SearchSignedConsentsByOwnerAndForm", "ConsentType = ? AND OwnerObjectId = ? AND ConsentFormId = ?", "@ConsentType", "@OwnerObjectId", "@ConsentFormId")]
    public class SignedConsentRecord : Persistent
    {
		private int _signedConsentId;
		private EConsentType _eConsentType;
		private int _consentFormId;
		private int _ownerObjectId;
		private int _patientSignatureId;
        private string _patSignerRelationship;
		private int _praticeSignatureId;
        /// <summary>
        /// Both note records stay null until their accessor first runs, and are then reused for the
        /// life of this object.
        /// </summary>
        private ConsentAddInfoNoteRecord _additionalInfo;
        private SigConNoteRecord _Note;
		
		public SignedConsentRecord() { }


		/// <summary>
		/// Loads the consent by SignedConsentId. The note records are not touched here.
		/// </summary>
		public SignedConsentRecord(int signedConsentId) 
		{ 
			base.Load<SignedConsentRecord>(signedConsentId);
		}
		
        [ColumnMapping("SignedConsentId"), AutoNumber]
        public int SignedConsentId
        {
            get { return _signedConsentId; }
            set 
            { 
                if (_signedConsentId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _signedConsentId = value;
                }
            }
        }

        /// <summary>
        /// Stored in the ConsentType column, which the owner filters compare against.
        /// </summary>
        [ColumnMapping("ConsentType")]
        public EConsentType eConsentType
        {
            get { return _eConsentType; }
            set
            {
                if (_eConsentType != value)
                {
                    Dirty = true;
                    _eConsentType = value;
                }
            }
        }

        [ColumnMapping("ConsentFormId")]
        public int ConsentFormId
        {
            get { return _consentFormId; }
            set
            {
                if (_consentFormId != value)
                {
                    Dirty = true;
                    _consentFormId = value;
                }
            }
        }

        [ColumnMapping("OwnerObjectId")]
        public int OwnerObjectId
        {
            get { return _ownerObjectId; }
            set
            {
                if (_ownerObjectId != value)
                {
                    Dirty = true;
                    _ownerObjectId = value;
                }
            }
        }

        [ColumnMapping("PatSignatureId")]
        public int PatientSignatureId
        {
            get { return _patientSignatureId; }
            set
            {
                if (_patientSignatureId != value)
                {
                    Dirty = true;
                    _patientSignatureId = value;
                }
            }
        }

        [ColumnMapping("PatSignerRelationship")]
        public string PatSignerRelationship
        {
            get { return _patSignerRelationship; }
            set
            {
                if (_patSignerRelationship != value)
                {
                    Dirty = true;
                    _patSignerRelationship = value;
                }
            }
        }


        [ColumnMapping("PraticeSignatureId")]
        public int PraticeSignatureId
        {
            get { return _praticeSignatureId; }
            set
            {
                if (_praticeSignatureId != value)
                {
                    Dirty = true;
                    _praticeSignatureId = value;
                }
            }
        }

        /// <summary>
        /// True only when both signature ids are non-zero. A zero id is taken as a missing
        /// signature.
        /// </summary>
        public bool HasBothSignatures()
        {
            if ((PraticeSignatureId != 0) && (PatientSignatureId != 0))
                return true;

            return false;
        }

        /// <summary>
        /// Builds the note record from _signedConsentId at first use, and returns the same object
        /// on every later call, even if the consent id has changed since. On a record not yet
        /// inserted, that id is still 0. Insert and ProcessNewNote copy the current id into NoteId
        /// before saving.
        /// </summary>
        ConsentAddInfoNoteRecord AddInfoNoteRec
        {
            get
            {
                if (_additionalInfo == null)
                {
                    _additionalInfo = new ConsentAddInfoNoteRecord(_signedConsentId);
                }
                return _additionalInfo;
            }
        }

        /// <summary>
        /// Reading or writing this property forces creation of the note record. The text is saved
        /// only by Insert or Update.
        /// </summary>
        public String AdditionalInfo
        {
            get
            {
                return this.AddInfoNoteRec.Text;
            }
            set
            {
                this.AddInfoNoteRec.Text = value;
            }
        }

        SigConNoteRecord ConsentNoteRec
        {
            get
            {
                if (_Note == null)
                {
                    _Note = new SigConNoteRecord(_signedConsentId);
                }
                return _Note;
            }
        }

        /// <summary>
        /// Returns the same text as Note, read from the same record.
        /// </summary>
        public String AdditionalNotes
        {
            get
            {
                return ConsentNoteRec.Text;
            }
        }

        public String Note
        {
            get
            {
                return this.ConsentNoteRec.Text;
            }
            set
            {
                this.ConsentNoteRec.Text = value;
            }
        }

        /// <summary>
        /// Opens its own connection from a new Manager and runs the by-owner filter with (type,
        /// OwnerId). It copies the results into an empty collection and disposes the connection
        /// before returning.
        /// </summary>
        public static  EntityCollection<SignedConsentRecord> LoadAllByOwner( EConsentType type, int OwnerId)
        {

            Manager man = new Manager();
            Connection con = man.CreateConnection();
            EntityCollection<SignedConsentRecord> coll =  EntityCollection<SignedConsentRecord>.EmptyCollection();
            object[] args = { type, OwnerId };
            
            coll.AddRange(con.GetEntities<SignedConsentRecord>("SearchSignedConsentsByOwner", args));
            con.Dispose();
            return coll;
        }

        /// <summary>
        /// Arguments follow the order of the filter's placeholders: consent type, owner id, form
        /// id.
        /// </summary>
        public static  EntityCollection<SignedConsentRecord> LoadAllByOwnerAndForm( EConsentType type, int OwnerId, int ConsentFormId)
        {
            object[] args = { type, OwnerId, ConsentFormId };
            return EntityCollection<SignedConsentRecord>.LoadByFilter("SearchSignedConsentsByOwnerAndForm", args);
        }

        public static EntityCollection<SignedConsentRecord> LoadAllByForm(int formId)
        {
           return EntityCollection<SignedConsentRecord>.LoadByFilter("SearchSignedConsentsByForm", formId);
        }

        public static EntityCollection<SignedConsentRecord> LoadBySignedConsentId(int signedConsentId)
        {
           return EntityCollection<SignedConsentRecord>.LoadByFilter("SearchSignedConsentsById", signedConsentId);
        }
        /// <summary>
        /// This is an instance version of the Delete method.
        /// </summary>
        /// <param name="con"></param>
        /// <returns></returns>
        public override Boolean Delete(Rallato.Persist.Common.IConnection con)
        {
            // Notes are deleted only after the consent row delete succeeds, and only those with a
            // non-zero NoteId, which this class treats as already stored. Their own results are
            // ignored, so a true return speaks only for the consent row.
            if (base.Delete(con))
            {
                if (this.AddInfoNoteRec.NoteId != 0)
                {
                    AddInfoNoteRec.Delete(con);
                }
                if (this.ConsentNoteRec.NoteId != 0)
                {
                    ConsentNoteRec.Delete(con);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Deletes a signed consent record
        /// </summary>
        public Boolean Delete()
        {
            // Passes a null connection on to the overriding Delete.
            return Delete(null);
        }

        /// <summary>
        /// Updates a signed consent record to the database
        /// </summary>
        public override Boolean Update(IConnection con = null)
        {
            // For each note, a non-zero NoteId means it is stored, so it is updated or deleted;
            // zero means it is new, so it is inserted if it has text. For example, a stored note
            // whose text was cleared to empty is deleted here. The note results do not affect the
            // returned value.
            if (base.Update(con))
            {
                if (this.AddInfoNoteRec.NoteId != 0)
                {
                    UpdateExistingNote(con);
                }
                else
                {
                    ProcessNewNote(con);
                }

                if (this.ConsentNoteRec.NoteId != 0)
                {
                    UpdateExistingConsentNote(con);
                }
                else
                {
                    ProcessNewConsentNote(con);
                }
                
                return true;
            }
            return false;
        }

        void ProcessNewConsentNote(IConnection con)
        {
            // Null or empty text is skipped, so no empty note row is created.
            if ((this.ConsentNoteRec.Text != null) && (this.ConsentNoteRec.Text.Length > 0))
            {
                //  We have to give it the signedConsentId
                ConsentNoteRec.NoteId = this._signedConsentId;
                if (!ConsentNoteRec.Insert(con))
                {
                    // Resetting NoteId to 0 on failure keeps the note counted as new, so the next
                    // Update tries an insert again.
                    ConsentNoteRec.NoteId = 0;
                }
            }
        }

        void UpdateExistingConsentNote(IConnection con)
        {
            // Non-empty text updates the stored note, while null or empty text removes it.
            if ((this.ConsentNoteRec.Text != null) && (this.ConsentNoteRec.Text.Length > 0))
            {
                ConsentNoteRec.Update(con);
            }
            else
            {
                ConsentNoteRec.Delete(con);
            }
        }

        void ProcessNewNote(IConnection con)
        {
            if ((this.AddInfoNoteRec.Text != null) && (this.AddInfoNoteRec.Text.Length > 0))
            {
                //  We have to give it the signedConsentId
                AddInfoNoteRec.NoteId = this._signedConsentId;
                if (!AddInfoNoteRec.Insert(con))
                {
                    // Same reset as for the consent note: a failed insert leaves NoteId at 0.
                    AddInfoNoteRec.NoteId = 0;
                }
            }
        }

        void UpdateExistingNote(IConnection con)
        {
            if ((this.AddInfoNoteRec.Text != null) && (this.AddInfoNoteRec.Text.Length > 0))
            {
                AddInfoNoteRec.Update(con);
            }
            else
            {
                AddInfoNoteRec.Delete(con);
            }
        }
        /// <summary>
        /// Inserts a signed consent record into the database
        /// </summary>
        public override Boolean Insert(IConnection con = null)
        {
            // Notes are inserted after the consent row, so they take the id held in
            // _signedConsentId once base.Insert returns. Unlike ProcessNewNote, a failed note
            // insert here leaves NoteId set and does not change the true result.
            if (base.Insert(con))
            {
                if (this.AddInfoNoteRec.Text != null && this.AddInfoNoteRec.Text.Length > 0)
                {
                    AddInfoNoteRec.NoteId = this._signedConsentId;
                    AddInfoNoteRec.Insert(con);
                }
                if (this.ConsentNoteRec.Text != null && this.ConsentNoteRec.Text.Length > 0)
                {
                    ConsentNoteRec.NoteId = this._signedConsentId;
                    ConsentNoteRec.Insert(con);
                }
                return true;
            }
            return false ;
        }

    }
}
