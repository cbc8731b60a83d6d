/*
 * Maps the pq_form and pq_responseset tables onto Persistent entities. Their setters raise Dirty
 * only when the new value differs from the stored one. Static loaders run the named filters
 * declared in the DefineFilter attributes. A PQ_Form can be loaded by key through its constructor
 * or as a collection by form ID, while response sets are fetched per respondent on a newly created
 * connection.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Production
{
	[TableMapping("pq_form")]
	[DefineFilter("LoadByFormUniqueID", "Formuniqueid = ?", "@Formuniqueid")]
	public class PQ_Form : Persistent
	{
		private int _formuniqueid;
		private string _formname;

		public PQ_Form() {}
		public PQ_Form(int formuniqueid)
		{
			Load<PQ_Form>(formuniqueid);
		}

		[ColumnMapping("Formuniqueid"), AutoNumber]
		public int Formuniqueid { get { return _formuniqueid; } set { if (_formuniqueid != value) { KeyValueChanged = true; Dirty = true; _formuniqueid = value; } } }
		[ColumnMapping("Formname")]
		public string Formname { get { return _formname; } set { if (_formname != value) { Dirty = true; _formname = value; } } }

        public static EntityCollection<PQ_Form> LoadByFormUniqueID(int uniqueFormId)
        {
            return EntityCollection<PQ_Form>.LoadByFilter("LoadByFormUniqueID", uniqueFormId);
        }
	}

	[TableMapping("pq_responseset")]
	[DefineFilter("LoadByPatient", "Respondentpatid = ?", "@Respondentpatid")]
	public class PQ_ResponseSet : Persistent
	{
		private int _responsesetuniqueid;
		private int _respondentpatid;
		private int _formuniqueid;
		private DateTime _responsedate;

		public PQ_ResponseSet() {}
		[ColumnMapping("Responsesetuniqueid")]
		public int Responsesetuniqueid { get { return _responsesetuniqueid; } set { if (_responsesetuniqueid != value) { Dirty = true; _responsesetuniqueid = value; } } }
		[ColumnMapping("Respondentpatid")]
		public int Respondentpatid { get { return _respondentpatid; } set { if (_respondentpatid != value) { Dirty = true; _respondentpatid = value; } } }
		[ColumnMapping("Formuniqueid")]
		public int Formuniqueid { get { return _formuniqueid; } set { if (_formuniqueid != value) { Dirty = true; _formuniqueid = value; } } }
		[ColumnMapping("Responsedate")]
		public DateTime Responsedate { get { return _responsedate; } set { if (_responsedate != value) { Dirty = true; _responsedate = value; } } }

		public static EntityCollection<PQ_ResponseSet> LoadByPatient(int PatID)
        {
			// A new Manager supplies the connection here, unlike PQ_Form's loader, which calls the
			// overload without one; PatID binds to the single ? in the LoadByPatient filter.
			Rallato.Persist.Core.Manager m = new Rallato.Persist.Core.Manager();
			return EntityCollection<PQ_ResponseSet>.LoadByFilter(m.CreateConnection(), "LoadByPatient", PatID);
        }

	}
}
