using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using Rallato.PORep;

namespace Rallato.Controls.RallatoUltraGrid
{
	public partial class RallatoUltraGrid
	{
		/// <summary>
		/// Records handed to the inner grid itself (UltraGrid.DataSource, as 068's case status
		/// history does) are shown as DataSource shows them; where no column layout is set, the
		/// records give theirs (IMetaDataCollection's grid layout).
		/// </summary>
		private void UltraGrid_DataSourceChanged(object sender, EventArgs e)
		{
			object source = _grid.DataSource;
			if (source == null || source is BindingList<object>)
				return;
			if (_metaData == null && source is IEnumerable items)
			{
				IMetaDataCollection first = items.Cast<object>().FirstOrDefault() as IMetaDataCollection;
				if (first != null)
					_metaData = first.QueryMetaData(EMetaDataType.RallatoUtlraGrid) as DUGMetaData;
			}
			DataSource = source;
		}
	}
}
