using System.Windows.Forms;

namespace Rallato.Controls.Tx
{
	/// <summary>
	/// The treatment explorer bar made when it is first shown (a window that opens with its pane
	/// closed does not build the case tree): until then it keeps the patient it is given, and hands
	/// it to the bar it makes.
	/// </summary>
	public class DelayedTxExplorerBar : UserControl
	{
		private TxExplorerBar _bar;
		private POAssist.Patient _patient;

		public DelayedTxExplorerBar()
		{
			VisibleChanged += (s, e) => { if (Visible && Parent != null) Create(); };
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

		private void Create()
		{
			if (_bar != null)
				return;
			_bar = new TxExplorerBar { Dock = DockStyle.Fill };
			Controls.Add(_bar);
			if (_patient != null)
				_bar.SelectedPatient = _patient;
		}
	}
}
