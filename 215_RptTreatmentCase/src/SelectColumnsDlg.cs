/*
 * Shows a fixed dialog where the user checks and orders the report's procedure columns. Both
 * constructors go through ConstructorCode, which loads the default columns from QueryMetaData into
 * the customizer control and into m_columnMetaData. A caller can replace the columns through the
 * MetaData setter. On OK, the control's row order and check marks are written back into each
 * column element, and that metadata becomes the dialog's result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Rallato.PORep;

using InsEstimator;

namespace RptTreatmentCase
{
	/// <summary>
	/// Dialog for selecting and ordering the report columns.
	/// </summary>
	public class SelectColumnsDlg : System.Windows.Forms.Form
	{
		#region Controls
		private Infragistics.Win.Misc.UltraButton buttonCancel;
		private Infragistics.Win.Misc.UltraButton buttonOK;
		private Rallato.Controls.DUG.MetadataCustomerizerControl SelectColumns;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Local Variables
		/// <summary>
		/// The column set returned by the MetaData getter; the setter and the OK handler replace
		/// it.
		/// </summary>
		private DUGMetaData			m_columnMetaData = null;
		#endregion

		#region Define methods

		public SelectColumnsDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			this.ConstructorCode(true,true);		
		}


		public SelectColumnsDlg(bool ButtonsUpDown, bool ButtonsHideShow)
		{
			this.ConstructorCode(ButtonsUpDown, ButtonsHideShow);
		}

		private void ConstructorCode(bool ButtonsUpDown, bool ButtonsHideShow)
		{
			this.InitializeComponent();

			this.SelectColumns.SetVisibleButtons(ButtonsUpDown, ButtonsHideShow);

			// QueryMetaData builds a new list on each call, so the control and m_columnMetaData
			// get two separate objects holding the same default columns.
			this.SelectColumns.MetaData = (DUGMetaData)this.QueryMetaData(EMetaDataType.UserSelectableRTF);
			m_columnMetaData = (DUGMetaData)this.QueryMetaData(EMetaDataType.UserSelectableRTF);
		}

		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
            this.buttonOK = new Infragistics.Win.Misc.UltraButton();
            this.SelectColumns = new Rallato.Controls.DUG.MetadataCustomerizerControl();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(144, 224);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(56, 224);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // SelectColumns
            // 
            this.SelectColumns.Location = new System.Drawing.Point(8, 8);
            this.SelectColumns.MetaData = null;
            this.SelectColumns.Name = "SelectColumns";
            this.SelectColumns.Size = new System.Drawing.Size(248, 208);
            this.SelectColumns.TabIndex = 11;
            // 
            // SelectColumnsDlg
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(266, 256);
            this.ControlBox = false;
            this.Controls.Add(this.SelectColumns);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectColumnsDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Columns";
            this.ResumeLayout(false);

		}
		#endregion

		#region public properties
		public DUGMetaData MetaData
		{
			set
			{
				// A null value is ignored and the current columns stay; otherwise a DeepClone copy
				// is stored and shown in the control.
				if (value != null)
				{
					m_columnMetaData = (DUGMetaData)value.DeepClone();
					SelectColumns.Refresh(m_columnMetaData);
				}
			}

			get
			{
				return m_columnMetaData;
			}
		}
		#endregion

		#region Private methods
		public object QueryMetaData(EMetaDataType type)
		{
			object obj = null;

			// Only UserSelectableRTF builds columns; any other type returns null, and the
			// constructor's cast then passes null on.
			if (type == EMetaDataType.UserSelectableRTF)
			{
				DUGMetaData dugMetaData = new DUGMetaData();

				// Positions run 0 through 11 in this order. Only the appointment date starts as
				// Hide; the rest use Undefined, which the OK handler writes for checked rows.
				dugMetaData.Add(new DUGMetaDataElement("Date", "Date", EDefaultColumnState.Undefined, 0, 90));
				dugMetaData.Add(new DUGMetaDataElement("Visit", "Visit", EDefaultColumnState.Undefined, 1, 90));
				dugMetaData.Add(new DUGMetaDataElement("ToothString", "Tooth", EDefaultColumnState.Undefined, 2, 90));
				dugMetaData.Add(new DUGMetaDataElement("Surface", "Surface", EDefaultColumnState.Undefined, 3, 12));
				dugMetaData.Add(new DUGMetaDataElement("ProcCode", "Procedure Code", EDefaultColumnState.Undefined, 4, 12));
				dugMetaData.Add(new DUGMetaDataElement("ProviderId", "Provider", EDefaultColumnState.Undefined, 5, 90));
				dugMetaData.Add(new DUGMetaDataElement("Description", "Description", EDefaultColumnState.Undefined, 6, 80));
				dugMetaData.Add(new DUGMetaDataElement("ApptDate", "Appointment Date", EDefaultColumnState.Hide, 7, 90));
				dugMetaData.Add(new DUGMetaDataElement("Fee", "Fee", EDefaultColumnState.Undefined, 8, 40));
				dugMetaData.Add(new DUGMetaDataElement("PatPortion", "Patient Portion", EDefaultColumnState.Undefined, 9, 80));
				dugMetaData.Add(new DUGMetaDataElement("PrimInsPortion", "Prim Ins Portion", EDefaultColumnState.Undefined, 10, 90));
				dugMetaData.Add(new DUGMetaDataElement("SecInsPortion", "Sec Ins Portion", EDefaultColumnState.Undefined, 11, 80));

				obj = dugMetaData;
			}

			return obj;
		}
		#endregion

		#region Event Handlers
		private void buttonOK_Click(object sender, System.EventArgs e)
		{	
			// Each column is matched to the row whose text equals its alias. The row index becomes
			// OriginX, and the check mark becomes Undefined or Hide. A column with no matching row
			// keeps its old values, and when two rows share a text the later row wins. For
			// example, an alias dragged to the top row gets OriginX 0.
			foreach(DUGMetaDataElement dugMetaDataElement in SelectColumns.MetaData)
			{
				for (int i = 0; i < SelectColumns.Count(); i++)
				{
					if (dugMetaDataElement.ColumnAlias == SelectColumns.ItemText(i))
					{
						dugMetaDataElement.OriginX = i;

						if (SelectColumns.ItemChecked(i)==true)
						{
							dugMetaDataElement.ColumnState = EDefaultColumnState.Undefined;
						}
						else
						{
							dugMetaDataElement.ColumnState = EDefaultColumnState.Hide;
						}
					}

				}
			}

			// From here the result refers to the control's own metadata object, not a separate
			// copy.
			this.m_columnMetaData = this.SelectColumns.MetaData;

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
#endregion

	}
}
