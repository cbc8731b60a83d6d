using System;
using System.Data;

namespace RptSignatureImage
{
	/// <summary>
	/// The data set the SigImage report is bound to: one MainData row of print options, and per
	/// signature a Signature row and its Images rows, joined by DocumentID.
	/// </summary>
	public class SigImageDataSet : DataSet
	{
		public SigImageDataSet()
		{
			DataSetName = "SigImageDataSet";
			AddTable("MainData", "IncludeFooters", typeof(bool), "threeImagePage", typeof(bool));
			AddTable("Signature", "Description", typeof(string), "Note", typeof(string), "Name", typeof(string),
				"Date", typeof(string), "SigImage", typeof(byte[]), "DocumentID", typeof(int));
			AddTable("Images", "DocImage", typeof(byte[]), "ImageID", typeof(int), "Date", typeof(string),
				"Field2", typeof(string), "Field2Value", typeof(string), "DocumentID", typeof(int));
		}

		private void AddTable(string name, params object[] columns)
		{
			DataTable table = Tables.Add(name);
			for (int i = 0; i < columns.Length; i += 2)
				table.Columns.Add((string)columns[i], (Type)columns[i + 1]);
		}
	}
}
