/*
 * Defines a grid column whose cells edit through RallatoEditingCell by default. It also carries
 * MaxInputLength, which each cell copies into the editor when editing starts.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.ComponentModel;
using System.Windows.Forms.ComponentModel.Com2Interop;

namespace AccountAPI
{
	public class RallatoEditingColumn: DataGridViewColumn
	{
		public RallatoEditingColumn() : base( new RallatoEditingCell() )
		{
		}

		public RallatoEditingColumn(DataGridViewCell vc) : base(vc)
		{
		}

		public override DataGridViewCell CellTemplate
		{
			get { return base.CellTemplate; }
			set
			{
				if(value != null && !value.GetType().IsAssignableFrom(typeof(RallatoEditingCell)))
				{	throw new InvalidCastException("Must be a RallatoEditingCell"); }
				base.CellTemplate = value;
			}
		}
		/// <summary>
		/// This value is copied into the editor's text box at the start of each edit.
		/// </summary>
		public int MaxInputLength { get; set; }
	}
}
