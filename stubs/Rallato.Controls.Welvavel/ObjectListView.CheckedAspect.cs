// Stand-in for Welvavel's ObjectListView (see ObjectListView.cs): check boxes and cell images read from a
// named property of the row's model (the security forms of 090 set these).
using System.Reflection;

namespace Rallato.Controls.Welvavel
{
	public partial class ObjectListView
	{
		private string _checkedAspectName;

		/// <summary>The model's bool property shown as the row's check box; ticking the box writes it back.</summary>
		public string CheckedAspectName
		{
			get { return _checkedAspectName; }
			set
			{
				_checkedAspectName = value;
				if (string.IsNullOrEmpty(value))
				{
					BooleanCheckStateGetter = null;
					BooleanCheckStatePutter = null;
					return;
				}
				BooleanCheckStateGetter = model => AspectProperty(model, value)?.GetValue(model) as bool? ?? false;
				BooleanCheckStatePutter = (model, newValue) =>
				{
					AspectProperty(model, value)?.SetValue(model, newValue);
					return newValue;
				};
			}
		}

		internal static PropertyInfo AspectProperty(object model, string name)
		{
			return model?.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
		}
	}

	public partial class OLVColumn
	{
		private string _imageAspectName;

		/// <summary>The model's property that names the cell's image; it sets ImageGetter.</summary>
		public string ImageAspectName
		{
			get { return _imageAspectName; }
			set
			{
				_imageAspectName = value;
				ImageGetter = string.IsNullOrEmpty(value) ? null : new ImageGetterDelegate(model => ObjectListView.AspectProperty(model, value)?.GetValue(model));
			}
		}
	}
}
