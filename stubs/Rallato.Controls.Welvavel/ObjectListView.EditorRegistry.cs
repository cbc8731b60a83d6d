// Stand-in for Welvavel's cell editor registry: the editor that a cell whose value has a registered type opens
// with (handed to CellEditStarting as its Control).
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rallato.Controls.Welvavel
{
	public delegate Control EditorCreatorDelegate(object model, OLVColumn column, object value);

	public class EditorRegistry
	{
		private readonly Dictionary<Type, EditorCreatorDelegate> creators = new Dictionary<Type, EditorCreatorDelegate>();

		public void Register(Type type, EditorCreatorDelegate creator)
		{
			creators[type] = creator;
		}

		/// <summary>The registered editor for the value's type, or null.</summary>
		public Control GetEditor(object model, OLVColumn column, object value)
		{
			EditorCreatorDelegate creator;
			return value != null && creators.TryGetValue(value.GetType(), out creator) ? creator(model, column, value) : null;
		}
	}

	public partial class ObjectListView
	{
		public static EditorRegistry EditorRegistry { get; } = new EditorRegistry();
	}
}
