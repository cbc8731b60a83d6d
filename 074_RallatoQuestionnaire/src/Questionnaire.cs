/*
 * Wraps a questionnaire form record together with its ordered list of questions. The questions are
 * loaded from the database only when first needed. Save writes the form, its questions and the
 * form-to-question link rows back in one pass. Most properties read and write straight through to
 * the wrapped QFormRecord. Methods that take an optional Connection open their own connection when
 * given null and close it themselves; Save and DeleteQuestionnaire also wrap that connection in a
 * transaction. A nested Worker replaces every active form that holds a health history question
 * with a new version, behind a modal wait dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Rallato.Common.Questionaire;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Questionaire;
using Rallato.Questionnaire.Questions;
using Rallato.Shared.Forms;
using System.Windows.Forms;

namespace Rallato.Questionnaire
{
    public class Questionnaire
    {
        /// <summary>
        /// Backing record for nearly all properties; ReloadQuestionnaireRecord replaces it as a
        /// whole.
        /// </summary>
        QFormRecord _QFormRecord;
        /// <summary>
        /// Cached patient-information flag, where null means not yet known. It is filled by
        /// CheckIfHasPatientInformation, by LoadQuestions while it reads questions, or by the
        /// setter.
        /// </summary>
        bool? _HasPatientInformation;

        public Questionnaire()
            : base()
        {
            this._QFormRecord = new QFormRecord();
        }

        /// <summary>
        /// Loads the form record for the given unique id. Questions are read right away only when a
        /// connection is passed; otherwise they load on first access of Questions.
        /// </summary>
        public Questionnaire(int UniqueFormId, Connection con = null)
            : base()
        {
            this._QFormRecord = new QFormRecord(UniqueFormId, con);
            if (con != null)
            {
                LoadQuestions(con);
            }
        }

        /// <summary>
        /// Wraps an existing record without re-reading it. As with the id constructor, questions
        /// load now only if a connection is given.
        /// </summary>
        public Questionnaire(QFormRecord record, Connection con = null)
        {
            this._QFormRecord = record;

            if (con != null)
            {
                LoadQuestions(con);
            }
        }

        #region Public Properties

        public bool isActive
        {
            get { return this._QFormRecord.IsActive; }
            set { this._QFormRecord.IsActive = value; }
        }

        /// <summary>
        /// A zero unique id is what Save treats as a form that has not been inserted yet.
        /// </summary>
        public bool isValid
        {
            get { return (_QFormRecord.FormUniqueId != 0); }
        }

        public int UniqueId
        {
            get { return this._QFormRecord.FormUniqueId; }
            set { this._QFormRecord.FormUniqueId = value; }
        }

        public int FormId
        {
            get { return this._QFormRecord.FormId; }
            set { this._QFormRecord.FormId = value; }
        }

        public string FormGuid
        {
            get { return this._QFormRecord.FormGUID; }
            set { this._QFormRecord.FormGUID = value; }
        }

        /// <summary>
        /// Held only on this object and not on the record, so Save does not store it; MakeCopy sets
        /// it to the type the copy was made for.
        /// </summary>
        public EQNewFormTypes NewFormTypes
        {
            get ;
            set ;
        }

        public int VersionNumber
        {
            get { return this._QFormRecord.FormVersion; }
            set { this._QFormRecord.FormVersion = value; }
        }

        public int Category
        {
            get { return this._QFormRecord.CategoryId; }
            // The record stores the category as a byte, so in an unchecked context only the low
            // eight bits survive; for example 300 is stored as 44.
            set { this._QFormRecord.CategoryId = (byte)value; }
        }

        public DateTime VersionDate
        {
            get { return this._QFormRecord.VersionDate; }
            set { this._QFormRecord.VersionDate = value; }
        }
        
        public short ExpirationTimeSpan
        {
            get { return this._QFormRecord.ExpirationTimeSpan; }
            set { this._QFormRecord.ExpirationTimeSpan = value; }
        }
        
        public string Name
        {
            get { return this._QFormRecord.FormName; }
            set { this._QFormRecord.FormName = value; }
        }

        public EQFormRespondentTypes RespondentType
        {
            get { return this._QFormRecord.FormRespondentType; }
            set { this._QFormRecord.FormRespondentType = value; }
        }

        public bool PracticeInfoFlag
        {
            get { return this._QFormRecord.IncludePracticeInfo; }
            set { this._QFormRecord.IncludePracticeInfo = value; }
        }

        public bool PatientSignatureFlag
        {
            get { return this._QFormRecord.AllowPatientSignature; }
            set { this._QFormRecord.AllowPatientSignature = value; }
        }

        public bool ProviderSignatureFlag
        {
            get { return this._QFormRecord.AllowProviderSignature; }
            set { this._QFormRecord.AllowProviderSignature = value; }
        }

        public bool WitnessSignatureFlag
        {
            get { return this._QFormRecord.AllowWitnessSignature; }
            set { this._QFormRecord.AllowWitnessSignature = value; }
        }

        /// <summary>
        /// True when any one of the three signature flags is set.
        /// </summary>
        public bool SignaturesRequired()
        {
            return (this.PatientSignatureFlag || this.ProviderSignatureFlag || this.WitnessSignatureFlag);
        }

        /// <summary>
        /// Computed once on first read and then cached. Assigning a value stores it directly, and a
        /// later read skips the computation.
        /// </summary>
        public bool HasPatientInformation
        {
            get
            {
                if (this._HasPatientInformation == null)
                {
                    this._HasPatientInformation = this.CheckIfHasPatientInformation();
                }

                return this._HasPatientInformation.GetValueOrDefault(false);
            }

            set
            {
                this._HasPatientInformation = value;
            }
        }

        /// <summary>
        /// Loading questions can already set the flag to true, so the scan below runs only while it
        /// is still unknown. The scan stops at the first question whose type is at or after
        /// PatientAll in the enum, or at a note marked to update patient information. For example,
        /// questions of types text, ordinary note and PatientAll give true at the third.
        /// </summary>
        private bool CheckIfHasPatientInformation()
        {
            this.LoadQuestions();

            if (this._HasPatientInformation == null)
            {
                this._HasPatientInformation = false;
                foreach (Question q in this._Questions)
                {
                    if (q.Type >= EQResponseType.PatientAll)
                    {
                        this._HasPatientInformation = true;
                        break;
                    }
                    else if (q.Type == EQResponseType.NoteText && ((QuestionNote)q).isUsedToUpdatePatientInfo)
                    {
                        this._HasPatientInformation = true;
                        break;
                    }
                }
            }

            return this._HasPatientInformation.Value;
        }
        
        public bool InstalledDefault
        {
            get;
            set;
        }

        /// <summary>
        /// Delegates to the record; MakeCopy adds one to this to number a new version.
        /// </summary>
        public int GetMaxVersionId(Connection con = null)
        {
            return this._QFormRecord.GetMaxVersionId(con);
        }

        private bool NoFormNameEntered()
        {
            if (this._QFormRecord.FormName == null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion //Public Properties

        #region Question Methods

        /// <summary>
        /// Null until first loaded. LoadQuestions fills it only while it is null, so later calls
        /// keep in-memory edits.
        /// </summary>
        List<Question> _Questions;

        /// <summary>
        /// Reading this triggers a load on a connection opened for the purpose if nothing has been
        /// loaded yet.
        /// </summary>
        public List<Question> Questions
        {
            get
            {
                if (_Questions == null)
                {
                    LoadQuestions();
                }
                return _Questions;
            }
        }


        /// <summary>
        /// Linear search over the loaded list that returns the first question with a matching
        /// UniqueID, or null if none matches.
        /// </summary>
        public Question GetQuestion(int uniqueId)
        {
            foreach (Question q in this.Questions)
            {
                if (q.UniqueID == uniqueId)
                {
                    return q;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the questions once per instance, in the order LoadQuestionsByFormUId returns them,
        /// and turns each record into a typed Question through Question.CreateQuestion. A form with
        /// UniqueId 0 gets an empty list without any database call. A connection is opened and
        /// closed here only when the caller passed none.
        /// </summary>
        public void LoadQuestions(Connection con = null)
        {
            //Load the questions off of the database if it is not already in the Questionnaire
            if (this._Questions == null)
            {
                this._Questions = new List<Question>(5);

                if (UniqueId != 0)
                {
                    Connection thisConnection = con;
                    if (con == null)
                    {
                        thisConnection = new Manager().CreateConnection();
                        thisConnection.Open();
                    }

                    List<QQuestionRecord> qqr = QQuestionRecord.LoadQuestionsByFormUId(thisConnection, this.UniqueId);

                    foreach (QQuestionRecord record in qqr)
                    {
                        Question q = Question.CreateQuestion(record);

                        // Same patient-information test as CheckIfHasPatientInformation, applied
                        // during loading so the flag is known without a second pass; it only ever
                        // sets true.
                        if (q.Type >= EQResponseType.PatientAll)
                        {
                            this.HasPatientInformation = true;
                        }
                        else if (q.Type == EQResponseType.NoteText && ((QuestionNote)q).isUsedToUpdatePatientInfo)
                        {
                            this.HasPatientInformation = true;
                        }

                        //Since we don't support these questions, we change the type.
                        if (q.Type == EQResponseType.MedicalAlerts)
                        {
                            q.Type = EQResponseType.MedicalAlerts;
                        }

                        this._Questions.Add(q);
                    }

                    if (con == null)
                    {
                        thisConnection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Goes through the Questions property so existing questions are loaded before the new one
        /// is appended at the end. Nothing is written until Save.
        /// </summary>
        internal Question AddQuestion(EQResponseType type)
        {
            Question q = Question.CreateQuestion(new QQuestionRecord() { QuestionType = type });

            this.Questions.Add(q);

            return q;
        }  

        #endregion

        #region Saving/Loading/Deleting

        /// <summary>
        /// Writes the form record, then rewrites every link row so the stored question order
        /// matches the in-memory list. The result reflects only the form record insert or update;
        /// question and link writes do not change it, and a negative UniqueId leaves it false.
        /// Without a caller connection, all of this runs in one transaction committed at the end.
        /// </summary>
        public bool Save(Connection con = null)
        {
            bool valid = false;

            Connection thisConnection = con;
            if (con == null)
            {
                thisConnection = new Manager().CreateConnection();
                thisConnection.Open();
                thisConnection.BeginTransaction();
            }

            // Zero marks a form with no row yet. The link rows below use UniqueId as it stands
            // after this insert or update.
            if (this.UniqueId == 0)
            {
                valid = this._QFormRecord.Insert(thisConnection);
            }
            else if (this.UniqueId > 0)
            {
                valid = this._QFormRecord.Update(thisConnection);
            }

            //First, delete all the Questions from this Form 
            this.LoadQuestions(thisConnection);
            // Links are dropped only after LoadQuestions has run, so a form whose questions were
            // never read still holds them in memory to relink below.
            QFormQuestionLinkRecord.DeleteLinkRecords(thisConnection, this.UniqueId);

            //Now save the Questions in the Questionnaire (_Questions)
            if (this.Questions.Count > 0)
            {
                
                //Loop through all the Questions, saving them and linking each one
                //to the form with its order.
                short qOrder = 0;
                // Each question is saved before its link so the link can take its UniqueID. Order
                // numbers follow list position; for example, three questions get orders 0, 1 and
                // 2.
                foreach (Question q in this.Questions)
                {
                    q.Save(thisConnection);
                    QFormQuestionLinkRecord qfqr = new QFormQuestionLinkRecord();
                    qfqr.FormUniqueId = this.UniqueId;
                    qfqr.QuestionUniqueId = q.UniqueID;
                    qfqr.QuestionOrder = qOrder;
                    qfqr.Insert(thisConnection); 

                    qOrder++;
                }
            }

            // Commits and closes only a connection opened here; a caller-supplied connection is
            // left for the caller to commit.
            if (con == null)
            {
                thisConnection.Commit();
                thisConnection.Close();
            }

            return valid;
        }

        /// <summary>
        /// Re-reads the form record from the database, discarding property changes not yet saved,
        /// while the loaded question list stays as is. Does nothing for a form with UniqueId 0.
        /// </summary>
        public void ReloadQuestionnaireRecord(Connection connection = null)
        {
            if (this.UniqueId != 0)
            {
                this._QFormRecord = new QFormRecord(this.UniqueId, connection);
            }
        }

        /// <summary>
        /// Writes only the form record, not questions or links. The connection is closed afterwards
        /// only if it was created here.
        /// </summary>
        public bool UpdateQuestionnaireRecord(Connection connection)
        {
            Connection thisConnection = connection;
            if (connection == null)
            {
                thisConnection = new Manager().CreateConnection();
            }

            bool valid = this._QFormRecord.Update(thisConnection);

            if (thisConnection != null && connection == null)
            {
                thisConnection.Close();
            }

            return valid;
        }

        /// <summary>
        /// Removes only the form record; links and questions are handled by DeleteQuestionnaire. A
        /// form with id 0 returns false without a database call.
        /// </summary>
        public bool Delete(Connection con = null)
        {
            bool valid = false;
            if (this._QFormRecord.FormUniqueId != 0)
            {
                valid = this._QFormRecord.Delete(con); ;
            }

            return valid;
        }

        /// <summary>
        /// Removes the Questionnaire and its Questions from the database, given what we
        /// know about where everything links up.
        /// </summary>
        /// <param name="questionnaire"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static bool DeleteQuestionnaire(Questionnaire questionnaire, Connection connection = null)
        {
            // Returns true only if every step finished without throwing. Any exception shows an
            // error box and leaves valid false, so the finally block closes a connection opened
            // here without committing. A caller-supplied connection is neither committed nor
            // closed.
            bool valid = false;
            // We delete from the link table, then from the questions table,
            // and finally the form record table.

            Connection thisConnection = null;

            try
            {
                thisConnection = connection;
                if (connection == null)
                {
                    thisConnection = new Manager().CreateConnection();
                    thisConnection.Open();
                    thisConnection.BeginTransaction();
                }

                // The questions must be in memory before the links are removed, because the loop
                // below works from this list.
                questionnaire.LoadQuestions(thisConnection);

                QFormQuestionLinkRecord.DeleteLinkRecords(thisConnection, questionnaire.UniqueId);

                foreach (Question q in questionnaire.Questions)
                {
                    // Questions that are answered or linked elsewhere survive; only their link to
                    // this form is gone.
                    if (ShouldDeleteQuestion(q.UniqueID, questionnaire.UniqueId, thisConnection))
                    {
                        q.Delete(thisConnection);
                    }
                }

                questionnaire.Delete(thisConnection);
                valid = true;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(
                    "Unable to delete questionnaire. " + e.Message, 
                    "Clinic Office Suite", 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                if (thisConnection != null && connection == null)
                {
                    if (valid)
                    {
                        thisConnection.Commit();
                    }
                    thisConnection.Close();
                }
            }

            return valid;
        }

        /// <summary>
        /// Determines whether [should delete question] [the specified question unique ID].
        /// </summary>
        /// <param name="QuestionUniqueID">The question unique ID.</param>
        /// <param name="CurrentQuestionnaireUniqueID">The current questionnaire unique ID.</param>
        /// <param name="con">The con.</param>
        /// <returns>
        ///   <c>true</c> if [should delete question] [the specified question unique ID]; otherwise, <c>false</c>.
        /// </returns>
        public static bool ShouldDeleteQuestion(int QuestionUniqueID, int CurrentQuestionnaireUniqueID, Connection con)
        {
            // first determine if any responses are associated with it. If so, don't delete it.
            EntityCollection<QResponseRecord> Responses = QResponseRecord.LoadFirstForQuestion(con, QuestionUniqueID);

            // One response is enough to keep the question, so only the first one is loaded.
            if (Responses != null && Responses.Count > 0)
            {
                return false;
            }

            //Secondly, determine if this question is used on another form in which we do not delete
            if (QFormQuestionLinkRecord.QuestionExistsOnOtherForms(con, QuestionUniqueID, CurrentQuestionnaireUniqueID))
            {
                // Another form still links to this question, so only the current form's link is
                // dropped.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether this instance has responses.
        /// </summary>
        /// <param name="con">The connection.</param>
        /// <returns></returns>
        public bool HasResponses(Connection con = null)
        {
            return _QFormRecord.HasResponses(con);
            
        }

        /// <summary>
        /// Marks the form inactive in memory and stores only the form record, not its questions.
        /// </summary>
        public void SetInactive(Connection con = null)
        {
            this.isActive = false;
            this.UpdateQuestionnaireRecord(con);
        }

        #endregion

        #region Misc Methods

        /// <summary>
        /// Makes the copy.
        /// </summary>
        /// <param name="formName">Name of the form.</param>
        /// <param name="formCategory">The form category.</param>
        /// <param name="type">The type.</param>
        /// <param name="connection">The connection.</param>
        /// <returns></returns>
        public Questionnaire MakeCopy(string formName, int formCategory, EQNewFormTypes type, Connection connection = null)
        {
            // Builds the copy from this form's database row rather than from this instance, so
            // edits not yet saved here are not carried over. With a connection, the constructor
            // already loads the questions and the next call does nothing; with null, LoadQuestions
            // opens its own connection.
            Questionnaire copy = new Questionnaire(this._QFormRecord.FormUniqueId, connection);

            copy.LoadQuestions(connection);

            // Set the Form Unique ID to be 0, which will indicate it
            // is a new record upon save.

            copy.UniqueId = 0;

            //Set the NewFormType
            copy.NewFormTypes = type;

            copy.isActive = true;
            copy.Category = formCategory;
            copy.InstalledDefault = false;
            copy.Name = formName;
            copy.VersionDate = DateTime.Now;

            // Every type other than EditSameVersion gets the next version number; for example, a
            // maximum of 4 gives 5. EditSameVersion instead clears both the version and FormId.
            if (type != EQNewFormTypes.EditSameVersion)
            {
                copy.VersionNumber = GetMaxVersionId(connection) + 1;
            }
            else
            {
                copy.VersionNumber = 0; // The Save To Old Copy of the Questionnaire has no Version nor Id
                copy.FormId = 0;
            }

            foreach (Question q in copy.Questions)
            {
                // Zeroed ids mark questions as new, the same convention the form itself uses.
                // Under EditSameVersion every question is reset this way; otherwise only health
                // history questions are, and the rest keep their ids and get linked to both forms.
                if (type == EQNewFormTypes.EditSameVersion || q.Type == EQResponseType.MedicalAlerts)
                {
                    q.UniqueID = 0;

                    q.ID = 0;
                    q.Version = 0;
                    q.VersionDate = DateTime.Now;
                }

                // The cast relies on Question.CreateQuestion producing a QuestionHealthHistory for
                // this type. The alerts are reloaded from the database so the copy carries the
                // current list.
                if (q.Type == EQResponseType.MedicalAlerts)
                {
                    // Get latest Health History Alerts for this question
                    ((QuestionHealthHistory)q).SetAlerts(QuestionHealthHistory.GetMedAlertsFromDb(connection));
                }
            }

            return copy;
        }

        /// <summary>
        /// "Intake(3)" splits at index 6, parses 3 and gives "Intake(4)", while "Intake" has no
        /// parenthesis and gives "Intake(2)". "Intake(x)" fails to parse and gives "Intake(x)(2)".
        /// Text after the last closing parenthesis is dropped, so "A(1)b" gives "A(2)".
        /// </summary>
        public static string GetNextFileName(string fileName)
        {
            string newName;
            // Format of default Questionnaire is always Name(x) where x is a digit
            // This function will take a Filename and increment the (x) by one, otherwise
            // it will just append (2) to the end of the name.
            int start = fileName.LastIndexOf('(');
            if (start != -1)
            {
                try
                {
                    newName = fileName.Substring(0, start);

                    // See if Substring is convertable to INT value
                    int end = fileName.LastIndexOf(')');

                    // A closing parenthesis that is missing or sits before the opening one, as in
                    // "A)(", falls back to appending (2) to the whole name.
                    if (end != -1 && end > start)
                    {
                        int Val = Int32.Parse(fileName.Substring(start + 1, end - (start + 1)));
                        Val++; // Increment by one
                        newName += "(" + Val.ToString() + ")";
                    }
                    else
                    {
                        newName = fileName + "(2)";
                    }
                }
                catch
                {
                    // Reached when the text between the parentheses is not digits or lies outside
                    // the Int32 range.
                    newName = fileName + "(2)";
                }
            }
            else
            {
                newName = fileName + "(2)";
            }

            return newName;
        }

        /// <summary>
        /// Checks to see if any of the active Questionnaires has a Health History question
        /// in it and, if so, replaces it with a new version of the Questionnaire.
        /// </summary>
        public static void UpdateQuestionnairesWithMedicalAlertQuestions()
        {
            // From the caller's view this runs synchronously, because StartWorking blocks on the
            // modal wait dialog until the update ends.
            Worker q = new Worker();
            q.StartWorking();
        }

        /// <summary>
        /// Runs the update on a BackgroundWorker while a modal wait dialog blocks the calling UI.
        /// The completion handler closes the dialog, which lets ShowDialog return.
        /// </summary>
        public class Worker
        {
            /// <summary>
            /// Shared between StartWorking, which shows the dialog, and the completion handler,
            /// which closes it.
            /// </summary>
            PleaseWaitForm pwForm;
            
            public void StartWorking()
            {
                try
                {
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.DoWork += new DoWorkEventHandler(bw_DoWork);
                    worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

                    pwForm = new PleaseWaitForm("Health History", "Updating Questionnaires. Please Wait. . .");
                    pwForm.FormBorderStyle = FormBorderStyle.FixedSingle;

                    // The worker must start before ShowDialog, since ShowDialog does not return
                    // until the completion handler closes the dialog.
                    worker.RunWorkerAsync();

                    pwForm.ShowDialog();
                }
                catch (Exception)
                {
                }
            }

            /// <summary>
            /// Raised once the work ends, on the starting thread when that thread has a UI
            /// synchronization context. An exception thrown in bw_DoWork arrives here as e.Error
            /// and is shown before the dialog closes.
            /// </summary>
            void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                if (e.Error != null)
                {
                    MessageBox.Show(e.Error.Message);
                    pwForm.Close();
                }
                else
                {
                    pwForm.Close();
                }

            }

            void bw_DoWork(object sender, DoWorkEventArgs e)
            {
                Cursor oldCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                Connection connection = new Manager().CreateConnection();

                // Every form record is loaded before the loop, so new versions saved during it are
                // not visited again.
                EntityCollection<QFormRecord> records = EntityCollection<QFormRecord>.LoadAll(connection);

                foreach (QFormRecord qfRecord in records)
                {
                    Questionnaire q = new Questionnaire(qfRecord, connection);

                    if (q.isActive)
                    {
                        foreach (Question qq in q.Questions)
                        {
                            if (qq.Type == EQResponseType.MedicalAlerts)
                            {
                                // The old version is deactivated first and then replaced by a
                                // saved copy. The break keeps it to one copy per form, even when a
                                // form has several health history questions.
                                q.SetInactive(connection);

                                // EditNewVersion is not EditSameVersion, so the copy gets
                                // version max+1 and only health history questions get new rows.
                                // For example, the name "Medical(2)" becomes "Medical(3)".
                                Questionnaire newQ = q.MakeCopy(GetNextFileName(q.Name), q.Category, EQNewFormTypes.EditNewVersion, connection);
                                newQ.isActive = true;
                                newQ.Save(connection);

                                break;
                            }
                        }
                    }
                }

                // Closes the connection only if it is still open once the loop ends.
                if (connection != null && connection.IsConnectionOpen())
                {
                    connection.Close();
                }

                Cursor.Current = oldCursor;
            }
        }

        #endregion //Misc Methods
    }
}
