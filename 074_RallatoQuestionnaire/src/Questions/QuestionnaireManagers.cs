/*
 * Wraps a stored question record so its fields can be read, edited, serialized and saved, and
 * attaches a typed answer to each kind of question. Every property on Question reads or writes the
 * shared record, and only members with a DataMember name appear in the serialized form. The static
 * CreateQuestion maps the record's response type to a subclass. Subclasses build their answer
 * objects lazily, seed them from the record's default response text, save them against a response
 * set id and compare them with another copy through MarkChanges. Save inserts when UniqueID is 0,
 * and updates with a version bump only when the record is dirty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using Rallato.Common;
using Rallato.Common.Patient;
using Rallato.Common.Questionaire;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Rallato.PORep.Questionaire;
using Rallato.Questionnaire.Responses;

namespace Rallato.Questionnaire.Questions;

[DataContract]
public class Question
{
    private QQuestionRecord _QQuestionRecord;

    public Question()
        : this(new QQuestionRecord())
    {
    }

    public Question(QQuestionRecord record)
    {
        this._QQuestionRecord = record;
        this._QQuestionRecord.isRequired = record.isRequired;
        // Stamps the business rule region in effect at construction as text; it is serialized as
        // "nation" and has no public setter.
        this.Nation = BussinessRegionGetter.BusinessRuleRegion.ToString();
    }

    /// <summary>
    /// DataContract deserialization runs no constructor, so the record would be null here; the
    /// property setters called during deserialization write into it, so it must exist before any of
    /// them run.
    /// </summary>
    [OnDeserializing]
    void OnDeserializing(StreamingContext c)
    {
        this._QQuestionRecord = new QQuestionRecord();
    }

    [DataMember(Name = "id")]
    public int UniqueID
    {
        get => this._QQuestionRecord.QuestionUniqueId;
        set => this._QQuestionRecord.QuestionUniqueId = value;
    }

    public int ID
    {
        get => this._QQuestionRecord.QuestionId;
        set => this._QQuestionRecord.QuestionId = value;
    }

    public int Version
    {
        get => this._QQuestionRecord.QuestionVersion;
        set => this._QQuestionRecord.QuestionVersion = value;
    }

    public DateTime VersionDate
    {
        get => this._QQuestionRecord.VersionDate;
        set => this._QQuestionRecord.VersionDate = value;
    }

    public virtual EQResponseType Type
    {
        get => this._QQuestionRecord.QuestionType;
        set => this._QQuestionRecord.QuestionType = value;
    }

    /// <summary>
    /// Serialized as "type"; the "G" format writes the enum member name, or the number when the
    /// value has no name.
    /// </summary>
    [DataMember(Name = "type")]
    public string QuestionTypeStr
    {
        get => this.Type.ToString("G");
        // Enum.Parse is case-sensitive and also accepts numeric text; null or unknown text is
        // logged and replaced by the enum's zero value instead of throwing.
        set
        {
            try
            {
                this.Type = (EQResponseType) Enum.Parse(typeof (EQResponseType), value);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[E]Unable to parse EQResponseType : " + ex.Message);
                this.Type = default(EQResponseType);
            }
        }
    }

    public virtual string QuestionTypeText => this._QQuestionRecord.QuestionTypeText;

    public virtual bool IsRequired
    {
        get => this._QQuestionRecord.isRequired;
        set => this._QQuestionRecord.isRequired = value;
    }

    public bool IsUsedToUpdatePatientInfo
    {
        get => this._QQuestionRecord.isUsedToUpdatePatientInfo;
        set => this._QQuestionRecord.isUsedToUpdatePatientInfo = value;
    }

    [DataMember(Name = "text")]
    public string QuestionText
    {
        get => this._QQuestionRecord.QuestionText;
        set => this._QQuestionRecord.QuestionText = value;
    }

    public string DefaultResponse
    {
        get => this._QQuestionRecord.DefaultResponseText;
        set => this._QQuestionRecord.DefaultResponseText = value;
    }

    /// <summary>
    /// The base question holds no answer, so it never reports a change and ignores assignments.
    /// </summary>
    public virtual bool HasChanged
    {
        get => false;
        set { }
    }

    public virtual bool AddResponse(QResponseRecord record) => false;

    public virtual void AddDefaultPatientValues(Patient patient)
    {
    }

    /// <summary>
    /// Strips the stored phone text and then formats it again, in place; a missing response or a
    /// null value is left untouched.
    /// </summary>
    protected void FormatPhone(ResponseString phone)
    {
        if (phone == null || phone.Value == null)
            return;
        phone.Value = PatientEnumExtensionHelper.FormatPhone(PatientEnumExtensionHelper.StripPhone(phone.Value));
    }

    protected void FormatSSN(ResponseString ssn)
    {
        if (ssn == null || ssn.Value == null)
            return;
        ssn.Value = PatientEnumExtensionHelper.FormatSSN(PatientEnumExtensionHelper.StripSSN(ssn.Value));
    }

    protected void FormatZip(ResponseString zip)
    {
        if (zip == null || zip.Value == null)
            return;
        zip.Value = PatientEnumExtensionHelper.FormatZip(PatientEnumExtensionHelper.StripZip(zip.Value));
    }

    public virtual bool Save() => this.Save((Connection) null);

    /// <summary>
    /// UniqueID 0 means the record was never stored, so it is inserted. A positive id is updated
    /// only when the record is dirty, and Version is raised first so the update writes the new
    /// number: dirty question 12 at version 3 is stored as version 4. A clean record returns true
    /// without a write, and a negative id returns false.
    /// </summary>
    public virtual bool Save(Connection con)
    {
        var flag = false;
        if (this.UniqueID == 0)
            flag = this._QQuestionRecord.Insert((IConnection) con);
        else if (this.UniqueID > 0)
        {
            if (this._QQuestionRecord.Dirty)
            {
                ++this.Version;
                flag = this._QQuestionRecord.Update((IConnection) con);
            }
            else
                flag = true;
        }
        return flag;
    }

    public bool Delete() => this.Delete((Connection) null);

    /// <summary>
    /// An id of 0 means there is nothing stored to remove, so false is returned without calling the
    /// record.
    /// </summary>
    public bool Delete(Connection con)
    {
        var flag = false;
        if (this.UniqueID != 0)
            flag = this._QQuestionRecord.Delete((IConnection) con);
        return flag;
    }

    public virtual bool SaveResponses(int responseSetUniqueId) =>
        this.SaveResponses(responseSetUniqueId, (Connection) null);

    /// <summary>
    /// The base question has no answer to store, so it reports false; answering subclasses override
    /// this.
    /// </summary>
    public virtual bool SaveResponses(int responseSetUniqueId, Connection con) => false;

    public virtual bool MarkChanges(Question other) => false;

    [DataMember(Name = "nation")]
    public string Nation { get; private set; }


    /// <summary>
    /// On a type change, the new type is written into the same record and a new wrapper of the
    /// matching subclass is built around it. Old and new objects then share one record, but answers
    /// held by the old object are not carried over. The result can be null when the new type has no
    /// mapped subclass. An unchanged type returns the same instance.
    /// </summary>
    public static Question ConvertQuestion(
        EQResponseType type,
        Question question)
    {
        if (question.Type != type)
        {
            question.Type = type;
            return Question.CreateQuestion(question._QQuestionRecord);
        }

        return question;
    }

    public static Question CreateQuestion(EQResponseType type) =>
        Question.CreateQuestion(new QQuestionRecord()
        {
            QuestionType = type
        });

    /// <summary>
    /// Several display-only types share one class. Types not listed here return null, so callers
    /// must check the result.
    /// </summary>
    public static Question CreateQuestion(QQuestionRecord record)
    {
        switch (record.QuestionType)
        {
            case EQResponseType.Amount:
                return (Question) new QuestionAmount(record);
            case EQResponseType.Number:
                return (Question) new QuestionNumber(record);
            case EQResponseType.BlankLine:
            case EQResponseType.Separator:
            case EQResponseType.PageBreak:
            case EQResponseType.BodyText:
            case EQResponseType.CondensedText:
            case EQResponseType.HeaderText:
            case EQResponseType.SubHeaderText:
            case EQResponseType.SignatureAndDate:
                return (Question) new QuestionNoResponse(record);
            case EQResponseType.NoteText:
                return (Question) new QuestionNote(record);
            case EQResponseType.Medications:
                return (Question) new QuestionMedications(record);
            case EQResponseType.ShortText:
                return (Question) new QuestionSimple(record);
            case EQResponseType.Confirmation:
                return (Question) new QuestionConfirm(record);
            case EQResponseType.YesNo:
                return (Question) new QuestionYesNo(record);
            case EQResponseType.DateText:
                return (Question) new QuestionDate(record);
            case EQResponseType.OneChoiceList:
                return (Question) new QuestionOneChoice(record);
            case EQResponseType.CheckboxList:
                return (Question) new QuestionChoice(record);
            case EQResponseType.MedicalAlerts:
            case EQResponseType.HealthHistoryYesNo:
                return (Question) new QuestionHealthHistory(record);
            case EQResponseType.PatientName:
            case EQResponseType.PatientAll:
            case EQResponseType.PatientAddress:
            case EQResponseType.PatientPhone:
                return (Question) new QuestionPatient(record);
            case EQResponseType.RespPartyName:
            case EQResponseType.RespPartyAll:
            case EQResponseType.RespPartyBrief:
            case EQResponseType.RespPartyAllOtherGender:
            case EQResponseType.RespPartyBriefOtherGender:
                return (Question) new QuestionResponsibleParty(record);
            case EQResponseType.Referral:
                return (Question) new QuestionReferral(record);
            case EQResponseType.Employer:
                return (Question) new QuestionEmployer(record);
            case EQResponseType.PriDentInsAll:
            case EQResponseType.PriDentInsBrief:
            case EQResponseType.SecDentInsAll:
            case EQResponseType.SecDentInsBrief:
            case EQResponseType.PriMedInsAll:
            case EQResponseType.PriMedInsBrief:
            case EQResponseType.SecMedInsAll:
            case EQResponseType.SecMedInsBrief:
                return (Question) new QuestionInsurance(record);
            default:
                return (Question) null;
        }
    }
}

[DataContract]
public class QuestionAmount : QuestionNoResponse
{
    /// <summary>
    /// Parsed cache of the base default text; it is filled on the first successful read.
    /// </summary>
    private Decimal? _DefaultResponse;
    private ResponseDecimal _Response;

    public QuestionAmount()
    {
    }

    public QuestionAmount(QQuestionRecord record)
        : base(record)
    {
    }

    /// <summary>
    /// Hides the base string with a decimal. The first read parses the base text as currency in the
    /// current culture, so "$1,250.50" under en-US gives 1250.50. A failed parse leaves null and is
    /// tried again on the next read.
    /// </summary>
    public Decimal? DefaultResponse
    {
        get
        {
            var result1 = 0M;
            if (!this._DefaultResponse.HasValue && base.DefaultResponse != null && base.DefaultResponse.Length > 0)
            {
                var style = NumberStyles.Currency;
                var currentCulture = CultureInfo.CurrentCulture;
                if (Decimal.TryParse(base.DefaultResponse, style, (IFormatProvider) currentCulture, out result1))
                {
                    this._DefaultResponse = new Decimal?(result1);
                }
            }

            return this._DefaultResponse;
        }
        // Stores the value as "N2" text, so 1250.5 is saved as "1,250.50" under en-US; null is
        // stored as an empty string.
        set
        {
            this._DefaultResponse = value;
            if (this._DefaultResponse.HasValue)
                base.DefaultResponse = this._DefaultResponse.Value.ToString("N2");
            else
                base.DefaultResponse = string.Empty;
        }
    }

    /// <summary>
    /// The getter creates an empty answer on first use. The setter re-stamps any assigned answer
    /// with this question's type and required flag so it matches the question.
    /// </summary>
    public ResponseDecimal Response
    {
        get
        {
            if (this._Response == null)
            {
                this._Response = new ResponseDecimal((short) this.Type);
                this._Response.isRequired = this.IsRequired;
            }

            return this._Response;
        }
        set
        {
            this._Response = value;
            if (value == null)
                return;
            this._Response.ResponseType = (short) this.Type;
            this._Response.isRequired = this.IsRequired;
        }
    }

    /// <summary>
    /// Serialized as "response". With no answer yet, a new unstored object is returned whose
    /// DefaultValue uses plain ToString(), so 1250.5 becomes "1250.5". Each read builds a fresh
    /// object.
    /// </summary>
    [DataMember(Name = "response")]
    public ResponseDecimal ResponseOrDefault
    {
        get
        {
            if (this._Response != null)
                return this.Response;
            var responseDecimal = new ResponseDecimal((short) this.Type);
            var defaultResponse = this.DefaultResponse;
            responseDecimal.DefaultValue = !defaultResponse.HasValue
                ? (string) null
                : defaultResponse.GetValueOrDefault().ToString();
            responseDecimal.isRequired = this.IsRequired;
            return responseDecimal;
        }
        set => this.Response = value;
    }

    /// <summary>
    /// The Response getter creates an answer on demand, so a save is attempted even when no value
    /// was ever set.
    /// </summary>
    public override bool SaveResponses(int responseSetUniqueId, Connection con = null)
    {
        var flag = true;
        if (this.Response != null)
            flag = this.Response.Save(responseSetUniqueId, this.UniqueID, (short) this.Type, con);
        return flag;
    }


    /// <summary>
    /// Any other question with the same UniqueID is cast to QuestionAmount, so it must be of that
    /// type.
    /// </summary>
    public override bool MarkChanges(Question other)
    {
        if (other.UniqueID == this.UniqueID)
        {
            var response1 = (QuestionAmount) other;
            return ResponseDecimal.MarkChanges(ref this._Response, response1.Response);
        }

        return false;
    }

    /// <summary>
    /// Reading this creates an empty answer when none exists yet.
    /// </summary>
    public override bool HasChanged => this.Response != null && this.Response.hasChanged;

    /// <summary>
    /// Replaces any current answer with one loaded from the stored response row.
    /// </summary>
    public override bool AddResponse(QResponseRecord record)
    {
        this.Response = new ResponseDecimal(record);
        return true;
    }
}

/// <summary>
/// Choices are kept in the record's default response text as one name per line, and the selected
/// choice ids form the answer.
/// </summary>
[DataContract]
public class QuestionChoice : QuestionNoResponse
{
    /// <summary>
    /// Splitting on either character and dropping empty entries turns "Red\r\nBlue\r\n" into
    /// exactly two names.
    /// </summary>
    public static readonly char[] QUESTION_LIST_SEPERATOR = new char[2]
    {
        '\r',
        '\n'
    };

    /// <summary>
    /// Built from the default text on first read and rebuilt only through SetChoices.
    /// </summary>
    private List<ListItem> _Choices;
    protected ResponseList _Responses;

    public QuestionChoice()
    {
    }

    public QuestionChoice(QQuestionRecord record)
        : base(record)
    {
    }

    [DataMember(Name = "choices")]
    public List<ListItem> Choices
    {
        get
        {
            if (this._Choices == null)
                this.SetChoices(this.DefaultResponse);
            return this._Choices;
        }
        set => this._Choices = value;
    }

    public void SetChoices(string choices) =>
        this._Choices = (List<ListItem>) this.ParseChoices(choices);

    /// <summary>
    /// Each choice's Id is its position after empty lines are dropped, so "Red\r\nBlue" gives Red
    /// as 0 and Blue as 1. Null or empty text gives an empty list.
    /// </summary>
    private List<ListItem> ParseChoices(string choices)
    {
        var listItemList = new List<ListItem>(5);
        if (choices != null && choices.Length > 0)
        {
            var strArray = choices.Split(QUESTION_LIST_SEPERATOR, StringSplitOptions.RemoveEmptyEntries);
            for (var index = 0; index < strArray.Length; ++index)
                listItemList.Add(new ListItem(strArray[index], index));
        }

        return listItemList;
    }

    /// <summary>
    /// Both null counts as equal, and one null as unequal. This checks the field, so choices never
    /// loaded compare unequal to any non-null text. Otherwise the lists must match in length and,
    /// item by item in order, through ListItem.Equals.
    /// </summary>
    public bool ChoicesAreEqual(string listOfChoices)
    {
        if (listOfChoices == null && this._Choices == null)
            return true;
        if (this._Choices == null || listOfChoices == null)
            return false;
        var listItemList = this.ParseChoices(listOfChoices);
        var flag = true;
        if (this.Choices.Count == listItemList.Count)
        {
            for (var index = 0; index < this.Choices.Count; ++index)
            {
                if (!this.Choices[index].Equals((object) listItemList[index]))
                {
                    flag = false;
                    break;
                }
            }
        }
        else
            flag = false;

        return flag;
    }

    /// <summary>
    /// Selects the first choice with the given id and returns false when no choice has it; other
    /// selections are left as they are.
    /// </summary>
    public bool AddSelectedChoice(int id)
    {
        foreach (var choice in this.Choices)
        {
            if (choice.Id == id)
            {
                choice.IsSelected = (bool?) true;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Writes the current choice names back into the default text first so that list edits are
    /// stored with the question.
    /// </summary>
    public override bool Save(Connection con = null)
    {
        this.SetDefaultResponse();
        return base.Save(con);
    }

    /// <summary>
    /// Each name is followed by "\r\n", so Red and Blue become "Red\r\nBlue\r\n", which
    /// ParseChoices reads back as the same two items. An empty list stores an empty string.
    /// </summary>
    private void SetDefaultResponse()
    {
        var stringBuilder = new StringBuilder(string.Empty);
        foreach (var choice in this.Choices)
        {
            stringBuilder.Append(choice.Name);
            stringBuilder.Append("\r\n");
        }

        this.DefaultResponse = stringBuilder.ToString();
    }

    /// <summary>
    /// Exposes the base required flag under the serialized name "isRequired".
    /// </summary>
    [DataMember(Name = "isRequired")]
    public bool isRequired
    {
        get => base.IsRequired;
        set => base.IsRequired = value;
    }

    /// <summary>
    /// Keeps the loaded response so a later save updates the same row, then marks the matching
    /// choices as selected.
    /// </summary>
    public override bool AddResponse(QResponseRecord record)
    {
        this._Responses = new ResponseList(record);
        return this.SelectCoices(this._Responses);
    }

    /// <summary>
    /// Every choice is set to true or false, not just the matches, so earlier selections are
    /// cleared; a null list leaves all unselected.
    /// </summary>
    protected bool SelectCoices(ResponseList responses)
    {
        foreach (var choice in this.Choices)
        {
            if (responses != null && responses.Contains(choice.Id))
                choice.IsSelected = (bool?) true;
            else
                choice.IsSelected = (bool?) false;
        }

        return true;
    }

    /// <summary>
    /// Rebuilds the id list from the current selection flags, where an unset flag counts as
    /// unselected.
    /// </summary>
    public override bool SaveResponses(int responseSetUniqueId, Connection con = null)
    {
        if (this._Responses == null)
            this._Responses = new ResponseList((short) this.Type);
        this._Responses.Clear();
        foreach (var choice in this.Choices)
        {
            if (choice.IsSelected.GetValueOrDefault(false))
                this._Responses.Add(choice.Id);
        }

        // An answer never stored that has no selections is skipped and counted as success. A
        // stored answer with every choice cleared is still saved, so the clearing is stored too.
        if (this._Responses.ResponseUniqueId == 0 && this._Responses.Value.Count == 0)
            return true;
        return this._Responses.Save(responseSetUniqueId, this.UniqueID, (short) this.Type, con);
    }

    /// <summary>
    /// Pairs choices by position up to the shorter list and only flags pairs whose ids match. A
    /// choice is marked changed when its selection differs, with null read as false. Returns true
    /// if any pair differs.
    /// </summary>
    public override bool MarkChanges(Question other)
    {
        var flag = false;
        if (this.UniqueID == other.UniqueID)
        {
            var response = (QuestionChoice) other;
            for (var index = 0; index < this.Choices.Count && index < response.Choices.Count; ++index)
            {
                if (this.Choices[index].Id == response.Choices[index].Id)
                {
                    this.Choices[index].HasChanged = !(this.Choices[index].IsSelected.GetValueOrDefault(false) ==
                                                       response.Choices[index].IsSelected.GetValueOrDefault(false));
                    if (this.Choices[index].HasChanged)
                        flag = true;
                }
            }
        }

        return flag;
    }

    /// <summary>
    /// Reads the per-choice flags set by the last MarkChanges.
    /// </summary>
    public override bool HasChanged
    {
        get
        {
            foreach (var choice in this.Choices)
            {
                if (choice.HasChanged)
                    return true;
            }

            return false;
        }
    }
}

[DataContract]
public class QuestionConfirm : QuestionNoResponse
{
    /// <summary>
    /// Filled by AddResponse, by the setter, or on first read of Response.
    /// </summary>
    private ResponseBool _Response;

    public QuestionConfirm()
    {
    }

    public QuestionConfirm(QQuestionRecord record)
        : base(record)
    {
    }

    public ResponseBool Response
    {
        get
        {
            if (this._Response == null)
            {
                this._Response = new ResponseBool((short) this.Type);
                this._Response.isRequired = this.IsRequired;
            }

            return this._Response;
        }
        set
        {
            this._Response = value;
            if (value == null)
                return;
            this._Response.ResponseType = (short) this.Type;
            this._Response.isRequired = this.IsRequired;
        }
    }

    /// <summary>
    /// Unlike the amount and date questions, reading this returns the lazily created answer, so a
    /// read leaves an empty answer in place.
    /// </summary>
    [DataMember(Name = "response")]
    public ResponseBool ResponseOrDefault
    {
        get => this.Response;
        set => this.Response = value;
    }

    public override bool SaveResponses(int responseSetUniqueId) =>
        this.SaveResponses(responseSetUniqueId, (Connection) null);

    /// <summary>
    /// Checks the field rather than the getter, so nothing is written when no answer was ever set,
    /// loaded or read.
    /// </summary>
    public override bool SaveResponses(int responseSetUniqueId, Connection con)
    {
        var flag = true;
        if (this._Response != null)
            flag = this._Response.Save(responseSetUniqueId, this.UniqueID, (short) this.Type, con);
        return flag;
    }


    /// <summary>
    /// The result of ResponseBool.MarkChanges is not passed back; the outcome is read through
    /// HasChanged afterwards.
    /// </summary>
    public override bool MarkChanges(Question other)
    {
        if (other.UniqueID == this.UniqueID)
        {
            var response = (QuestionConfirm) other;
            ResponseBool.MarkChanges(ref this._Response, response.Response);
        }

        return false;
    }

    public override bool HasChanged => this.Response != null && this.Response.hasChanged;

    public override bool AddResponse(QResponseRecord record)
    {
        this.Response = new ResponseBool(record);
        return true;
    }
}

[DataContract]
public class QuestionDate : QuestionNoResponse
{
    /// <summary>
    /// Set at the start of SetValues, so the default text is parsed at most once, even when parsing
    /// fails.
    /// </summary>
    private bool bValueSet;
    private ResponseDate _Response;
    /// <summary>
    /// Both values come from parsing the default text on first read; these initial values hold only
    /// until then.
    /// </summary>
    private bool _UseTodaysDate = true;
    private DateTime _DefaultDate = DateTime.MinValue;

    public QuestionDate()
    {
    }

    public QuestionDate(QQuestionRecord record)
        : base(record)
    {
    }

    /// <summary>
    /// The setter does not mark the text as parsed, so the next read parses the stored text again.
    /// </summary>
    public bool UseTodaysDate
    {
        get
        {
            if (!this.bValueSet)
                this.SetValues();
            return this._UseTodaysDate;
        }
        // True stores the marker "true". False clears the text only when it holds that marker, so
        // an existing date string is kept.
        set
        {
            this._UseTodaysDate = value;
            if (this._UseTodaysDate)
            {
                this.DefaultResponse = "true";
            }
            else
            {
                if (!string.Equals(this.DefaultResponse, "true", StringComparison.CurrentCultureIgnoreCase))
                    return;
                this.DefaultResponse = string.Empty;
            }
        }
    }

    public DateTime DefaultDate
    {
        get
        {
            if (!this.bValueSet)
                this.SetValues();
            return this._DefaultDate;
        }
        // Stores the date as current-culture short date text, which is what SetValues later
        // parses.
        set
        {
            this._DefaultDate = value;
            this._UseTodaysDate = false;
            this.DefaultResponse = this._DefaultDate.ToShortDateString();
        }
    }

    /// <summary>
    /// "true", in any case, means use today's date. Empty text means neither flag nor date. Other
    /// text is parsed in the current culture, and a failure is logged and leaves DefaultDate at
    /// MinValue. Null text goes down the parse path and fails there.
    /// </summary>
    private void SetValues()
    {
        this.bValueSet = true;
        if (string.Equals(this.DefaultResponse, "true", StringComparison.CurrentCultureIgnoreCase))
        {
            this._UseTodaysDate = true;
        }
        else
        {
            if (this.DefaultResponse == "")
            {
                this._UseTodaysDate = false;
            }
            else
            {
                this._UseTodaysDate = false;
                var result = DateTime.MinValue;
                var currentCulture = CultureInfo.CurrentCulture;
                var roundtripKind = DateTimeStyles.RoundtripKind;
                if (DateTime.TryParse(this.DefaultResponse, (IFormatProvider) currentCulture, roundtripKind, out result))
                    this._DefaultDate = result;
                else
                    Console.WriteLine("[E]Unable to parse date in QuestionDate.SetValues()");
            }
        }
    }

    public ResponseDate Response
    {
        get
        {
            if (this._Response == null)
                this._Response = new ResponseDate((short) this.Type)
                {
                    isRequired = this.IsRequired
                };
            return this._Response;
        }
        set
        {
            this._Response = value;
            if (this._Response == null)
                return;
            this._Response.ResponseType = (short) this.Type;
            this._Response.isRequired = this.IsRequired;
        }
    }

    /// <summary>
    /// Serialized as "response". A stored answer counts only when it has non-empty ISO text.
    /// Otherwise a new unstored answer is built from today's short date or from DefaultDate.
    /// </summary>
    [DataMember(Name = "response")]
    public ResponseDate ResponseOrDefault
    {
        get
        {
            if (this._Response != null && this._Response.ValueISO != null && this._Response.ValueISO.Length > 0)
                return this._Response;
            return this.UseTodaysDate
                ? new ResponseDate(DateTime.Now.ToShortDateString(), (short) this.Type)
                {
                    isRequired = this.IsRequired
                }
                : new ResponseDate((short) this.Type)
                {
                    Value = this.DefaultDate,
                    isRequired = this.IsRequired
                };
        }
        set => this.Response = value;
    }


    /// <summary>
    /// Any other question with the same UniqueID is cast to QuestionDate, so it must be of that
    /// type.
    /// </summary>
    public override bool MarkChanges(Question other)
    {
        if (other.UniqueID == this.UniqueID)
        {
            var response = (QuestionDate) other;
            ResponseDate.MarkChanges(ref this._Response, response.Response);
        }

        return false;
    }

    public override bool SaveResponses(int responseSetUniqueId) =>
        this.SaveResponses(responseSetUniqueId, (Connection) null);

    /// <summary>
    /// The Response getter creates an answer on demand, so a save is attempted even when no date
    /// was given.
    /// </summary>
    public override bool SaveResponses(int responseSetUniqueId, Connection con)
    {
        var flag = true;
        if (this.Response != null)
            flag = this.Response.Save(responseSetUniqueId, this.UniqueID, (short) this.Type, con);
        return flag;
    }

    public override bool HasChanged => this.Response != null && this.Response.hasChanged;

    /// <summary>
    /// Replaces any current answer with one loaded from the stored response row.
    /// </summary>
    public override bool AddResponse(QResponseRecord record)
    {
        this.Response = new ResponseDate(record);
        return true;
    }
}
