/*
 * Maps rows of PQ_Question, each row one version of a question grouped by QuestionId and keyed by
 * QuestionUniqueId. The question text, the default response and two booleans have no columns of
 * their own. They live as XML in the QuestionInfo column, which is parsed into the nested
 * QuestionData on the first read or write of any of them. After every write, the XML is serialized
 * back into that column. _parsedQuestionInfo records whether QuestionData matches the column, and
 * assigning the raw column clears it. Insert replaces a zero QuestionId with the generated key,
 * and the query helpers create and close their own connection when given null.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlTypes;

using Rallato.Persist;
using Rallato.Common.Questionaire;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Rallato.PORep.Questionaire
{
	[TableMapping("PQ_Question"),
	 DefineFilter("LoadByQuestionId", "QuestionId = ?", "@QuestionId"),
	 DefineFilter("LoadByQuestionUniqueId", "QuestionUniqueId = ?", "@QuestionId")]
	public class QQuestionRecord : Persistent, IMetaDataCollection
	{
		private DUGMetaData		_DUGMetaData;

		private int _questionUniqueID;

		private int _questionID;

		private int _questionVersion;

		private DateTime _versionDate;

		private EQResponseType _questionType;

		/// <summary>
		/// Raw XML text of the question details, exactly as stored in QuestionInfo.
		/// </summary>
		private string _questionInfo_DO_NOT_USE;

		/// <summary>
		/// False until ParseQuestionInfo runs, and false again whenever the raw XML is replaced
		/// through its property.
		/// </summary>
		private bool _parsedQuestionInfo;

		/// <summary>
		/// Starts with the defaults set by the QuestionData constructor and is replaced as a whole
		/// by each parse.
		/// </summary>
		private QuestionData _questionData = new QuestionData();

		public	DUGMetaData	MetaData
		{
			get
			{
				if ( _DUGMetaData == null )
				{
					_DUGMetaData = (DUGMetaData)QueryMetaData ( EMetaDataType.RallatoUtlraGrid );
				}
				return _DUGMetaData;
			}
			set{ _DUGMetaData = value; }
		}

		public QQuestionRecord() {}

		public QQuestionRecord(int questionUniqueID) 
		{
			Load<QQuestionRecord>(questionUniqueID);
		}

		#region Properties

		[ColumnMapping("QuestionUniqueId"),AutoNumber]
		public int QuestionUniqueId
		{
			get {return _questionUniqueID;}
			set
			{
				if ((_questionUniqueID  != value))
				{
					KeyValueChanged = true;
					Dirty = true;
					_questionUniqueID = value;
				}
			}
		}

		[ColumnMapping("QuestionId")]
		public int QuestionId
		{
			get {return _questionID;}
			set
			{
				if ((_questionID != value))
				{
					Dirty = true;
					_questionID = value;
				}
			}
		}

		[ColumnMapping("QuestionVersion")]
		public int QuestionVersion
		{
			get {return _questionVersion;}
			set
			{
				if ((_questionVersion != value))
				{
					Dirty = true;
					_questionVersion = value;
				}
			}
		}

		[ColumnMapping("VersionDate")]
		public DateTime VersionDate
		{
			get {return _versionDate;}
			set
			{
				if ((_versionDate != value))
				{
					Dirty = true;
					_versionDate = value;
				}
			}
		}

		[ColumnMapping("QuestionType")]
		public EQResponseType QuestionType
		{
			get {return _questionType;}
			set
			{
				if ((_questionType != value))
				{
					Dirty = true;
					_questionType = value;
				}
			}
		}



		[ColumnMapping("QuestionInfo")]
		public string QuestionInfo_DO_NOT_USE
		{
			get	{ return _questionInfo_DO_NOT_USE; }
			set
			{
				if ( _questionInfo_DO_NOT_USE != value )
				{
					Dirty = true;
					_questionInfo_DO_NOT_USE = value;
					// Makes the next read or write of a detail property parse the new XML.
					_parsedQuestionInfo = false;
				}
			}
		}

		/// <summary>
		/// An empty string and any parse failure both leave a QuestionData with empty text and
		/// false flags. A null string ends the same way, because StringReader throws on null inside
		/// the try.
		/// </summary>
		private void ParseQuestionInfo()
		{
			
			if (_questionInfo_DO_NOT_USE != string.Empty )
			{
				try
				{
					XmlTextReader reader;
 
					StringReader file = new StringReader(_questionInfo_DO_NOT_USE);
 
					reader = new XmlTextReader(file);
					// With no resolver set, references to external resources in the XML are not
					// fetched while reading.
					reader.XmlResolver = null;
					reader.WhitespaceHandling = WhitespaceHandling.Significant;
 
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(QuestionData));
					_questionData = (QuestionData) xmlSerializer.Deserialize(reader);
				}
				catch (Exception )
				{
					_questionData	= new QuestionData();
					_questionData.QuestionText = string.Empty;
					_questionData.DefaultResponseText = string.Empty; 
					_questionData.IsRequired = false;
					_questionData.IsUsedInPatientInfo = false;
				}

			}
			else
			{
				_questionData	= new QuestionData();
				_questionData.QuestionText = string.Empty;
				_questionData.DefaultResponseText = string.Empty; 
				_questionData.IsRequired = false;
				_questionData.IsUsedInPatientInfo = false;
 
			}
			// Set even after a failed parse, so a bad string is not parsed again until the raw XML
			// changes.
			_parsedQuestionInfo = true;
		}

		/// <summary>
		/// Serializes the current QuestionData into the raw field without an XML declaration. It
		/// writes the field directly rather than through the property, so it neither sets Dirty nor
		/// clears _parsedQuestionInfo, and its callers set Dirty themselves.
		/// </summary>
		private void GenerateQuestionInfo()
		{

			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			settings.NewLineOnAttributes = true;
			settings.NewLineHandling = NewLineHandling.None;
			StringBuilder sb = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(sb,settings);
 
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(QuestionData));
			try
			{
				xmlSerializer.Serialize(writer, _questionData);
			}
			catch (Exception xE)
			{
				Console.Error.WriteLine(xE.Message);
			}
			
			_questionInfo_DO_NOT_USE = sb.ToString();

		}

		public string QuestionText
		{
			get	{ 
				if (_parsedQuestionInfo == true) 
					return _questionData.QuestionText; 
				ParseQuestionInfo();
				return _questionData.QuestionText; 
			}
			set 
			{ 
				// A setter here parses the stored XML first if needed, so the other values are kept.
				if (_parsedQuestionInfo == false)
					ParseQuestionInfo();
				// Needed because GenerateQuestionInfo bypasses the QuestionInfo_DO_NOT_USE setter,
				// so nothing else marks the record.
				Dirty = true;
				_questionData.QuestionText = value; 
				GenerateQuestionInfo();
			}
		}

		public string QuestionTypeText
		{
			get	{ return QuestionType.StringValue(); }
		}

		public string DefaultResponseText
		{
			get	{
				if (_parsedQuestionInfo == true) 
					return _questionData.DefaultResponseText; 
				ParseQuestionInfo();
				return _questionData.DefaultResponseText; 
			}
			set 
			{ 
				Dirty = true;
				if (_parsedQuestionInfo == false)
					ParseQuestionInfo();
				_questionData.DefaultResponseText = value; 
				GenerateQuestionInfo();
			}
		}

		/// <summary>
		/// Follows the same read and write pattern as QuestionText, applied to the IsRequired value
		/// inside the XML.
		/// </summary>
		public bool	isRequired
		{
			get
			{ 
				if (_parsedQuestionInfo == true) 
					return _questionData.IsRequired; 
				ParseQuestionInfo();
				return _questionData.IsRequired; 
			}
			set 
			{ 
				Dirty = true;
				if (_parsedQuestionInfo == false)
					ParseQuestionInfo();
				_questionData.IsRequired = value; 
				GenerateQuestionInfo();
			}
		}
		
		public bool	isUsedToUpdatePatientInfo
		{
			get
			{ 
				if (_parsedQuestionInfo == true) 
					return _questionData.IsUsedInPatientInfo; 
				ParseQuestionInfo();
				return _questionData.IsUsedInPatientInfo; 
			}
			set 
			{
				Dirty = true;
				if (_parsedQuestionInfo == false)
					ParseQuestionInfo();
				_questionData.IsUsedInPatientInfo = value; 
				GenerateQuestionInfo();
			}
		}
		#endregion Properties

		public override bool Insert(IConnection con = null)
		{
			// A QuestionId of 0 marks a new question, which gets a random QuestionId for the first
			// insert. Once base.Insert succeeds, QuestionId is set to the generated
			// QuestionUniqueId and saved by Update. For example, a new row keyed 17 ends with
			// QuestionId 17, while a nonzero QuestionId is left as it was.
			bool newQuestion = (QuestionId == 0);

			if (newQuestion == true)
			{
				Random random = new Random();
				QuestionId = random.Next();
			}

			if (base.Insert(con))
			{
				if (newQuestion == true)
				{
					QuestionId = QuestionUniqueId;
					return (Update(con));
				}
				else
					return (true);
			}
			return (false);
		}

		public static EntityCollection<QQuestionRecord> LoadByQuestionId(Connection con, int QuestionId)
		{ return EntityCollection<QQuestionRecord>.LoadByFilter(con, "LoadByQuestionId",QuestionId); }

		public static EntityCollection<QQuestionRecord> LoadByQuestionUniqueId(Connection con, int QuestionId)
		{ return EntityCollection<QQuestionRecord>.LoadByFilter(con, "LoadByQuestionUniqueId",QuestionId); }

		public static EntityCollection<QQuestionRecord> LoadQuestionsByFormUId(Connection con, int FormUID)
		{
			Connection thisCon = con;
			if (con == null)
			{
				Manager manager = new Manager();
				thisCon = manager.CreateConnection();
			}

			SPParamTuple[] parameters = { new SPParamTuple("@FormUniqueId", FormUID) };
			// Joins through PQ_FormQuest, so only questions linked to the form are returned,
			// ordered by their questionorder on that form. The selected columns include
			// QuestionInfo, which is parsed later.
			List<QQuestionRecord> questions = thisCon.ExecuteSQLQuerySelect<QQuestionRecord>("SELECT pq_question.automodifiedtimestamp, pq_question.questionuniqueid, pq_question.questionid, pq_question.questionversion, pq_question.versiondate, pq_question.questiontype, pq_question.questioninfo FROM admin.pq_question INNER JOIN admin.PQ_FormQuest ON admin.pq_question.questionuniqueid = admin.pq_formquest.questionuniqueid AND admin.pq_formquest.formuniqueid = ? ORDER BY admin.pq_formquest.questionorder", parameters);
        
			// The rows are already read into the list, so a connection made here can be closed
			// before the collection is built.
			if (con == null)
				thisCon.Close();

			return EntityCollection<QQuestionRecord>.PopulatedCollection(questions);
		}
		
		public int GetMaxVersionId()
		{
			return GetMaxVersionId(null);
		}	

		public int GetMaxVersionId(Connection connection)
		{
			Connection dataConnection = connection;
			if (connection == null)
			{
				Manager manager = new Manager();
				dataConnection = manager.CreateConnection();
			}

			// Returns the highest QuestionVersion among all rows sharing this record's QuestionId,
			// not only this version.
			string query = "SELECT MAX(QuestionVersion) FROM admin.PQ_Question WHERE QuestionId = ?"; 
			SPParamTuple[] parameters = { new SPParamTuple("@QuestionId", QuestionId) }; 

			int maxVersion = (int)dataConnection.ExecuteSQLScalarQuery(query, parameters);

			if (connection == null)
				dataConnection.Close();
			return maxVersion;      
		}

		public Object QueryMetaData (EMetaDataType type)
		{
			Object	obj = null;

			// Only RallatoUtlraGrid yields metadata, with two columns named after the QuestionText
			// and QuestionTypeText properties; other types return null.
			if ( type == EMetaDataType.RallatoUtlraGrid )
			{
				DUGMetaData	dugMD = new DUGMetaData ( this.GetType().ToString() + "A" );
				dugMD.Add(new DUGMetaDataElement("QuestionText", "Question", EDefaultColumnState.Hide, 520,(int)WorkspaceSuitableState.Show,(int)StereotypeSuitableState.Show,0, 0, EColumnHAlign.Left));
				dugMD.Add(new DUGMetaDataElement("QuestionTypeText", "Response Type", EDefaultColumnState.Hide, 180,(int)WorkspaceSuitableState.Show,(int)StereotypeSuitableState.Show,1, 0, EColumnHAlign.Left));
				obj = dugMD;
			}
			return obj;
		}
		
		
		/// <summary>
		/// The XML shape of the QuestionInfo column, with Question as the root element.
		/// XmlSerializer needs its public parameterless constructor and writes each public
		/// property.
		/// </summary>
		[XmlRoot("Question")]
		public class QuestionData
		{
		  public QuestionData() 
		  { 		  	
			//Initialize the variables
			QuestionText = string.Empty;
			DefaultResponseText = string.Empty;
			IsRequired = false;
			IsUsedInPatientInfo = false;
		  }
 
		  public string QuestionText{ get; set;}

		  public string DefaultResponseText{ get; set;}

		  public bool IsRequired{ get; set; }

		  public bool IsUsedInPatientInfo{ get; set; }

		}
	}
}
