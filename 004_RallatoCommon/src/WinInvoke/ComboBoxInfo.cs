using System;
using System.Runtime.InteropServices;

namespace Rallato.Common.WinInvoke
{
	/// <summary>
	/// Structure for a combo box box control. This is needed for doing some ineresting GetComboBoxInfo calls
	///  for accessing ComboBox controls.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct ComboboxInfo
	{
		/// <summary>
		/// The size, in bytes, of the structure.The caller must set this member to sizeof(COMBOBOXINFO).
		/// </summary>
		public int cbSize;		

		/// <summary>
		/// The bounding rectangle of the combo box
		/// </summary>
		public Rect rcItem;
		/// <summary>
		/// The bounding rectangle of the drop down button
		/// </summary>
		public Rect rcButton;
		/// <summary>
		/// Bitfield of the state. It can be one of COMBOBOX_INFO
		/// </summary>
		public int stateButton;
		/// <summary>
		/// combo box handle
		/// </summary>
		public IntPtr hwndCombo;
		/// <summary>
		/// combo box's 'item portion' handle
		/// </summary>
		public IntPtr hwndItem;
		/// <summary>
		/// handle of the combo box that contains the drop down list
		/// </summary>
		public IntPtr hwndList;
	}
}
