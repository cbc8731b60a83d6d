/*
 * Shows a modal quadrant picker preloaded from the teeth already selected and returns the
 * quadrants the user confirms. SelectQuadrants builds the dialog, places it at the mouse, adds the
 * procedure code to the title and seeds the selection control. The OK handler refuses to close
 * while nothing is checked. When a voice provider is initialized, a QuadSelectFormVoice object
 * holds the provider and the form. It sends its command list whenever the form is activated and
 * withdraws it on deactivate. It turns recognized phrases into the same checkbox toggles and
 * button actions a mouse user would perform.
 */
namespace Rallato.Chart.SelectForms
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Infragistics.Win.Misc;
	using Rallato.Controls;
	using Pelnero.Common.Helpers;
	using Rallato.Common.Mouth;
	using BRIVINO.Interfaces.Voice;

	/**************************************************/
	/// <summary>
	/// Summary description for QuadrantSelectForm.
	/// </summary>
	internal class QuadSelectForm : BaseSelectForm
	{
		private UltraButton	acceptBtn;
		internal QuadrantSelectionControl			quadrantSelectionControl1;
		private UltraButton	cancelBtn;
		private System.ComponentModel.Container components;

		/**************************************************/
		private QuadSelectForm()
		{
			// The constructor is private, so instances come only from SelectQuadrants. Controls
			// are built before the voice hooks are attached.
			InitializeComponent();
			InitializeVoice();
		}

		/**************************************************/
		internal static EMouthQuadrant[] SelectQuadrants(string adaCode, ERallatoToothNumber[] selectedToothNumbers)
		{
			// Opens the dialog at the current cursor position and blocks until it closes. Any
			// result other than Cancel returns the control's selection, and Cancel returns an
			// empty array.
			QuadSelectForm quadrantSelectForm = new QuadSelectForm();
			Point mosPoint = Cursor.Position;
			quadrantSelectForm.RepositionForm(mosPoint);

			// Collects the quadrant of each selected tooth once. For example, two teeth in one
			// quadrant and one in another give a two-item list. An empty tooth array leaves
			// nothing preselected.
			ArrayList quadrants = new ArrayList();

			quadrantSelectForm.Text += "  [" + adaCode + "]";

			foreach (ERallatoToothNumber toothNumber in selectedToothNumbers)
			{
				EMouthQuadrant currentSextant = MouthEnumExtensionHelper.Quadrant(MouthEnumExtensionHelper.ToothPosition(toothNumber));

				if (!quadrants.Contains(currentSextant))
				{
					quadrants.Add(currentSextant);
				}
			}

			// Preselects the derived quadrants; the user can still change them before confirming.
			quadrantSelectForm.quadrantSelectionControl1.SelectedQuadrants = (EMouthQuadrant[])quadrants.ToArray(typeof(EMouthQuadrant));

			// Cancel arrives from the Cancel button, from Escape through CancelButton, or from
			// Voice_Cancel.
			if (quadrantSelectForm.ShowDialog() != DialogResult.Cancel)
			{
				return quadrantSelectForm.quadrantSelectionControl1.SelectedQuadrants;
			}
			else
			{
				return new EMouthQuadrant[0];
			}
		}

		/**************************************************/
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/**************************************************/
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.acceptBtn = new Infragistics.Win.Misc.UltraButton();
			this.quadrantSelectionControl1 = new Rallato.Controls.QuadrantSelectionControl();
			this.cancelBtn = new Infragistics.Win.Misc.UltraButton();
			this.SuspendLayout();
			// 
			// Accept
			// 
			this.acceptBtn.Location = new System.Drawing.Point(16, 136);
			this.acceptBtn.Name = "Accept";
			this.acceptBtn.Size = new System.Drawing.Size(64, 23);
			this.acceptBtn.TabIndex = 1;
			this.acceptBtn.Text = "OK";
			this.acceptBtn.Click+=new EventHandler(ultraButton1_Click);
			// 
			// quadrantSelectionControl1
			// 
			this.quadrantSelectionControl1.AllowMultipleSelection = true;
			this.quadrantSelectionControl1.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.quadrantSelectionControl1.Location = new System.Drawing.Point(8, 0);
			this.quadrantSelectionControl1.Name = "quadrantSelectionControl1";
			this.quadrantSelectionControl1.SelectedQuadrants = new Rallato.Common.Mouth.EMouthQuadrant[0];
			this.quadrantSelectionControl1.Size = new System.Drawing.Size(160, 128);
			this.quadrantSelectionControl1.TabIndex = 2;
			// 
			// CancelBtn
			// 
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(96, 136);
			this.cancelBtn.Name = "CancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(64, 23);
			this.cancelBtn.TabIndex = 3;
			this.cancelBtn.Text = "Cancel";
			// 
			// QuadSelectForm
			// 
			this.AcceptButton = this.acceptBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(178, 168);
			this.ControlBox = false;
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.quadrantSelectionControl1);
			this.Controls.Add(this.acceptBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QuadSelectForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Select Quadrant";
			this.ResumeLayout(false);

		}
		#endregion

		/**************************************************/
		internal void ultraButton1_Click(object sender, EventArgs e)
		{
			// Closes with OK only when at least one quadrant is checked. Otherwise a message box
			// is shown and the dialog stays open. Enter reaches here too, because this button is
			// the AcceptButton, and Voice_OK calls it directly.
			if (this.quadrantSelectionControl1.SelectedQuadrants.Length > 0)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else 
			{
				RallatoMessageBox.Show(
					Rallato.Chart.Properties.Resources.QuadrantMustBeSelected,
					Rallato.Chart.Properties.Resources.PelneroDentalSystems,
					MessageBoxButtons.OK
				);
			}
		}
		public void InitializeVoice()
		{
			// Voice is optional: when the shared provider is not initialized, no voice object is
			// created and the form works by mouse and keyboard alone. Otherwise the vocabulary is
			// sent on each activation and withdrawn on each deactivation.
			IVoiceProvider vp = Rallato.Shared.Nondb.VoiceDynLoad.vp;
			if (vp.VoiceIsInitialized())
			{
				QuadSelectFormVoice QF_Voice = new QuadSelectFormVoice();
				QF_Voice.InjectVoiceSend(vp);
				QF_Voice.InjectQuadSelectForm(this);
				this.Activated += new EventHandler(QF_Voice.SendVocab);
				this.Deactivate += new EventHandler(QF_Voice.UnloadVocab);
			}
		}
	}
	/*******************************************************/
	public class QuadSelectFormVoice : IReceiveFromVoice	{
		
		/// <summary>
		/// Voice bridge for QuadSelectForm that owns a command list built once in the constructor
		/// and sent unchanged on every activation.
		/// </summary>
		CommandList _CmdLst;

		int eOK;
		int eCancel;
		int eUpperRight;
		int eUpperLeft;
		int eLowerRight;
		int eLowerLeft;
		int eQuad1;
		int eQuad2;
		int eQuad3;
		int eQuad4;

		IVoiceProvider _vp;
		private QuadSelectForm _ViewForm;

		public QuadSelectFormVoice()		{
			_CmdLst = new CommandList();
			long index = 100;		// Allow this little leeway in the index for anomolies.
			// Each command takes the next id, so the ten commands use 100 through 109 in the order
			// they are added.
			eOK				= _CmdLst.Add(new Command(new VocabItem(index++,"OK"),					"Voice_OK"));
			eCancel			= _CmdLst.Add(new Command(new VocabItem(index++,"Cancel"),				"Voice_Cancel"));
			eUpperRight		= _CmdLst.Add(new Command(new VocabItem(index++,"Upper Right"),			"Voice_UpperRight"));
			eUpperLeft		= _CmdLst.Add(new Command(new VocabItem(index++,"Upper Left"),			"Voice_UpperLeft"));
			eLowerRight		= _CmdLst.Add(new Command(new VocabItem(index++,"Lower Right"),			"Voice_LowerRight"));
			eLowerLeft		= _CmdLst.Add(new Command(new VocabItem(index++,"Lower Left"),			"Voice_LowerLeft"));
			// Numbered quadrants reuse the directional handlers: Quadrant 1 toggles upper right, 2
			// upper left, 3 lower left and 4 lower right. Each also accepts its listed alternate
			// phrases, such as "10" or "Quad 1 0".
			eQuad1			= _CmdLst.Add(new Command(new VocabItem(index++,"Quadrant 1",	new string[] {"1","10","1 0","Quadrant 1","Quadrant 10","Quadrant 1 0","Quad 1","Quad 10","Quad 1 0"}),			"Voice_UpperRight"));
			eQuad2			= _CmdLst.Add(new Command(new VocabItem(index++,"Quadrant 2",	new string[] {"2","20","2 0","Quadrant 2","Quadrant 20","Quadrant 2 0","Quad 2","Quad 20","Quad 2 0"}),			"Voice_UpperLeft"));
			eQuad3			= _CmdLst.Add(new Command(new VocabItem(index++,"Quadrant 3",	new string[] {"3","30","3 0","Quadrant 3","Quadrant 30","Quadrant 3 0","Quad 3","Quad 30","Quad 3 0"}),			"Voice_LowerLeft"));
			eQuad4			= _CmdLst.Add(new Command(new VocabItem(index++,"Quadrant 4",	new string[] {"4","40","4 0","Quadrant 4","Quadrant 40","Quadrant 4 0","Quad 4","Quad 40","Quad 4 0"}),			"Voice_LowerRight"));
		}

		#region VoiceOneTime
		internal void InjectVoiceSend(IVoiceProvider vp)
		{
			// Both injections must happen before the form is first activated, since SendVocab uses
			// _vp and every handler dereferences _ViewForm.
			_vp = vp;
		}
		/**************************************************/
		internal void InjectQuadSelectForm(QuadSelectForm qsf)
		{
			_ViewForm = qsf;
		}
		#endregion VoiceOneTime

		#region VoiceMechanics
		public void ReceiveCommand(string Context, long RetCode, string RecognizedText)
		{
			// Return code 3 re-sends the vocabulary and 7 has the provider activate the dialog's
			// window. Every other code is ignored.
			switch (RetCode)
			{
				case 3:
					this.SendVocab(_ViewForm,null);
					return;
				case 7:
					break;
				default:
					return;
			}
			_vp.ActivateWindow(_ViewForm.Handle);
		}
		private void ActivateCurVocab()
		{
			// nothing especial here.
		}
		public void SendVocab(object sender, EventArgs e)
		{
			ActivateCurVocab();
			_vp.Voice.SendCommand("Select Quadrant",
					this,
					"SelectQuadrant",
					3,		// get as well as activate
					_CmdLst);
		}
		public void UnloadVocab(object sender, EventArgs e)
		{
			ActivateCurVocab();
			_vp.Voice.SendCommand("Select Quadrant",
				this,
				"SelectQuadrant",
				8,		// Deactivate
				_CmdLst);
		}
		#endregion VoiceMechanics
		#region VoiceResponse
		// Methods required for voice functionality.

		public bool Voice_OK(Command vri,string Context, string RecogTxt)
		{
			// Goes through the OK button's handler, so saying OK with nothing checked shows the
			// warning instead of closing.
			_ViewForm.ultraButton1_Click(_ViewForm,null);
			return true;
		}

		public bool Voice_Cancel(Command vri,string Context, string RecogTxt)
		{
			// A Cancel result makes SelectQuadrants return an empty array.
			_ViewForm.DialogResult = DialogResult.Cancel;
			_ViewForm.Close();
			return true;
		}

		public bool Voice_UpperLeft(Command vri,string Context, string RecogTxt)
		{
			// Flips the checkbox rather than setting it, so saying the same phrase twice leaves it
			// as it was.
			_ViewForm.quadrantSelectionControl1.upperLeftCB.Checked = !_ViewForm.quadrantSelectionControl1.upperLeftCB.Checked;
			return true;
		}

		public bool Voice_UpperRight(Command vri,string Context, string RecogTxt)
		{
			_ViewForm.quadrantSelectionControl1.upperRightCB.Checked = !_ViewForm.quadrantSelectionControl1.upperRightCB.Checked;
			return true;
		}

		public bool Voice_LowerLeft(Command vri,string Context, string RecogTxt)
		{
			_ViewForm.quadrantSelectionControl1.lowerLeftCB.Checked = !_ViewForm.quadrantSelectionControl1.lowerLeftCB.Checked;
			return true;
		}
		public bool Voice_LowerRight(Command vri,string Context, string RecogTxt)
		{
			_ViewForm.quadrantSelectionControl1.lowerRightCB.Checked = !_ViewForm.quadrantSelectionControl1.lowerRightCB.Checked;
			return true;
		}
		#endregion VoiceResponse
	}
}
