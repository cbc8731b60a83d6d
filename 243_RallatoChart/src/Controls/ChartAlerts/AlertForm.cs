using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.POAssist;

namespace Rallato.Chart.Controls.ChartAlerts
{
	/// <summary>
	/// The small window over the chart that lists the patient's medical alerts (the active health
	/// history items marked critical or pop-up, and the medical alert note). A click closes it.
	/// </summary>
	public class AlertForm : Form
	{
		private readonly ListBox _alerts = new ListBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, ForeColor = Color.DarkRed, BackColor = Color.LightYellow };

		public AlertForm(Patient patient)
		{
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Text = "Medical Alerts";
			Size = new Size(200, 120);
			foreach (string alert in patient.MedicalAlertStrings)
				_alerts.Items.Add(alert);
			if (!string.IsNullOrEmpty(patient.MedAlertNote))
				_alerts.Items.Add(patient.MedAlertNote);
			Controls.Add(_alerts);
			_alerts.Click += (s, e) => Close();
		}

		/// <summary>The alerts the window lists.</summary>
		public string[] Alerts
		{
			get { return _alerts.Items.Cast<object>().Select(o => o.ToString()).ToArray(); }
		}
	}
}
