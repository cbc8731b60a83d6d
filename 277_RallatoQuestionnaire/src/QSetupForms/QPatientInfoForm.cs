using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.Questionaire;

namespace Rallato.Questionnaire.QSetupForms
{
	/// <summary>
	/// Picks the patient information items (the response types from PatientAll on, by their "PI-" names) to insert
	/// into a form, each optionally required; the items come back in the order they were checked. Written for the
	/// part: it was not in the tree.
	/// </summary>
	public class QPatientInfoForm : Form
	{
		private readonly DataGridView _grid = new DataGridView
		{
			Location = new Point(12, 12), Size = new Size(460, 330), AllowUserToAddRows = false, AllowUserToDeleteRows = false,
			RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect,
		};
		private readonly List<EQResponseType> _checked = new List<EQResponseType>();

		public QPatientInfoForm()
		{
			Text = "Insert Patient Information";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			_grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Insert", HeaderText = "Insert", Width = 50 });
			_grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Item", HeaderText = "Item", ReadOnly = true, Width = 330 });
			_grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Required", HeaderText = "Required", Width = 60 });
			foreach (EQResponseType type in Enum.GetValues(typeof(EQResponseType)))
			{
				if (type < EQResponseType.PatientAll)
					continue;
				int row = _grid.Rows.Add(false, Describe(type), false);
				_grid.Rows[row].Tag = type;
			}
			_grid.CurrentCellDirtyStateChanged += (s, e) => _grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
			_grid.CellValueChanged += (s, e) =>
			{
				if (e.RowIndex < 0 || e.ColumnIndex != 0)
					return;
				var type = (EQResponseType)_grid.Rows[e.RowIndex].Tag;
				_checked.Remove(type);
				if (true.Equals(_grid.Rows[e.RowIndex].Cells[0].Value))
					_checked.Add(type);
			};
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(316, 352) };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(397, 352) };
			Controls.AddRange(new Control[] { _grid, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new Size(484, 386);
		}

		/// <summary>The checked items, in the order they were checked.</summary>
		public List<EQResponseType> CheckedResponseType => new List<EQResponseType>(_checked);

		public bool GetRequiredState(EQResponseType type)
		{
			foreach (DataGridViewRow row in _grid.Rows)
				if ((EQResponseType)row.Tag == type)
					return true.Equals(row.Cells[2].Value);
			return false;
		}

		private static string Describe(EQResponseType type)
		{
			var attributes = (DescriptionAttribute[])typeof(EQResponseType).GetField(type.ToString())
				.GetCustomAttributes(typeof(DescriptionAttribute), false);
			return attributes.Length > 0 ? attributes[0].Description : type.ToString();
		}
	}
}
