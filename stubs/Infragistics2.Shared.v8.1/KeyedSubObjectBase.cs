// Stand-in for Infragistics' KeyedSubObjectBase: an object with a string key and a tag, which
// the toolbar and dock stand-ins find their tools, toolbars and panes by.
namespace Infragistics.Shared
{
	public abstract class KeyedSubObjectBase
	{
		protected KeyedSubObjectBase()
		{
		}

		protected KeyedSubObjectBase(string key)
		{
			Key = key;
		}

		public string Key { get; set; } = string.Empty;

		public object Tag { get; set; }

		public override string ToString()
		{
			return Key;
		}
	}
}
