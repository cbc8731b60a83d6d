using System;
using System.Drawing;
using System.Windows.Forms;
using BRIVINO.Interfaces.Voice;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using Rallato.Controls;
using Rallato.Shared.Nondb;

namespace Rallato.Chart.SelectForms
{
	/// <summary>
	/// Asks for the surfaces of a surface procedure on the given teeth: the surface sets (one
	/// procedure a set, or one for all of them) and, behind "Cusps/Pits", which pits and cusps are
	/// painted. OK takes them for this tooth, Use For All for every tooth still to be posted.
	/// </summary>
	public class SurfaceSelectForm : Form
	{
		public enum SurfaceSelectFormReturnValue
		{
			OK,
			Cancel,
			UseForAll
		}

		internal SurfaceSelectionControl SurfSelectionControl = new SurfaceSelectionControl { Left = 8, Top = 8, Width = 300, Height = 90 };
		internal SurfacePaintSelection surfacePaintSelectionControl = new SurfacePaintSelection { Left = 8, Top = 136, Width = 300, Height = 150, Visible = false };
		internal Button ShowSRButton = new Button { Text = "Cusps/Pits >>", Left = 8, Top = 104, Width = 100 };
		private readonly Button _okButton = new Button { Text = "OK", Left = 116, Top = 104, Width = 60, DialogResult = DialogResult.OK };
		private readonly Button _allButton = new Button { Text = "Use For All", Left = 180, Top = 104, Width = 80, DialogResult = DialogResult.OK };
		private readonly Button _cancelButton = new Button { Text = "Cancel", Left = 264, Top = 104, Width = 60, DialogResult = DialogResult.Cancel };
		private bool _useForAll;

		public SurfaceSelectForm()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Location = Cursor.Position;
			ClientSize = new Size(332, 136);
			Text = "Select Surfaces";
			Controls.AddRange(new Control[] { SurfSelectionControl, surfacePaintSelectionControl, ShowSRButton, _okButton, _allButton, _cancelButton });
			AcceptButton = _okButton;
			CancelButton = _cancelButton;
			_okButton.Click += acceptButton_Click;
			_allButton.Click += ApplyAllButton_Click;
			ShowSRButton.Click += ShowSRButton_Click;
		}

		/// <summary>
		/// Shows the dialog for the procedure's teeth. surfaceStrings are the surface sets chosen
		/// (one procedure each); srFlags the pits and cusps to paint.
		/// </summary>
		public static SurfaceSelectFormReturnValue Select(string adaCode, string surfaces, ref ESurfaceRestorationFlags srFlags, ERallatoToothNumber[] teeth, out string[] surfaceStrings)
		{
			surfaceStrings = new string[0];
			using (SurfaceSelectForm form = new SurfaceSelectForm())
			{
				form.Text += "   [" + adaCode + "]";
				if (teeth != null && teeth.Length > 0)
				{
					form.SurfSelectionControl.Anterior = teeth[0].IsIncisor();
					form.surfacePaintSelectionControl.PitsSelectionEnabled = !teeth[0].IsIncisor();
				}
				form.SurfSelectionControl.SurfacesString = surfaces ?? string.Empty;
				form.surfacePaintSelectionControl.SurfacePaintFlags = srFlags;
				form.InitializeVoice();
				if (form.ShowDialog() == DialogResult.Cancel)
					return SurfaceSelectFormReturnValue.Cancel;
				surfaceStrings = form.SurfSelectionControl.SurfaceSets;
				srFlags = form.surfacePaintSelectionControl.SurfacePaintFlags;
				return form._useForAll ? SurfaceSelectFormReturnValue.UseForAll : SurfaceSelectFormReturnValue.OK;
			}
		}

		/// <summary>Sends the form's commands while it is the active window, when voice runs.</summary>
		public void InitializeVoice()
		{
			IVoiceProvider vp = VoiceDynLoad.vp;
			if (vp.VoiceIsInitialized())
			{
				SurfaceSelectFormVoice voice = new SurfaceSelectFormVoice();
				voice.InjectVoiceSend(vp);
				voice.InjectSurfaceSelectForm(this);
				this.Activated += new EventHandler(voice.SendVocab);
				this.Deactivate += new EventHandler(voice.UnloadVocab);
			}
		}

		/// <summary>Takes the surfaces for this tooth only.</summary>
		internal void acceptButton_Click(object sender, EventArgs e)
		{
			_useForAll = false;
		}

		/// <summary>Takes the surfaces for every tooth still to be posted.</summary>
		internal void ApplyAllButton_Click(object sender, EventArgs e)
		{
			_useForAll = true;
		}

		/// <summary>Shows or hides the cusps and pits to paint.</summary>
		internal void ShowSRButton_Click(object sender, EventArgs e)
		{
			surfacePaintSelectionControl.Visible = !surfacePaintSelectionControl.Visible;
			ShowSRButton.Text = surfacePaintSelectionControl.Visible ? "Cusps/Pits <<" : "Cusps/Pits >>";
			ClientSize = new Size(332, surfacePaintSelectionControl.Visible ? 294 : 136);
		}
	}
}
