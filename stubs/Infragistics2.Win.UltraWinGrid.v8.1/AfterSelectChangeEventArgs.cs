// Stand-in for Infragistics' AfterSelectChange event of the grid: raised once the selected rows have changed.
using System;

namespace Infragistics.Win.UltraWinGrid
{
	public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

	public class AfterSelectChangeEventArgs : EventArgs
	{
		public AfterSelectChangeEventArgs(Type type)
		{
			Type = type;
		}

		/// <summary>The kind of item whose selection changed (rows here).</summary>
		public Type Type { get; }
	}
}
