/*
 * Shows a modal sextant picker preloaded from the teeth already selected and returns the sextants
 * the user confirms. SelectSextants places the dialog at the cursor, appends the procedure code to
 * the title and seeds the control with the distinct sextants of the given teeth. It returns the
 * confirmed selection, or an empty array on Cancel. The accept handler keeps the dialog open until
 * at least one sextant is checked. When voice is initialized, SextantSelectFormVoice supplies
 * commands whose spoken labels depend on the practice's tooth numbering system. Each phrase
 * toggles one of six checkboxes or presses OK or Cancel.
 */
namespace Rallato.Chart.SelectForms
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using Infragistics.Win.Misc;
	using System.Windows.Forms;
	using Rallato.Controls;
	using Pelnero.Common.Helpers;
	using Rallato.Common.Mouth;
	using Rallato.POAssist;
	using BRIVINO.Interfaces.Voice;

	/// <summary>
	/// Summary description for SextantSelectForm.
	/// </summary>
	internal class SextantSelectForm : BaseSelectForm
	{
		private UltraButton				Accept;
		internal SextantSelectionControl	sextantSelectionControl1;
		private UltraButton				CancelBtn;
		private System.ComponentModel.Container components;

		private SextantSelectForm()
		{
			// The constructor is private, so instances come only from SelectSextants. Voice hooks
			// are added after the controls exist.
			InitializeComponent();
			InitializeVoice();
		}

		
		internal static EMouthSextant[] SelectSextants(string adaCode, ERallatoToothNumber[] selectedToothNumbers)
		{

			// Blocks until the dialog closes. On any result other than Cancel the control's
			// selection is returned, otherwise an empty array.
			SextantSelectForm sectantSextant = new SextantSelectForm();
			Point mosPoint = Cursor.Position;
			sectantSextant.RepositionForm(mosPoint);
			// Maps each tooth's position to its sextant and adds each sextant once. For example,
			// three teeth spanning two sextants preselect two boxes, and no teeth means nothing
			// preselected.
			ArrayList seklectedStates = new ArrayList();

			sectantSextant.Text += "  [" + adaCode + "]";

			foreach (ERallatoToothNumber toothNumber in selectedToothNumbers)
			{
				EMouthSextant currentSextant = MouthEnumExtensionHelper.Sextant(MouthEnumExtensionHelper.ToothPosition(toothNumber));

				if (!seklectedStates.Contains(currentSextant))
				{
					seklectedStates.Add(currentSextant);
				}
			}

			sectantSextant.sextantSelectionControl1.SelectedSextants	= (EMouthSextant[])seklectedStates.ToArray(typeof(EMouthSextant));
			if (sectantSextant.ShowDialog() != DialogResult.Cancel)
			{
				return sectantSextant.sextantSelectionControl1.SelectedSextants;
			}
			else
			{
				return new EMouthSextant[0];
			}
		}



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Accept = new Infragistics.Win.Misc.UltraButton();
			this.sextantSelectionControl1 = new Rallato.Controls.SextantSelectionControl();
			this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
			this.SuspendLayout();
			// 
			// Accept
			// 
			this.Accept.Location = new System.Drawing.Point(16, 120);
			this.Accept.Name = "Accept";
			this.Accept.Size = new System.Drawing.Size(64, 23);
			this.Accept.TabIndex = 14;
			this.Accept.Text = "OK";
			this.Accept.Click+=new EventHandler(Accept_Click);
			// 
			// sextantSelectionControl1
			// 
			this.sextantSelectionControl1.AllowMultipleSelection = true;
			this.sextantSelectionControl1.Location = new System.Drawing.Point(0, 0);
			this.sextantSelectionControl1.Name = "sextantSelectionControl1";
			this.sextantSelectionControl1.SelectedSextants = new Rallato.Common.Mouth.EMouthSextant[0];
			this.sextantSelectionControl1.Size = new System.Drawing.Size(168, 112);
			this.sextantSelectionControl1.TabIndex = 15;
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(88, 120);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(64, 23);
			this.CancelBtn.TabIndex = 16;
			this.CancelBtn.Text = "Cancel";
			// 
			// SextantSelectForm
			// 
			this.AcceptButton = this.Accept;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(168, 152);
			this.ControlBox = false;
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.sextantSelectionControl1);
			this.Controls.Add(this.Accept);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SextantSelectForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Select Sextant";
			this.ResumeLayout(false);

		}
		#endregion

		internal void Accept_Click(object sender, EventArgs e)
		{
			// Guards the OK path for the button, for Enter through AcceptButton and for Voice_OK.
			// With nothing checked, a message box is shown and the dialog stays open.
			if (this.sextantSelectionControl1.SelectedSextants.Length > 0)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else 
			{
				RallatoMessageBox.Show(
					Rallato.Chart.Properties.Resources.SextantMustBeSelected,
					Rallato.Chart.Properties.Resources.PelneroDentalSystems,
					MessageBoxButtons.OK
				);
			}
		}
		public void InitializeVoice()
		{
			// Voice wiring is skipped entirely when the shared provider is not initialized.
			// Otherwise the vocabulary is sent on each Activated event and withdrawn on each
			// Deactivate.
			IVoiceProvider vp = Rallato.Shared.Nondb.VoiceDynLoad.vp;
			if (vp.VoiceIsInitialized())
			{
				SextantSelectFormVoice SF_Voice = new SextantSelectFormVoice();
				SF_Voice.InjectVoiceSend(vp);
				SF_Voice.InjectSextantSelectForm(this);
				this.Activated += new EventHandler(SF_Voice.SendVocab);
				this.Deactivate += new EventHandler(SF_Voice.UnloadVocab);
			}
		}
	}
/// <summary>
/// Voice bridge for SextantSelectForm. It owns the command list, sends or withdraws it through the
/// provider and applies recognized commands to the form's checkboxes and buttons.
/// </summary>
public class SextantSelectFormVoice : IReceiveFromVoice	{
		
		CommandList _CmdLst;

		// Buttons:
		int eOK;
		int eCancel;

		// Sextants:
		int eS1;
		int eUpperRightSextant;
		int eMaxillaryRightSextant;
		int eS2;
		int eUpperAnteriorSextant;
		int eMaxillaryAnteriorSextant;
		int eS3;
		int eUpperLeftSextant;
		int eMaxillaryLeftSextant;
		int eS4;
		int eLowerRightSextant;
		int eMandibularRightSextant;
		int eS5;
		int eLowerAnteriorSextant;
		int eMandibularAnteriorSextant; 
		int eS6;
		int eLowerLeftSextant;
		int eMandibularLeftSextant;

		IVoiceProvider _vp;
		private SextantSelectForm _ViewForm;

		public SextantSelectFormVoice()		{
			_CmdLst = new CommandList();
			long index = 100;		// Allow this little leeway in the index for anomolies.
			// Ids run from 100 upward in insertion order: OK 100, Cancel 101, the six numbered
			// sextants 102 to 107, then the twelve directional phrases 108 to 119. That makes 20
			// commands whichever numbering branch runs.
			eOK						= _CmdLst.Add(new Command(new VocabItem(index++,"OK"),					"Voice_OK"));
			eCancel					= _CmdLst.Add(new Command(new VocabItem(index++,"Cancel"),				"Voice_Cancel"));
			// The numbered vocabulary depends on the practice's numbering setting, read once when
			// this object is built. Under US numbering, "Sextant 3" through "Sextant 8" toggle the
			// first through sixth checkbox. The bare digit and the form with a spoken leading 0
			// also work, so saying "5" toggles the third.
			if(RallatoSysCache.Practice.ToothNumberingSystem == EToothNumberingSystem.US){
				eS1						= _CmdLst.Add(new Command(new VocabItem(index++,"Sextant 3",		new string [] {"Sextant 3","3","Sextant 0 3","0 3"}),			"Voice_S1"));
				eS2						= _CmdLst.Add(new Command(new VocabItem(index++,"Sextant 4",		new string [] {"Sextant 4","4","Sextant 0 4","0 4"}),			"Voice_S2"));
				eS3						= _CmdLst.Add(new Command(new VocabItem(index++,"Sextant 5",		new string [] {"Sextant 5","5","Sextant 0 5","0 5"}),			"Voice_S3"));
				eS4						= _CmdLst.Add(new Command(new VocabItem(index++,"Sextant 6",		new string [] {"Sextant 6","6","Sextant 0 6","0 6"}),			"Voice_S4"));
				eS5						= _CmdLst.Add(new Command(new VocabItem(index++,"Sextant 7",		new string [] {"Sextant 7","7","Sextant 0 7","0 7"}),			"Voice_S5"));
				eS6						= _CmdLst.Add(new Command(new VocabItem(index++,"Sextant 8",		new string [] {"Sextant 8","8","Sextant 0 8","0 8"}),			"Voice_S6"));
			}else{
				// Any other numbering system uses "S1" to "S6" or the bare digits 1 to 6, each
				// toggling the checkbox of the same number. So "3" means a different sextant here
				// than under US numbering.
				eS1						= _CmdLst.Add(new Command(new VocabItem(index++,"S1",			new string [] {"S1","1"}),			"Voice_S1"));
				eS2						= _CmdLst.Add(new Command(new VocabItem(index++,"S2",			new string [] {"S2","2"}),			"Voice_S2"));
				eS3						= _CmdLst.Add(new Command(new VocabItem(index++,"S3",			new string [] {"S3","3"}),			"Voice_S3"));
				eS4						= _CmdLst.Add(new Command(new VocabItem(index++,"S4",			new string [] {"S4","4"}),			"Voice_S4"));
				eS5						= _CmdLst.Add(new Command(new VocabItem(index++,"S5",			new string [] {"S5","5"}),			"Voice_S5"));
				eS6						= _CmdLst.Add(new Command(new VocabItem(index++,"S6",			new string [] {"S6","6"}),			"Voice_S6"));
			}
			// Directional names, with upper or maxillary and lower or mandibular synonyms, are
			// added after the numbered ones in both branches. They reuse the Voice_S handlers, and
			// each synonym pair shares one handler.
			eUpperRightSextant		= _CmdLst.Add(new Command(new VocabItem(index++,"Upper Right Sextant"),"Voice_S1"));
			eMaxillaryRightSextant	= _CmdLst.Add(new Command(new VocabItem(index++,"Maxillary Right Sextant"),"Voice_S1"));
			eUpperAnteriorSextant	= _CmdLst.Add(new Command(new VocabItem(index++,"Upper Anterior Sextant"),"Voice_S2"));
			eMaxillaryAnteriorSextant	= _CmdLst.Add(new Command(new VocabItem(index++,"Maxillary Anterior Sextant"),"Voice_S2"));
			eUpperLeftSextant		= _CmdLst.Add(new Command(new VocabItem(index++,"Upper Left Sextant"),"Voice_S3"));
			eMaxillaryLeftSextant		= _CmdLst.Add(new Command(new VocabItem(index++,"Maxillary Left Sextant"),"Voice_S3"));
			eLowerRightSextant		= _CmdLst.Add(new Command(new VocabItem(index++,"Lower Left Sextant"),"Voice_S4"));
			eMandibularRightSextant		= _CmdLst.Add(new Command(new VocabItem(index++,"Mandibular Left Sextant"),"Voice_S4"));
			eLowerAnteriorSextant	= _CmdLst.Add(new Command(new VocabItem(index++,"Lower Anterior Sextant"),"Voice_S5"));
			eMandibularAnteriorSextant	= _CmdLst.Add(new Command(new VocabItem(index++,"Mandibular Anterior Sextant"),"Voice_S5"));
			eLowerLeftSextant		= _CmdLst.Add(new Command(new VocabItem(index++,"Lower Right Sextant"),"Voice_S6"));
			eMandibularLeftSextant		= _CmdLst.Add(new Command(new VocabItem(index++,"Mandibular Right Sextant"),"Voice_S6"));
		}

		#region VoiceOneTime
		internal void InjectVoiceSend(IVoiceProvider vp)
		{
			// Both injections must precede the first activation, because SendVocab needs _vp and
			// every handler dereferences _ViewForm.
			_vp = vp;
		}
		/**************************************************/
		internal void InjectSextantSelectForm(SextantSelectForm ssf)
		{
			_ViewForm = ssf;
		}
		#endregion VoiceOneTime

		#region VoiceMechanics
		public void ReceiveCommand(string Context, long RetCode, string RecognizedText)
		{
			// Return code 3 re-sends the vocabulary and 7 asks the provider to activate this
			// dialog's window. Anything else is ignored.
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
			_vp.Voice.SendCommand("Select Sextant",
					this,
					"SelectSextant",
					3,		// get as well as activate
					_CmdLst);
		}
		public void UnloadVocab(object sender, EventArgs e)
		{
			ActivateCurVocab();
			_vp.Voice.SendCommand("Select Sextant",
				this,
				"SelectSextant",
				8,		// Deactivate
				_CmdLst);
		}
		#endregion VoiceMechanics
		#region VoiceResponse
		// Methods required for voice functionality.

		public bool Voice_OK(Command vri,string Context, string RecogTxt)
		{
			// Reuses the accept handler, so the empty-selection check and its message also apply
			// to a spoken OK.
			_ViewForm.Accept_Click(_ViewForm,null);
			return true;
		}

		public bool Voice_Cancel(Command vri,string Context, string RecogTxt)
		{
			// A Cancel result makes SelectSextants return an empty array.
			_ViewForm.DialogResult = DialogResult.Cancel;
			_ViewForm.Close();
			return true;
		}

		public bool Voice_S1(Command vri,string Context, string RecogTxt)
		{
			// Toggles instead of setting, so naming the same sextant twice leaves its checkbox as
			// it was.
			_ViewForm.sextantSelectionControl1.sex1CB.Checked = !_ViewForm.sextantSelectionControl1.sex1CB.Checked;
			return true;
		}

		public bool Voice_S2(Command vri,string Context, string RecogTxt)
		{
			_ViewForm.sextantSelectionControl1.sex2CB.Checked = !_ViewForm.sextantSelectionControl1.sex2CB.Checked;
			return true;
		}

		public bool Voice_S3(Command vri,string Context, string RecogTxt)
		{
			_ViewForm.sextantSelectionControl1.sex3CB.Checked = !_ViewForm.sextantSelectionControl1.sex3CB.Checked;
			return true;
		}
		public bool Voice_S4(Command vri,string Context, string RecogTxt)
		{
			_ViewForm.sextantSelectionControl1.sex4CB.Checked = !_ViewForm.sextantSelectionControl1.sex4CB.Checked;
			return true;
		}
		public bool Voice_S5(Command vri,string Context, string RecogTxt)
		{
			_ViewForm.sextantSelectionControl1.sex5CB.Checked = !_ViewForm.sextantSelectionControl1.sex5CB.Checked;
			return true;
		}
		public bool Voice_S6(Command vri,string Context, string RecogTxt)
		{
			_ViewForm.sextantSelectionControl1.sex6CB.Checked = !_ViewForm.sextantSelectionControl1.sex6CB.Checked;
			return true;
		}
		#endregion VoiceResponse
	}

}
