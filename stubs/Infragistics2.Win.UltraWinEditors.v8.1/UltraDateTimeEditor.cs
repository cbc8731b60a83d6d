// Stand-in for Infragistics' UltraDateTimeEditor: a WinForms DateTimePicker whose Value is an
// object (a DateTime, or null when the box is cleared) and whose DateTime is the date shown.
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraDateTimeEditor : System.Windows.Forms.DateTimePicker, ISupportInitialize
	{
		public UltraDateTimeEditor()
		{
			Format = System.Windows.Forms.DateTimePickerFormat.Short;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public new object Value
		{
			get { return base.Value; }
			set
			{
				if (value is DateTime)
					base.Value = (DateTime)value;
			}
		}

		public DateTime DateTime
		{
			get { return base.Value; }
			set { base.Value = value; }
		}
	}
}
