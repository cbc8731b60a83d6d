/*
 * Maps rows of the PQ_FormQuest table, each linking one form by FormUniqueId to one question by
 * QuestionUniqueId, with the question's position held in QuestionOrder. The two LoadBy methods run
 * the named filters declared on the class, while the other static helpers run their own SQL
 * against the same table. Each static helper given a null connection creates one through Manager
 * and closes it before returning; a connection passed in is left open for the caller.
 */
using System.Data.SqlTypes;

using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep.Questionaire
{
	/// <summary>
	/// Each filter pairs a WHERE clause that has one ? marker with the parameter bound to it; the
	/// static LoadBy methods below pass these filter names together with a single value.
	/// </summary>
	[TableMapping("PQ_FormQuest"),
	 DefineFilter("LoadByFormUID", "FormUniqueID = ?", "@FormUniqueID"),
	 DefineFilter("LoadByQuestionUID", "QuestionUniqueID = ?", "@QuestionUniqueID")]
public class QFormQuestionLinkRecord : Persistent
{
	private int _formQuestionUID;

	private int _formUniqueID;

	private int _questionUniqueID;

	private short _questionOrder;

	public QFormQuestionLinkRecord() {}

	public QFormQuestionLinkRecord(int formQuestionUID)
	{
		Load<QFormQuestionLinkRecord>(formQuestionUID);
	}

	[ColumnMapping("FormQuestionUId"), AutoNumber]
	public int FormQuestionUId
	{
		get	{ return _formQuestionUID; }
		set
		{
			if ((_formQuestionUID != value))
			{
				KeyValueChanged = true;
				Dirty = true;
				_formQuestionUID = value;
			}
		}
	}

	[ColumnMapping("FormUniqueId")]
	public int FormUniqueId
	{
		get	{ return _formUniqueID; }
		set
		{
			if ((_formUniqueID != value))
			{
				Dirty = true;
				_formUniqueID = value;
			}
		}
	}

	[ColumnMapping("QuestionUniqueId")]
	public int QuestionUniqueId
	{
		get { return _questionUniqueID; }
		set
		{
			if ((_questionUniqueID != value))
			{
				Dirty = true;
				_questionUniqueID = value;
			}
		}
	}

	[ColumnMapping("questionorder")]
	public short QuestionOrder
	{
		get	{ return _questionOrder; }
		set
		{
			if ((_questionOrder != value))
			{
				Dirty = true;
				_questionOrder = value;
			}
		}
	}

	public static EntityCollection<QFormQuestionLinkRecord> LoadByFormUId(Connection con, int FormUID)
	{ return EntityCollection<QFormQuestionLinkRecord>.LoadByFilter(con, "LoadByFormUID",FormUID); }

	public static EntityCollection<QFormQuestionLinkRecord> LoadByQuestionUId(Connection con, int QuestionUID)
	{ return EntityCollection<QFormQuestionLinkRecord>.LoadByFilter(con, "LoadByQuestionUID",QuestionUID); }

	/// <summary>
	/// Counts link rows for the question whose form is not QuestionnaireUID. For question 5 and
	/// form 9, stored links (5, 9) and (5, 12) give a count of 1 and the result true, while a
	/// question linked only to form 9 gives 0 and false.
	/// </summary>
	public static bool QuestionExistsOnOtherForms(Connection con, int QuestionUID, int QuestionnaireUID)
	{	
		Connection thisCon = con;
		if (con == null)
		{
			Manager manager = new Manager();
			thisCon = manager.CreateConnection();
		}

		SPParamTuple[] parameters = { new SPParamTuple("@QuestionUniqueId", QuestionUID),
										new SPParamTuple("@FormUniqueId", QuestionnaireUID) };
		int occurences = (int)thisCon.ExecuteSQLScalarQuery("SELECT COUNT(*) FROM admin.PQ_FormQuest WHERE QuestionUniqueId = ? AND FormUniqueId != ?", parameters);
     
		if (con == null)
			thisCon.Close();

		return (occurences > 0);
	}

	/// <summary>
	/// Removes every link row of the form in a single statement and returns nothing; the question
	/// rows themselves in PQ_Question are not touched.
	/// </summary>
	public static void DeleteLinkRecords(Connection con, int formUID)
	{
		Connection dataConnection = con; 
		if (con == null)
		{
			Manager manager = new Manager();
			dataConnection = manager.CreateConnection(); 
		}
    
		SPParamTuple[] parameters = { new SPParamTuple("@FormUniqueId", formUID) };
		dataConnection.ExecuteSQLScalarQuery("DELETE FROM admin.PQ_FormQuest WHERE FormUniqueId = ?", parameters);

		if (con == null)
			dataConnection.Close();
	}

	
}
}
