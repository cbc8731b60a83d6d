// Stand-in for Welvavel's OLVColumn: a ListView column that shows one aspect (property) of each model.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Controls.Welvavel
{
	public delegate object AspectGetterDelegate(object rowObject);

	public partial class OLVColumn : ColumnHeader
	{
		public string AspectName { get; set; }
		public AspectGetterDelegate AspectGetter { get; set; }
		public bool FillsFreeSpace { get; set; }
		public bool Groupable { get; set; } = true;
		public bool IsEditable { get; set; } = true;
		public bool Hideable { get; set; } = true;
		public bool Sortable { get; set; } = true;
		public int MinimumWidth { get; set; } = -1;
		public Rectangle? CellPadding { get; set; }

		/// <summary>
		/// The aspect of the model: the getter's answer, else the property named by AspectName.
		/// </summary>
		public object GetValue(object rowObject)
		{
			if (rowObject == null)
			{
				return null;
			}
			if (AspectGetter != null)
			{
				return AspectGetter(rowObject);
			}
			if (string.IsNullOrEmpty(AspectName))
			{
				return rowObject;
			}
			object value = rowObject;
			foreach (string part in AspectName.Split('.'))
			{
				if (value == null)
				{
					return null;
				}
				var property = value.GetType().GetProperty(part);
				if (property != null)
				{
					value = property.GetValue(value, null);
					continue;
				}
				var field = value.GetType().GetField(part);
				if (field == null)
				{
					return null;
				}
				value = field.GetValue(value);
			}
			return value;
		}

		public string GetStringValue(object rowObject)
		{
			object value = GetValue(rowObject);
			if (AspectToStringConverter != null)
			{
				return AspectToStringConverter(value) ?? string.Empty;
			}
			if (!string.IsNullOrEmpty(AspectToStringFormat) && value != null)
			{
				return string.Format(AspectToStringFormat, value);
			}
			return Convert.ToString(value) ?? string.Empty;
		}
	}
}
