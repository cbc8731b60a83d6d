/*
 * Represents one filled-in or blank questionnaire as two parts: a QResponseSetRecord header
 * holding dates, respondent ids and signature ids, and a Questionnaire whose Question objects
 * carry the answers. Static factories build a set in one of four ways: blank, from a stored set
 * id, from patient defaults, or by copying the most recent stored answers for a patient or
 * provider. Most loaders open their own Connection only when the caller passes none, and close
 * only that one. Saving writes the header first and then replaces all stored response rows of the
 * set inside one transaction. The class is also a data contract, and after deserialization it
 * reloads its header and questionnaire record from the database by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Rallato.Persist;
using Rallato.Persist.Core;
using LegacyPo = Rallato.POAssist;
using Rallato.PORep.Questionaire;
using Rallato.PORep.Signature;
using Rallato.Questionnaire.Questions;
using  Rallato.Common.Questionaire;
using System.Globalization;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// The contract is published under the name Questionnaire, and each KnownType names a concrete
    /// Question or Signature subtype so DataContractSerializer can write and read the polymorphic
    /// Questions list and the signature members.
    /// </summary>
    [DataContract(Name = "Questionnaire")]
    [KnownType(typeof(QuestionAmount))]
    [KnownType(typeof(QuestionChoice))]
    [KnownType(typeof(QuestionConfirm))]
    [KnownType(typeof(QuestionDate))]
    [KnownType(typeof(QuestionEmployer))]
    [KnownType(typeof(QuestionInsurance))]
    [KnownType(typeof(QuestionHealthHistory))]
    [KnownType(typeof(QuestionMedications))]
    [KnownType(typeof(QuestionNoResponse))]
    [KnownType(typeof(QuestionNote))]
    [KnownType(typeof(QuestionNumber))]
    [KnownType(typeof(QuestionOneChoice))]
    [KnownType(typeof(QuestionPatient))]
    [KnownType(typeof(QuestionReferral))]
    [KnownType(typeof(QuestionResponsibleParty))]
    [KnownType(typeof(QuestionSimple))]
    [KnownType(typeof(QuestionYesNo))]
    [KnownType(typeof(Signature))]
    public class ResponseSet
    {
        /// <summary>
        /// Defaults to true for every new instance; it is a plain auto-property and is not stored
        /// on the response set record.
        /// </summary>
        [DataMember(Name = "showHeader")]
        public bool ShowHeader { get; set; } = true;

        /// <summary>
        /// Holds every persisted header value, and most public properties below read and write
        /// straight through to it, so it must not be null; this is why both the constructor and
        /// OnDeserializing create one.
        /// </summary>
        protected QResponseSetRecord ResponseSetRecord;
        /// <summary>
        /// Supplies the form definition and its Question list, which also holds the answers;
        /// properties such as Questions and QuestionnaireUniqueId dereference it without a null
        /// check.
        /// </summary>
        protected Questionnaire Questionnaire;
        /// <summary>
        /// Cache for PatientGuid, filled from Patient on first read unless it was set explicitly.
        /// </summary>
        string _patientGuid;
        /// <summary>
        /// Lazily created patient and provider objects; their setters keep PatientId and ProviderId
        /// on the header record in step.
        /// </summary>
        LegacyPo.Patient _patient;
        LegacyPo.Provider _provider;
        /// <summary>
        /// Signatures are loaded on first access from their ids on the header and then kept for the
        /// life of the object.
        /// </summary>
        private Signature _patientSignature;
        private Signature _providerSignature;
        private Signature _witnessSignature;

        /// <summary>
        /// Protected so that sets come from the static factories; the region string is captured
        /// once at construction and serialized as nation.
        /// </summary>
        protected ResponseSet()
        {
            ResponseSetRecord = new QResponseSetRecord();
            Nation = Rallato.Common.BussinessRegionGetter.BusinessRuleRegion.ToString();
        }

        /// <summary>
        /// DataContractSerializer does not run constructors, so empty record and questionnaire
        /// objects are created here before member setters such as UniqueId and
        /// QuestionnaireUniqueId write into them.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext c)
        {
            ResponseSetRecord = new QResponseSetRecord();
            Questionnaire = new Questionnaire();
        }

        /// <summary>
        /// Runs after all members are set, and replaces the deserialized header with the stored one
        /// for the same id.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext c)
        {
            LoadBaseData();
        }

        /// <summary>
        /// The questionnaire is built from its unique id on the given connection; IsBlankForm marks
        /// the set as an empty form rather than a respondent's answers.
        /// </summary>
        public static ResponseSet CreateBlankResponseSet(int questionnaireUniqueId, Connection connection = null)
        {
            return new ResponseSet { Questionnaire = new Questionnaire(questionnaireUniqueId, connection), IsBlankForm = true };
        }

        /// <summary>
        /// Questions are loaded only when a connection is supplied; with none, the set holds
        /// whatever the QFormRecord-based Questionnaire constructor provides.
        /// </summary>
        public static ResponseSet CreateBlankResponseSet(QFormRecord qFormRecord, Connection connection = null)
        {
            ResponseSet set = new ResponseSet { Questionnaire = new Questionnaire(qFormRecord), IsBlankForm = true };
            if (connection != null)
            {
                set.Questionnaire.LoadQuestions(connection);
            }
            return set;
        }

        /// <summary>
        /// Wraps an already built questionnaire without copying it, so the new set shares its
        /// Question objects, and any answers they hold, with the caller.
        /// </summary>
        public static ResponseSet CreateBlankResponseSet(Questionnaire questionnaire)
        {
            return new ResponseSet { Questionnaire = questionnaire, IsBlankForm = true };
        }

        /// <summary>
        /// Builds an unsaved set around a single required question of the given type, outside any
        /// stored form.
        /// </summary>
        public static ResponseSet CreateRsForQuestion(EQResponseType type)
        {
            ResponseSet rset = new ResponseSet { Questionnaire = new Questionnaire() };

            // For Medications and HealthHistoryYesNo the question is cast to QuestionHealthHistory
            // so it can load medical alerts from the database; CreateQuestion must return that
            // type or a subtype for both, or the cast throws InvalidCastException.
            Question q = Question.CreateQuestion(type);
            q.IsRequired = true; //if there are ever more settings that need doing then create
            //a function to handle this

            if (type == EQResponseType.Medications || type == EQResponseType.HealthHistoryYesNo)
            {
                ((QuestionHealthHistory)q).SetAlerts(QuestionHealthHistory.GetMedAlertsFromDb());
            }

            rset.Questionnaire.Questions.Add(q);

            return rset;
        }

        /// <summary>
        /// Returns a blank set that shares this set's Questionnaire instance, so both sets use the
        /// same Question objects.
        /// </summary>
        public ResponseSet GetBlankResponseSet()
        {
            return CreateBlankResponseSet(this.Questionnaire);
        }

        /// <summary>
        /// Both LoadResponseSet overloads load the stored answers into a fresh set; the int
        /// overload first reads the header record by id.
        /// </summary>
        public static ResponseSet LoadResponseSet(int responseSetUniqueId, Connection connection = null)
        {
            return LoadResponseSetData(responseSetUniqueId, connection);
        }

        public static ResponseSet LoadResponseSet(QResponseSetRecord responseSetRecord, Connection connection = null)
        {
            return LoadResponseSetData(responseSetRecord, connection);
        }

        /// <summary>
        /// Starts a new, unsaved set for the patient: the form's questions are loaded and filled
        /// with that patient's default values, and no previous answers are read.
        /// </summary>
        public static ResponseSet CreatePatientResponseSet(int questionnaireUniqueId, LegacyPo.Patient patient,
            bool loadMedicalAlertsFromFamilyFile = true)
        {
            return LoadResponseSetPatientData(questionnaireUniqueId, patient, loadMedicalAlertsFromFamilyFile);
        }

        public static ResponseSet CreatePatientResponseSet(QFormRecord qFormRecord, LegacyPo.Patient patient,
            bool loadMedicalAlertsFromFamilyFile = true)
        {
            return LoadResponseSetPatientData(qFormRecord, patient, loadMedicalAlertsFromFamilyFile);
        }

        /// <summary>
        /// Returns a set pre-filled from the patient's most recent stored answers for the form, and
        /// falls back to patient defaults when none exist; only FormUniqueId is taken from a
        /// QFormRecord.
        /// </summary>
        public static ResponseSet LoadLatestResponseSet(int questionnaireUniqueId, LegacyPo.Patient patient,
            bool loadMedicalAlertsFromFamilyFile = true)
        {
            return LoadLatestData(questionnaireUniqueId, patient, loadMedicalAlertsFromFamilyFile);
        }

        public static ResponseSet LoadLatestResponseSet(QFormRecord qFormRecord, LegacyPo.Patient patient,
            bool loadMedicalAlertsFromFamilyFile = true)
        {
            return LoadLatestData(qFormRecord.FormUniqueId, patient, loadMedicalAlertsFromFamilyFile);
        }

        /// <summary>
        /// The provider versions pick the latest provider set that has responses for the form, and
        /// load its answers under a reset copy of its header.
        /// </summary>
        public static ResponseSet LoadLatestResponseSet(int questionnaireUniqueId, LegacyPo.Provider provider)
        {
            return LoadLatestData(questionnaireUniqueId, provider);
        }

        public static ResponseSet LoadLatestResponseSet(QFormRecord qFormRecord, LegacyPo.Provider provider)
        {
            return LoadLatestData(qFormRecord.FormUniqueId, provider);
        }

        /// <summary>
        /// If reading the header record throws, the error goes to the console and the empty
        /// ResponseSet created up front is returned instead of null.
        /// </summary>
        static ResponseSet LoadResponseSetData(int responseSetUniqueId, Connection connection = null)
        {
            ResponseSet rset = new ResponseSet();
            Connection con = connection;
            try
            {
                // A connection is created only when the caller passed none, and the finally block
                // closes only such a self-created connection, so a caller's connection stays open;
                // most loaders below follow the same rule.
                if (connection == null)
                    con = new Manager().CreateConnection();
                rset = LoadResponseSetData(new QResponseSetRecord(responseSetUniqueId, con), con);
            }
            catch(Exception e)
            {
                System.Console.WriteLine("[E]Unable to load the ResponseSet data: " + e.Message);
            }
            finally
            {
                if (con != null && connection == null)
                {
                    if (con.IsConnectionOpen())
                        con.Close();
                }
            }

            return rset;
        }

        /// <summary>
        /// Returns null only if an exception escapes before the set is built; a failure to load the
        /// questionnaire is absorbed by LoadQuestionnaire, which falls back to an empty
        /// Questionnaire.
        /// </summary>
        static ResponseSet LoadResponseSetData(QResponseSetRecord responseSetRecord, Connection connection = null)
        {
            ResponseSet rset = null;
            Connection con = connection;
            try
            {
                if (con == null)
                    con = new Manager().CreateConnection();

                rset = new ResponseSet();
                // The questionnaire must be in place before LoadResponses, which attaches each
                // stored response to the matching question by id.
                rset.Questionnaire = LoadQuestionnaire(responseSetRecord.FormUniqueId, con);
                
                // The header is assigned before the responses are loaded because LoadResponses
                // reads the set id through UniqueId from this record.
                rset.ResponseSetRecord = responseSetRecord;
                rset.LoadResponses(con);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("[E]Unable to load the ResponseSet data: " + e.Message);
            }
            finally
            {
                if (con != null && connection == null)
                {
                    con.Close();
                }
            }
            return rset;
        }

        /// <summary>
        /// Resolves the form id to a QFormRecord on the same connection and delegates; returns null
        /// if either step throws.
        /// </summary>
        static ResponseSet LoadResponseSetPatientData(int questionnaireUniqueId, LegacyPo.Patient patient,
            bool loadMedicalAlertsFromFamilyFile = true, Connection connection = null)
        {
            ResponseSet rSet = null;

            Connection con = null;
            try
            {
                con = connection;
                if (con == null)
                    con = new Manager().CreateConnection();

                rSet = LoadResponseSetPatientData(new QFormRecord(questionnaireUniqueId, con), patient,
                    loadMedicalAlertsFromFamilyFile, con);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("[E]Unable to load the ResponseSet Patient data: " + e.Message);
            }
            finally
            {
                if (con != null && connection == null)
                {
                    if (con.IsConnectionOpen())
                        con.Close();
                }
            }

            return rSet;
        }

        static ResponseSet LoadResponseSetPatientData(QFormRecord record, LegacyPo.Patient patient,
            bool loadMedicalAlertsFromFamilyFile = true, Connection connection = null)
        {
            ResponseSet rSet = null;

            Connection con = connection;
            try
            {
                if (con == null)
                    con = new Manager().CreateConnection();

                rSet = new ResponseSet();
                // Setting Patient also copies its PatientId into the header record.
                rSet.Patient = patient;
                rSet.Questionnaire = LoadQuestionnaire(record, con);
                // Fills every question from the patient's current data; no stored responses are
                // read on this path.
                rSet.LoadResponses(patient, loadMedicalAlertsFromFamilyFile);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("[E]Unable to load the ResponseSet Patient data: " + e.Message);
            }
            finally
            {
                if (con != null && connection == null)
                {
                    con.Close();
                }
            }
            return rSet;
        }

        /// <summary>
        /// Looks up the patient's most recent stored set for the form. If one exists, its answers
        /// are copied into a new set; otherwise a default-filled set is built for the patient.
        /// </summary>
        static ResponseSet LoadLatestData(int questionnaireUniqueId, LegacyPo.Patient patient,
            bool loadMedicalAlertsFromFamilyFile = false, Connection connection = null)
        {
            ResponseSet rSet = null;

            Connection con = connection;
            try
            {
                if (con == null)
                    con = new Manager().CreateConnection();

                // The first element of the returned collection is taken as the most recent record.
                var all = QResponseSetRecord.LoadMostRecentPatientRSRecordForFormId(null, patient.PatientId, questionnaireUniqueId);
                if (all != null && all.Count > 0)
                {
                    rSet = LoadFromPrevResponseSetData(questionnaireUniqueId, all[0], patient, con);
                }
                else if (patient != null)
                {
                    rSet = LoadResponseSetPatientData(questionnaireUniqueId, patient, loadMedicalAlertsFromFamilyFile, con);
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("[E]Unable to load the latest ResponseSet Patient data: " + e.Message);
            }
            finally
            {
                if (con != null && connection == null)
                {
                    if (con.IsConnectionOpen())
                        con.Close();
                }
            }

            // A copied header has its ResponseDate reset to DateTime.MinValue, so the date is set
            // to now here; web responses keep their date instead.
            if (rSet != null)
                rSet.ResponseDate = rSet.IsWebResponse ? rSet.ResponseDate : DateTime.Now;

            return rSet;
        }

        /// <summary>
        /// Copies a header for reuse in a new set. The has-responses flag, date, signing relation
        /// and signing provider are cleared, and each signature id becomes -1 if it was negative or
        /// 0 otherwise. This follows SaveResponseSetRecord's scheme: -1 means the form needs no
        /// such signature, 0 means needed but not yet signed, and a positive value is a stored
        /// signature id. So 57 becomes 0 and -1 stays -1. Returns null for null input.
        /// </summary>
        static QResponseSetRecord CopyResponseSetRecord(QResponseSetRecord responseSetRecord)
        {
            QResponseSetRecord rec = null;
            if (responseSetRecord != null)
            {
                rec = responseSetRecord.Copy();
                rec.HasResponses = false;
                rec.ResponseDate = DateTime.MinValue;
                rec.SignRelationToPatient = null;
                rec.ResponseSetProviderId = null;
                if (rec.PatientSignatureId < 0)
                    rec.PatientSignatureId = -1;
                else
                    rec.PatientSignatureId = 0;

                if (rec.WitnessSignatureId < 0)
                    rec.WitnessSignatureId = -1;
                else
                    rec.WitnessSignatureId = 0;

                if (rec.ProviderSignatureId < 0)
                    rec.ProviderSignatureId = -1;
                else
                    rec.ProviderSignatureId = 0;
            }

            return rec;
        }

        /// <summary>
        /// Builds a set on the current questionnaire definition with a reset copy of the previous
        /// header. Stored answers are carried over only for question types ordered before
        /// EQResponseType.PatientAll; patient-information types at or after PatientAll are filled
        /// from the patient instead, so they show current patient data.
        /// </summary>
        static ResponseSet LoadFromPrevResponseSetData(int questionnaireUniqueId, QResponseSetRecord previousResponseSetRecord, LegacyPo.Patient patient, Connection connection)
        {
            ResponseSet rSet = null;

            Connection con = connection;
            try
            {
                if (con == null)
                    con = new Manager().CreateConnection();

                rSet = new ResponseSet();
                rSet.Questionnaire = LoadQuestionnaire(questionnaireUniqueId, con);

                rSet.ResponseSetRecord = CopyResponseSetRecord(previousResponseSetRecord);

                var responses = QResponseRecord.LoadAllForSet(con, previousResponseSetRecord.ResponseSetUniqueId);
                foreach (var question in rSet.Questions)
                {
                    if (question.Type < EQResponseType.PatientAll)
                    {
                        // Responses are matched by question unique id, so stored answers to
                        // questions no longer on the form are not carried over.
                        foreach (var record in responses.Cast<QResponseRecord>().Where(q=>q.QuestionUniqueId == question.UniqueID))
                        {
                            question.AddResponse(record);
                        }
                    }
                    else
                    {
                        question.AddDefaultPatientValues(patient);
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("[E]Unable to load the previous ResponseSet Patient data: " + e.Message);
            }
            finally
            {
                if (con != null && connection == null)
                {
                    con.Close();
                }
            }
            return rSet;
        }

        /// <summary>
        /// If the provider has a stored set with responses for this form, its answers are loaded
        /// under a reset header; otherwise the result is an unanswered set holding the form's
        /// questions and this provider. The date is then set to now unless the set is a web
        /// response.
        /// </summary>
        static ResponseSet LoadLatestData(int questionnaireUniqueId, LegacyPo.Provider provider, Connection connection = null)
        {
            ResponseSet rSet = null;

            Connection con = null;
            try
            {
                con = new Manager().CreateConnection();

                // Returns a reset copy of the newest matching header, or null when there is none.
                var last = GetLatestResponseSetForForm(questionnaireUniqueId, provider, con);
                if (last != null)
                {
                    rSet = LoadResponseSetData(last, con);
                }
                else if (provider != null)
                { //loaded providers that have never had a response saved yet
                    rSet = new ResponseSet
                    {
                        Questionnaire = new Questionnaire(questionnaireUniqueId, con),
                        Provider = provider
                    };
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("[E]Unable to load the latest ResponseSet data: " + e.Message);
            }
            finally
            {
              if (con != null && connection == null)
                    con.Close();
            }

            if (rSet != null)
                rSet.ResponseDate = rSet.IsWebResponse ? rSet.ResponseDate : DateTime.Now;

            return rSet;
        }

        /// <summary>
        /// If construction throws, an empty Questionnaire is returned in place of null; if only
        /// question loading throws, the partly loaded questionnaire is returned. Either way callers
        /// receive a non-null Questionnaire.
        /// </summary>
        static Questionnaire LoadQuestionnaire(int questionnaireUniqueId, Connection connection = null)
        {
            Questionnaire q = null;
            Connection con = null;
            try
            {
                con = connection;
                if (con == null)
                    con = new Manager().CreateConnection();

                q = new Questionnaire(questionnaireUniqueId, con);
                q.LoadQuestions(con);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("[E]Unable to load Questionnaire data: " + e.Message);
            }
            finally
            {
                if (con != null && connection == null)
                    con.Close();
                if (q == null)
                    q = new Questionnaire();
            }

            return q;
        }

        /// <summary>
        /// Same as the id-based overload, but builds from a form record already in hand.
        /// </summary>
        static Questionnaire LoadQuestionnaire(QFormRecord record, Connection connection = null)
        {
            Questionnaire q = null;
            Connection con = null;
            try
            {
                con = connection;
                if (con == null)
                    con = new Manager().CreateConnection();

                q = new Questionnaire(record);
                q.LoadQuestions(con);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("[E]Unable to load the ResponseSet Patient data: " + e.Message);
            }
            finally
            {
                if (con != null && connection == null)
                    con.Close();
                if (q == null)
                    q = new Questionnaire();
            }

            return q;
        }

        /// <summary>
        /// Scans the provider's stored headers for ones on this form that have responses, and keeps
        /// the one with the latest ResponseDate. The comparison is strict, so with equal dates the
        /// first one enumerated wins, and a header dated DateTime.MinValue is never picked. If
        /// loading by provider yields null, the lookup is retried with a null provider id.
        /// </summary>
        static QResponseSetRecord GetLatestResponseSetForForm(int formId, LegacyPo.Provider provider, Connection connection = null)
        {
            Connection con = connection;
            if (connection == null)
                con = new Manager().CreateConnection();

            DateTime latestDT = DateTime.MinValue;
            EntityCollection<QResponseSetRecord> responseSets;
            QResponseSetRecord ret = null;
            responseSets = QResponseSetRecord.LoadByProvider(con, provider.ProviderId);
            if (responseSets == null)
                responseSets = QResponseSetRecord.LoadByProvider(con, null);
            foreach (QResponseSetRecord rs in responseSets)
            {
                if (rs.FormId == formId && rs.HasResponses)
                {
                    if (rs.ResponseDate > latestDT)
                    {
                        latestDT = rs.ResponseDate;
                        ret = rs;
                    }
                }
            }

            // The chosen header is returned as a reset copy, or null when nothing matched.
            return CopyResponseSetRecord(ret);
        }

        /// <summary>
        /// When the set has an id, the header is re-read from the database and only ResponseDate is
        /// kept from the current header; the questionnaire record is then reloaded. Because this
        /// runs after deserialization, other header values that arrive in serialized form, such as
        /// signature or respondent ids, are replaced by the stored ones.
        /// </summary>
        public void LoadBaseData()
        {
            if (UniqueId != 0)
            {
                DateTime dt = ResponseSetRecord.ResponseDate;
                ResponseSetRecord = new QResponseSetRecord(UniqueId);
                ResponseSetRecord.ResponseDate = dt;
            }
            Questionnaire.ReloadQuestionnaireRecord();
        }

        /// <summary>
        /// Finds this respondent's stored set for the same form whose ResponseDate is the latest
        /// one strictly before this set's date, and loads it with its answers; returns null if
        /// there is none. Patient forms search by PatientId, all other forms by ProviderId.
        /// </summary>
        public ResponseSet GetPreviousResponseSet()
        {
            ResponseSet rSet = null;

            EntityCollection<QResponseSetRecord> rSets;
            if (this.RespondentType == EQFormRespondentTypes.Patient)
            {
                rSets = QResponseSetRecord.LoadByPatient(null, PatientId);
            }
            else
            {
                rSets = QResponseSetRecord.LoadByProvider(null, ProviderId);
            }

            DateTime latestDt = DateTime.MinValue;
            QResponseSetRecord latestSetRec = null;
            foreach (QResponseSetRecord other in rSets)
            {
                if (this.QuestionnaireId == other.FormId && other.ResponseDate < this.ResponseDate && other.ResponseDate > latestDt)
                {
                    latestDt = other.ResponseDate;
                    latestSetRec = other;
                }
            }
            if (latestSetRec != null)
            {
                rSet = LoadResponseSet(latestSetRec);
            }

            return rSet;
        }

        /// <summary>
        /// True when any stored set of this respondent for the same form has a later ResponseDate.
        /// Provider-staff forms search by ProviderId and all other forms by PatientId, and each
        /// read queries the database.
        /// </summary>
        public bool HasNewerResponses
        {
            get
            {
                EntityCollection<QResponseSetRecord> rSets;
                if (this.Questionnaire.RespondentType == EQFormRespondentTypes.Provider_Staff)
                {
                    rSets = QResponseSetRecord.LoadByProvider(null, this.ProviderId);
                }
                else
                {
                    rSets = QResponseSetRecord.LoadByPatient(null, this.PatientId);
                }
                foreach (QResponseSetRecord other in rSets)
                {
                    if (this.QuestionnaireUniqueId == other.FormId && this.ResponseDate < other.ResponseDate)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Deletes each stored signature whose id is positive and resets that id to 0, so the slot
        /// is marked as required but unsigned; ids of -1 or 0 are left alone. The signing provider
        /// and relation are then cleared and the header is saved without a connection.
        /// </summary>
        public void ClearSignatures()
        {
            if (this.ProviderSignatureId > 0)
            {
                new SignatureRecord(this.ProviderSignatureId).Delete<SignatureRecord>();
                this.ProviderSignatureId = 0;
            }
            if (this.PatientSignatureId > 0)
            {
                new SignatureRecord(this.PatientSignatureId).Delete<SignatureRecord>();
                this.PatientSignatureId = 0;
            }
            if (this.WitnessSignatureId > 0)
            {
                new SignatureRecord(this.WitnessSignatureId).Delete<SignatureRecord>();
                this.WitnessSignatureId = 0;
            }
            ResponseSetRecord.ResponseSetProviderId = null;
            ResponseSetRecord.SignRelationToPatient = null;

            SaveResponseSetRecord(false);
        }

        /// <summary>
        /// True if the form asks for at least one kind of signature; subclasses can override it.
        /// </summary>
        public virtual bool FormRequiresSignatures
        {
            get
            {
                return this.Questionnaire.PatientSignatureFlag || this.Questionnaire.ProviderSignatureFlag ||
                       this.Questionnaire.WitnessSignatureFlag;
            }
        }

        /// <summary>
        /// Serialized as rsetid; 0 means the set has not been inserted yet, and
        /// SaveResponseSetRecord uses that to choose Insert over Update.
        /// </summary>
        [DataMember(Name = "rsetid")]
        public int UniqueId
        {
            get { return ResponseSetRecord.ResponseSetUniqueId; }
            set { ResponseSetRecord.ResponseSetUniqueId = value; }
        }

        public DateTime ResponseDate
        {
            get { return ResponseSetRecord.ResponseDate; }
            set { ResponseSetRecord.ResponseDate = value; }
        }

        /// <summary>
        /// Reads as the current culture's short date, so the time part is not serialized. The
        /// setter parses with the current culture and ignores text that does not parse, which
        /// leaves ResponseDate unchanged.
        /// </summary>
        [DataMember(Name = "responseDate")]
        public string ResponseDateString
        {
            get { return ResponseSetRecord.ResponseDate.ToShortDateString(); }
            set
            {
                if (DateTime.TryParse(value, System.Globalization.CultureInfo.CurrentCulture, DateTimeStyles.RoundtripKind, out DateTime result))
                {
                    ResponseDate = result;
                }
            }
        }

        /// <summary>
        /// Stamped by SaveResponseSetRecord on each save.
        /// </summary>
        public DateTime ModifiedDate
        {
            get { return ResponseSetRecord.ModifiedDate; }
        }

        /// <summary>
        /// 0 means no patient; SaveResponseSetRecord flags a patient form with PatientId 0 as a new
        /// patient.
        /// </summary>
        [DataMember]
        public int PatientId
        {
            get { return ResponseSetRecord.RespondentPatientId; }
            set { ResponseSetRecord.RespondentPatientId = value; }
        }

        public bool HasPatientInfo
        {
            get { return ResponseSetRecord.FormHasPatientInfo; }
        }

        [DataMember(Name = "providerId")]
        public string ProviderId
        {
            get { return ResponseSetRecord.RespondentProviderId; }
            set { ResponseSetRecord.RespondentProviderId = value; }
        }

        /// <summary>
        /// Left out of the serialized output when null, and not stored on the header record.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "fontSize")]
        public string FontSize { get; set; }

        /// <summary>
        /// Signature ids follow the -1, 0 or positive scheme described at CopyResponseSetRecord.
        /// </summary>
        [DataMember(Name = "patientSignatureId")]
        public int PatientSignatureId
        {
            get { return ResponseSetRecord.PatientSignatureId; }
            set { ResponseSetRecord.PatientSignatureId = value; }
        }

        [DataMember(Name = "signatureRelationToPatient")]
        public string SignatureRelationToPatient
        {
            get { return ResponseSetRecord.SignRelationToPatient; }
            set { ResponseSetRecord.SignRelationToPatient = value; }
        }

        [DataMember(Name = "providerSignatureId")]
        public int ProviderSignatureId
        {
            get { return ResponseSetRecord.ProviderSignatureId; }
            set { ResponseSetRecord.ProviderSignatureId = value; }
        }

        [DataMember(Name = "witnessSignatureId")]
        public int WitnessSignatureId
        {
            get { return ResponseSetRecord.WitnessSignatureId; }
            set { ResponseSetRecord.WitnessSignatureId = value; }
        }

        [DataMember(Name = "signatureProviderId")]
        public string ResponseSetProviderId
        {
            get { return ResponseSetRecord.ResponseSetProviderId; }
            set { ResponseSetRecord.ResponseSetProviderId = value; }
        }

        public bool IsNewPatient
        {
            get { return ResponseSetRecord.NewPatient; }
            set { ResponseSetRecord.NewPatient = value; }
        }

        public bool IsWebResponse
        {
            get { return ResponseSetRecord.WebResponse; }
            set { ResponseSetRecord.WebResponse = value; }
        }

        public bool HasResponses
        {
            get { return ResponseSetRecord.HasResponses; }
            set { ResponseSetRecord.HasResponses = value; }
        }

        public bool PatientInfoHasUpdated
        {
            get { return ResponseSetRecord.PatientInfoHasUpdated; }
            set { ResponseSetRecord.PatientInfoHasUpdated = value; }
        }

        public DateTime ApptDate
        {
            get { return ResponseSetRecord.ApptDate; }
            set { ResponseSetRecord.ApptDate = value; }
        }

        /// <summary>
        /// Set only by the CreateBlankResponseSet factories; it is neither serialized nor stored.
        /// </summary>
        public bool IsBlankForm { get; set; }

        /// <summary>
        /// Returns the form's FormId, which is a different property from the UniqueId returned by
        /// QuestionnaireUniqueId below.
        /// </summary>
        public int QuestionnaireId
        {
            get { return Questionnaire.FormId; }
        }

        /// <summary>
        /// Serialized as formId; the setter writes straight into the questionnaire.
        /// </summary>
        [DataMember(Name = "formId")]
        public int QuestionnaireUniqueId
        {
            get { return Questionnaire.UniqueId; }
            set { Questionnaire.UniqueId = value; }
        }

        public string QuestionnaireGuid
        {
            get { return Questionnaire.FormGuid; }
        }

        public string QuestionnaireName
        {
            get { return Questionnaire.Name; }
            set { Questionnaire.Name = value; }
        }

        public bool IsValidQuestionnaire
        {
            get { return Questionnaire.isValid; }
        }

        public short ExpirationTimeSpan
        {
            get { return Questionnaire.ExpirationTimeSpan; }
        }

        /// <summary>
        /// Any value other than Provider_Staff is stored as Patient, so this setter only ever gives
        /// the questionnaire one of these two types.
        /// </summary>
        public EQFormRespondentTypes RespondentType
        {
            get { return Questionnaire.RespondentType; }
            set
            {
                if (EQFormRespondentTypes.Provider_Staff == value)
                    Questionnaire.RespondentType = EQFormRespondentTypes.Provider_Staff;
                else
                    Questionnaire.RespondentType = EQFormRespondentTypes.Patient;
            }
        }

        public int CategoryId
        {
            get { return Questionnaire.Category; }
        }

        public bool RequirePatientSignature
        {
            get { return Questionnaire.PatientSignatureFlag; }
        }

        public bool RequireProviderSignature
        {
            get { return Questionnaire.ProviderSignatureFlag; }
        }

        public bool RequireWitnessSignature
        {
            get { return Questionnaire.WitnessSignatureFlag; }
        }

        /// <summary>
        /// Returns the questionnaire's own list, so adding or removing items changes the
        /// questionnaire itself.
        /// </summary>
        [DataMember]
        public List<Question> Questions
        {
            get
            {
                return Questionnaire.Questions;
            }
        }

        /// <summary>
        /// Linear search by question unique id; returns the first match, or null if none matches.
        /// </summary>
        public Question GetQuestion(int questionUniqueId)
        {
            foreach (var q in Questions)
            {
                if (q.UniqueID == questionUniqueId)
                    return q;
            }
            return null;
        }

        public Question AddQuestion(EQResponseType type)
        {
            return Questionnaire.AddQuestion(type);
        }

        /// <summary>
        /// On first read this falls back to the patient's identifier, which may construct a
        /// Patient. The value is then cached, so later changes to Patient do not alter it unless it
        /// is set again.
        /// </summary>
        public string PatientGuid
        {
            get
            {
                if (_patientGuid == null)
                {
                    _patientGuid = Patient.PatientIdentifier;
                }
                return _patientGuid;
            }
            set
            {
                _patientGuid = value;
            }
        }

        /// <summary>
        /// Lazily builds the patient: it is loaded by PatientId when that id is positive, otherwise
        /// a new empty Patient is created. Setting null resets PatientId to 0, so the next read
        /// creates an empty Patient.
        /// </summary>
        public LegacyPo.Patient Patient
        {
            get
            {
                if (_patient == null)
                {
                    if (PatientId > 0)
                        _patient = new LegacyPo.Patient(this.PatientId);
                    else
                        _patient = new LegacyPo.Patient();
                }
                return _patient;
            }
            set
            {
                _patient = value;
                if (value != null)
                    this.PatientId = _patient.PatientId;
                else
                    this.PatientId = 0;
            }
        }

        /// <summary>
        /// Lazily built from ProviderId; setting null stores an empty string as the provider id.
        /// </summary>
        public LegacyPo.Provider Provider
        {
            get
            {
                if (_provider == null)
                {
                    _provider = new LegacyPo.Provider(this.ProviderId);
                }
                return _provider;
            }
            set
            {
                _provider = value;
                if (_provider != null)
                {
                    this.ProviderId = _provider.ProviderId;
                }
                else
                {
                    this.ProviderId = "";
                }
            }
        }

        /// <summary>
        /// True when any of the three signature ids is positive, meaning at least one stored
        /// signature exists. The empty setter lets the member be read back from serialized data,
        /// but the incoming value is discarded.
        /// </summary>
        [DataMember(Name = "hasSignatures")]
        public bool HasSignatures
        {
            get { return (ResponseSetRecord.PatientSignatureId > 0 || ResponseSetRecord.ProviderSignatureId > 0 || ResponseSetRecord.WitnessSignatureId > 0); }
            set { }
        }

        [DataMember(Name = "nation")]
        public string Nation { get; set; }

        public bool SignaturesRequired
        {
            get
            {
                return Questionnaire.SignaturesRequired();
            }
        }

        /// <summary>
        /// Loaded from the database on first read when the id is positive, then cached; for -1 or 0
        /// this returns null. The setter discards incoming values, so deserialized signatures are
        /// ignored.
        /// </summary>
        [DataMember(Name = "patientSignature")]
        public Signature PatientSignature
        {
            get
            {
               
                if (_patientSignature == null && PatientSignatureId > 0)
                    _patientSignature = new Signature(PatientSignatureId);
                return _patientSignature;
               
            }
            set
            {
            }
        }

        /// <summary>
        /// Same lazy load and discard rule as PatientSignature, keyed on ProviderSignatureId.
        /// </summary>
        [DataMember(Name = "providerSignature")]
        public Signature ProviderSignature
        {
            get
            {
                
                    if (_providerSignature == null && ProviderSignatureId > 0)
                        _providerSignature = new Signature(ProviderSignatureId);
                    return _providerSignature;
               
            }
            set
            {
            }
        }

        /// <summary>
        /// Same lazy load and discard rule as PatientSignature, keyed on WitnessSignatureId.
        /// </summary>
        [DataMember(Name = "witnessSignature")]
        public Signature WitnessSignature
        {
            get
            {
                
                    if (_witnessSignature == null && WitnessSignatureId > 0)
                        _witnessSignature = new Signature(WitnessSignatureId);
                    return _witnessSignature; 
                
            }
            set
            {
            }
        }

        /// <summary>
        /// Pairs each question with the question of the same unique id in other and lets it record
        /// the differences; questions without a counterpart are left as they are. The lookup is a
        /// nested loop over both lists.
        /// </summary>
        public void MarkChanges(ResponseSet other)
        {
            foreach (Question q in Questions)
            {
                foreach (Question qO in other.Questions)
                {
                    if (q.UniqueID == qO.UniqueID)
                    {
                        q.MarkChanges(qO);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// True once MarkChanges has flagged any question as changed.
        /// </summary>
        public bool HasMarkedChanges
        {
            get
            {
                foreach (Question q in Questions)
                {
                    if (q.HasChanged)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Counts only patient-information changes: question types at or after PatientAll, or
        /// note-text questions set to update patient info.
        /// </summary>
        public bool HasMarkedPiChanges
        {
            get
            {
                foreach (Question q in Questions)
                {
                    if ((q.Type >= EQResponseType.PatientAll && q.HasChanged) ||
                        (q.Type == EQResponseType.NoteText && q.IsUsedToUpdatePatientInfo && q.HasChanged))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Attaches a new empty patient, records the appointment date, the web flag and the new
        /// patient's GUID, and saves this as a new set. The name parts are stored only if that save
        /// succeeded, and the return value reflects the save alone.
        /// </summary>
        public bool SaveForNewPatient(string lastname, string firstname, string mi, string patientGuid,
            DateTime apptDate, bool isWebResponse)
        {
            Patient = new LegacyPo.Patient();
            ApptDate = apptDate;
            IsWebResponse = isWebResponse;
            ResponseSetRecord.NewPatient = true;						// <= saved as a new patient
            ResponseSetRecord.NewPatientGUID = patientGuid;
            bool retVal = Save();
            if (retVal)
            {
                ResponseSetRecord.SavePatientInfo(lastname, firstname, mi);
            }
            return retVal;
        }

        /// <summary>
        /// Passes the name parts on to the header record's own save of patient info.
        /// </summary>
        public bool SavePatientInfo(string lastname, string firstname, string mi)
        {
            return ResponseSetRecord.SavePatientInfo(lastname, firstname, mi);
        }

        /// <summary>
        /// Zeroing the id makes SaveResponseSetRecord insert a new header, so Save writes this
        /// set's answers as a new set instead of overwriting the one it was loaded from.
        /// </summary>
        public bool Save(Connection connection = null)
        {
            ResponseSetRecord.ResponseSetUniqueId = 0;
            ResponseSetRecord.RespondentType = RespondentType;
            return Update(connection, true);
        }

        /// <summary>
        /// Writes the header, deletes the set's stored response rows, and has each question write
        /// its responses, all in one transaction; any exception rolls back and returns false. The
        /// connection is opened here even when the caller supplies it, and closed only if it was
        /// created here.
        /// </summary>
        public bool Update(Connection connection = null, bool updateResponseDate = false)
        {
            bool retVal = true;

            Connection con = connection;
            try
            {
                if (con == null)
                {
                    con = new Manager().CreateConnection();
                }
                con.Open();
                con.BeginTransaction();
                // The header is written before the responses, which are saved under UniqueId.
                SaveResponseSetRecord(updateResponseDate, con);
                if (this.UniqueId != 0)
                {
                    // Existing response rows are removed so that the rows written below replace
                    // them fully instead of being merged with them.
                    QResponseRecord.DeleteAllForSet(con, this.UniqueId);
                }
                foreach (Question q in Questions)
                {
                    q.SaveResponses(UniqueId, con);
                }
                con.Commit();
            }
            catch (Exception)
            {
                retVal = false;
                if (con != null)
                    con.Rollback();
            }
            finally
            {
                if (con != null && connection == null)
                {
                    con.Close();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Removes the set's response rows and then its header; returns false if either step
        /// throws.
        /// </summary>
        public bool Delete(Connection connection = null)
        {
            bool retVal = true;

            Connection con = connection;
            try
            {
                if (con == null)
                {
                    con = new Manager().CreateConnection();
                }

                QResponseRecord.DeleteAllForSet(con, this.UniqueId);

                retVal = ResponseSetRecord.Delete(con);
            }
            catch (Exception)
            {
                retVal = false;
                if (con != null)
                    con.Rollback();
            }
            finally
            {
                if (con != null && connection == null)
                {
                    if (con.IsConnectionOpen())
                        con.Close();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Prepares and writes the header alone. It flags new patients, records whether the form
        /// has patient information, marks the set as having responses, and aligns the signature ids
        /// with the form's flags before inserting or updating.
        /// </summary>
        public bool SaveResponseSetRecord(bool updateResponseDate, Connection con = null)
        {
            bool retVal = false;
            // The modified date is stamped with the current time.
            ResponseSetRecord.ModifiedDate = DateTime.Now;
            // A patient form with no PatientId is stored as a new patient. For other forms that
            // have patient information, the latest stored set for this patient and form is loaded
            // and passed to MarkChanges, so questions are marked as changed against it.
            if (RespondentType == EQFormRespondentTypes.Patient && PatientId == 0)
            {
                ResponseSetRecord.NewPatient = true;
            }
            else
            {
                ResponseSetRecord.NewPatient = false;
                if (Questionnaire.HasPatientInformation)
                {
                    var oldRSet = LoadLatestData(Questionnaire.UniqueId, Patient, false, con);
                    MarkChanges(oldRSet);
                    if (!HasMarkedPiChanges)
                    {
                        ResponseSetRecord.PatientInfoHasUpdated = true;
                    }
                }
            }
            ResponseSetRecord.FormHasPatientInfo = Questionnaire.HasPatientInformation;

            ResponseSetRecord.HasResponses = true;

            // Each signature id is tied to the form's flag: not required forces -1, required turns
            // -1 into 0, and an existing 0 or positive id is kept. For example, a required patient
            // signature at -1 becomes 0, while a stored witness signature 57 on a form that no
            // longer asks for one becomes -1.
            if (!Questionnaire.PatientSignatureFlag)
                ResponseSetRecord.PatientSignatureId = -1;
            else if (ResponseSetRecord.PatientSignatureId == -1)
                ResponseSetRecord.PatientSignatureId = 0;

            if (!Questionnaire.ProviderSignatureFlag)
                ResponseSetRecord.ProviderSignatureId = -1;
            else if (ResponseSetRecord.ProviderSignatureId == -1)
                ResponseSetRecord.ProviderSignatureId = 0;

            if (!Questionnaire.WitnessSignatureFlag)
                ResponseSetRecord.WitnessSignatureId = -1;
            else if (ResponseSetRecord.WitnessSignatureId == -1)
                ResponseSetRecord.WitnessSignatureId = 0;

            // Id 0 means the header was never stored, so the form link and the entry date, equal
            // to the modified date, are set only on insert.
            if (ResponseSetRecord.ResponseSetUniqueId == 0)
            {
                ResponseSetRecord.FormUniqueId = Questionnaire.UniqueId;
                ResponseSetRecord.EntryDate = ResponseSetRecord.ModifiedDate;
                retVal = ResponseSetRecord.Insert(con);
            }
            else
            {
                retVal = ResponseSetRecord.Update(con);
            }
            return retVal;
        }

        /// <summary>
        /// Attaches every stored response row of this set to its question. The current question is
        /// reused while consecutive rows share a question id, so rows grouped by question need one
        /// lookup per group. Rows for questions not on the form are skipped, and any exception is
        /// swallowed, which keeps whatever was attached before it.
        /// </summary>
        protected void LoadResponses(Connection connection = null)
        {
            try
            {
                Question curQuestion = null;

                var responses = QResponseRecord.LoadAllForSet(connection, UniqueId);
                foreach (QResponseRecord record in responses)
                {
                    if (curQuestion == null || curQuestion.UniqueID != record.QuestionUniqueId)
                    {
                        curQuestion = GetQuestion(Questionnaire.Questions, record.QuestionUniqueId);
                    }
                    if (curQuestion != null)
                    {
                        curQuestion.AddResponse(record);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same search as the public GetQuestion, but over a supplied list.
        /// </summary>
        private Question GetQuestion(List<Question> questions, int uniqueId)
        {
            foreach (Question q in questions)
            {
                if (q.UniqueID == uniqueId)
                    return q;
            }
            return null;
        }

        /// <summary>
        /// Fills every question with default values taken from the patient.
        /// </summary>
        protected void LoadResponses(LegacyPo.Patient patient, bool loadMedicalAlertsFromFamilyFile = false)
        {
            foreach (Question q in Questionnaire.Questions)
            {
                q.AddDefaultPatientValues(patient);
            }
        }
    }
}
