using System;
using System.Data;

namespace RptDocCenterTree
{
	/// <summary>
	/// The tree report's data: the report date (MainData) and the tree's four levels, each row
	/// pointing to its parent's ID.
	/// </summary>
	internal class DocCenterTreeDataSet : DataSet
	{
		public DocCenterTreeDataSet()
		{
			DataSetName = "DocCenterTreeDataSet";
			AddTable("MainData", "ReportDate", typeof(string));
			AddTable("Root", "Value", typeof(string), "RootID", typeof(int));
			AddTable("level1", "Level1Value", typeof(string), "RootID", typeof(int), "Level1ID", typeof(int));
			AddTable("level2", "Level2Value", typeof(string), "Level1ID", typeof(int), "Level2ID", typeof(int));
			AddTable("level3", "Level3Value", typeof(string), "Level2ID", typeof(int));
		}

		private void AddTable(string name, params object[] columns)
		{
			DataTable table = Tables.Add(name);
			for (int i = 0; i < columns.Length; i += 2)
			{
				table.Columns.Add((string)columns[i], (Type)columns[i + 1]);
			}
		}
	}
}
