// Stand-in for Infragistics' option sets: the named groups that state buttons join by OptionSetKey.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
	public class OptionSet
	{
		public OptionSet(string key) { Key = key; }

		public string Key { get; private set; }
		public bool AllowAllUp { get; set; }
	}

	public class OptionSetsCollection : List<OptionSet>
	{
	}

	public partial class UltraToolbarsManager
	{
		private OptionSetsCollection optionSets;

		public OptionSetsCollection OptionSets
		{
			get { return optionSets ?? (optionSets = new OptionSetsCollection()); }
		}
	}
}
