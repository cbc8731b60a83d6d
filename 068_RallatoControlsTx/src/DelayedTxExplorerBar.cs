using System;
using System.Windows.Forms;
using Rallato.POAssist.Progress.TxCases;

namespace Rallato.Controls.Tx
{
	/// <summary>
	/// The treatment explorer bar made when it is first shown (a window that opens with its pane
	/// closed does not build the case tree): until then it keeps the patient and the case it is
	/// given, and hands them to the bar it makes.
	/// </summary>
	public class DelayedTxExplorerBar : UserControl, ITxExplorerBar
	{
		private TxExplorerBar _bar;
		private POAssist.Patient _patient;
		private TxCase _case;

		public DelayedTxExplorerBar()
		{
			VisibleChanged += (s, e) => { if (Visible && Parent != null) Create(); };
		}

		public event AfterSelection_Changed AfterSelection_ChangedHandler;

		/// <summary>The explorer bar, made now if it was not yet.</summary>
		public TxExplorerBar ExplorerBar
		{
			get { Create(); return _bar; }
		}

		public POAssist.Patient SelectedPatient
		{
			get { return _bar != null ? _bar.SelectedPatient : _patient; }
			set
			{
				_patient = value;
				if (_bar != null)
					_bar.SelectedPatient = value;
			}
		}

		public TxCase CurrentCase
		{
			get { return _bar != null ? _bar.CurrentCase : _case; }
			set
			{
				_case = value;
				if (_bar != null)
					_bar.CurrentCase = value;
			}
		}

		private void Create()
		{
			if (_bar != null)
				return;
			_bar = new TxExplorerBar { Dock = DockStyle.Fill };
			_bar.AfterSelection_ChangedHandler += (s, e) => AfterSelection_ChangedHandler?.Invoke(this, e);
			Controls.Add(_bar);
			if (_patient != null)
				_bar.SelectedPatient = _patient;
			if (_case != null)
				_bar.CurrentCase = _case;
		}
	}
}
