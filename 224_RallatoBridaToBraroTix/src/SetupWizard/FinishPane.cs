using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.CustomControl.PinkieControls;

namespace Rallato.BridaTo.BraroTix.SetupWizard
{
	/// <summary>The wizard's last pane: Finish saves the settings of every pane and closes the wizard.</summary>
	public class FinishPane : RallatoForm
	{
		private readonly SetupWizardMain m_parent;
		private readonly WizardSettings m_wSettings;
		private readonly Label label1 = new Label();
		private readonly ButtonXP bttnBack = new ButtonXP();
		private readonly ButtonXP bttnFinish = new ButtonXP();
		private readonly ButtonXP bttnCancel = new ButtonXP();

		public FinishPane(SetupWizardMain myParent, ref WizardSettings settings)
		{
			m_parent = myParent;
			m_wSettings = settings;
			m_parent.TitleModifier("WebSync Wizard - Finish");

			label1.AutoSize = false;
			label1.BackColor = Color.Transparent;
			label1.BorderStyle = BorderStyle.FixedSingle;
			label1.Padding = new Padding(5, 10, 0, 10);
			label1.SetBounds(12, 58, 590, 120);
			label1.Text = "\r\nThe WebSync Wizard is complete.\r\n\r\nClick Finish to save your WebSync settings, Back to review a step, or Cancel to leave the wizard without saving.";
			SetButton(bttnBack, "Back", 332, bttnBack_Click);
			SetButton(bttnFinish, "Finish", 414, bttnFinish_Click);
			SetButton(bttnCancel, "Cancel", 514, bttnCancel_Click);

			BackColor = Color.FromArgb(217, 217, 217);
			BackgroundImage = Properties.Resources.WizBkgWtrMrk;
			ClientSize = new Size(620, 487);
			Controls.AddRange(new Control[] { label1, bttnBack, bttnFinish, bttnCancel });
			FormBorderStyle = FormBorderStyle.None;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FinishPane";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
		}

		private void SetButton(ButtonXP button, string text, int x, EventHandler click)
		{
			button.BackColor = Color.FromArgb(0, 217, 217, 217);
			button.DefaultScheme = true;
			button.Scheme = ButtonXP.Schemes.Blue;
			button.Location = new Point(x, 454);
			button.Size = new Size(76, 23);
			button.Text = text;
			button.TextAlignment = ButtonXP.Alignments.Center;
			button.Click += click;
		}

		private void bttnBack_Click(object sender, EventArgs e)
		{
			m_parent.BackHandler(Child.Finish);
		}

		private void bttnFinish_Click(object sender, EventArgs e)
		{
			m_wSettings.completedOnce = true;
			m_wSettings.SaveSettings();
			Close();
			m_parent.Close();
		}

		private void bttnCancel_Click(object sender, EventArgs e)
		{
			m_parent.CancelHandler();
		}
	}
}
