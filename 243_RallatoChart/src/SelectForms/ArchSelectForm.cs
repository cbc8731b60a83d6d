/*
 * Shows a small dialog for picking one or both mouth arches for a procedure code, and it can also
 * be driven by voice. SelectArches opens the dialog at the mouse position with the arches of the
 * given teeth preselected. It returns the arches chosen, or an empty array on cancel. When the
 * voice provider is initialized, an ArchSelectFormVoice helper sends its phrase list each time the
 * form is activated and unloads it on deactivation. The helper maps recognized phrases onto the
 * same OK, cancel and arch-toggle actions as the buttons.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Rallato.Common.Mouth;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Shared.Forms;
using BRIVINO.Interfaces.Voice;
using Rallato.Shared.Nondb;

namespace Rallato.Chart.SelectForms
{
    public class ArchSelectForm : BaseSelectForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Rallato.Controls.ArchSelectionControl ArchSelectionControl1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public ArchSelectForm()
        {
            InitializeComponent();
            InitializeVoice();
        }

        /// <summary>
        /// Seeds the selection by mapping each tooth number to its position and then to its arch,
        /// keeping each arch once; three upper teeth and one lower tooth preselect two arches. Any
        /// result other than Cancel returns the control's current selection.
        /// </summary>
        internal static Rallato.Common.Mouth.EMouthArch[] SelectArches(string adaCode, Rallato.Common.Mouth.ERallatoToothNumber[] selectedToothNumbers)
        {
            ArchSelectForm asf = new ArchSelectForm();
            Point pt = System.Windows.Forms.Cursor.Position;
            // Places the dialog at the current cursor position through the base form;
            // StartPosition is Manual, so this placement is kept.
            asf.RepositionForm(pt);

            List<Rallato.Common.Mouth.EMouthArch> arches = new List<Rallato.Common.Mouth.EMouthArch>();
            // The title then reads, for example, "Select Arch  [D1110]".
            asf.Text += "  [" + adaCode + "]";
            foreach (Rallato.Common.Mouth.ERallatoToothNumber toothNumber in selectedToothNumbers)
            {
                Rallato.Common.Mouth.EMouthArch arch = Rallato.Common.Mouth.MouthEnumExtensionHelper.Arch(Rallato.Common.Mouth.MouthEnumExtensionHelper.ToothPosition(toothNumber));
                if (!arches.Contains(arch))
                    arches.Add(arch);
            }
            asf.ArchSelectionControl1.SelectedArches = arches.ToArray();

            if (asf.ShowDialog() != DialogResult.Cancel)
                return asf.ArchSelectionControl1.SelectedArches;

            // Cancel, whether by button, Escape or voice, yields an empty array instead of the
            // preselected arches.
            return new Rallato.Common.Mouth.EMouthArch[0];
        }

        /// <summary>
        /// Internal so that the voice helper can send its OK through the same check. The dialog
        /// closes only when at least one arch is selected; otherwise it stays open and shows a
        /// message.
        /// </summary>
        internal void btnOK_Click(object sender, System.EventArgs e)
        {
            if (this.ArchSelectionControl1.SelectedArches.Length != 0)
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show("An arch must be selected for this procedure.", Properties.Resources.PelneroDentalSystems, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        //  Voice Functions...
        public void CheckUpperArch()
        {
            // Toggles the check rather than setting it, so saying an upper-arch phrase twice
            // clears it again.
            this.ArchSelectionControl1.upperArchCB.Checked = !ArchSelectionControl1.upperArchCB.Checked;
        }

        public void CheckLowerArch()
        {
            this.ArchSelectionControl1.lowerArchCB.Checked = !ArchSelectionControl1.lowerArchCB.Checked;
        }

        /// <summary>
        /// Does nothing when voice is not initialized. It is called once from the constructor; each
        /// extra call would attach another helper and another pair of activation handlers.
        /// </summary>
        public void InitializeVoice()
        {
            IVoiceProvider vp = VoiceDynLoad.vp;
            if (vp.VoiceIsInitialized())
            {
                ArchSelectFormVoice asfv = new ArchSelectFormVoice();
                asfv.InjectVoiceSend(vp);
                asfv.InjectSextantSelectForm(this);
                // The vocabulary follows focus: it is sent each time this form becomes active and
                // unloaded when the form loses activation.
                this.Activated += new EventHandler(asfv.SendVocab);
                this.Deactivate += new EventHandler(asfv.UnloadVocab);
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ArchSelectionControl1 = new Rallato.Controls.ArchSelectionControl();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ArchSelectionControl1
            // 
            this.ArchSelectionControl1.AllowMultipleSelection = true;
            this.ArchSelectionControl1.Location = new System.Drawing.Point(8, 0);
            this.ArchSelectionControl1.Name = "ArchSelectionControl1";
            this.ArchSelectionControl1.SelectedArches = new Rallato.Common.Mouth.EMouthArch[0];
            this.ArchSelectionControl1.Size = new System.Drawing.Size(162, 130);
            this.ArchSelectionControl1.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(16, 136);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(64, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(96, 136);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(64, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ArchSelectForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(178, 168);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.ArchSelectionControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ArchSelectForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Select Arch";
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// Receives recognized voice commands for one ArchSelectForm. Both Inject methods must run
    /// before the form activates, because SendVocab uses the provider and the command handlers use
    /// the form.
    /// </summary>
    public class ArchSelectFormVoice : BRIVINO.Interfaces.Voice.IReceiveFromVoice
    {
        private Rallato.Chart.SelectForms.ArchSelectForm _ViewForm;
        private BRIVINO.Interfaces.Voice.IVoiceProvider _vp;
        private BRIVINO.Interfaces.Voice.CommandList _CmdLst;
        //	declare command integers
        int eOK, eCancel; // general commands
        int eUA, eUpperArch, eMaxillary; // upper arch commands
        int eLA, eLowerArch, eMandibular; // lower arch commands

        public ArchSelectFormVoice()
        {
            //	build list of commands that should always be there
            this._CmdLst = new CommandList();
            // Counter for the vocabulary item numbers, incremented after each use, so the eight
            // items get 100 through 107 in the order added.
            long microTime = 100;

            this.eOK = this._CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(microTime++, "OK"), "Voice_OK"));
            this.eCancel = this._CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(microTime++, "Cancel"), "Voice_Cancel"));

            // Several phrases share a handler name: "Upper", "Upper Arch" and "Maxillary" all call
            // Voice_UpperArch, and the three lower phrases all call Voice_LowerArch.
            this.eUA = this._CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(microTime++, "Upper"), "Voice_UpperArch"));
            this.eLA = this._CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(microTime++, "Lower"), "Voice_LowerArch"));

            //----------------- Upper Arch -------------------
            this.eUpperArch = this._CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(microTime++, "Upper Arch"), "Voice_UpperArch"));
            this.eMaxillary = this._CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(microTime++, "Maxillary"), "Voice_UpperArch"));

            //----------------- Lower Arch -------------------
            this.eLowerArch = this._CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(microTime++, "Lower Arch"), "Voice_LowerArch"));
            this.eMandibular = this._CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(microTime++, "Mandibular"), "Voice_LowerArch"));
        }

        internal void InjectVoiceSend(IVoiceProvider vp)
        {
            this._vp = vp;
        }

        internal void InjectSextantSelectForm(ArchSelectForm asf)
        {
            this._ViewForm = asf;
        }

        /// <summary>
        /// Return code 0x03 resends the vocabulary to the provider, and 0x07 asks the provider to
        /// activate this form's window; other codes are ignored.
        /// </summary>
        public void ReceiveCommand(string Context, long RetCode, string RecognizedText)
        {
            if (RetCode == 0x03L)
            {
                this.SendVocab((object)this._ViewForm, null);
                return;
            }

            if (RetCode == 0x07L)
                this._vp.ActivateWindow(this._ViewForm.Handle);
        }

        public void SendVocab(object sender, System.EventArgs e)
        {
            // Registers the command list under the "Select Arch" context with code 0x03;
            // UnloadVocab sends the same context and list with 0x08.
            this._vp.Voice.SendCommand("Select Arch", this, "SelectArch", 0x03L, this._CmdLst);
        }

        public void UnloadVocab(object sender, System.EventArgs e)
        {
            this._vp.Voice.SendCommand("Select Arch", this, "SelectArch", 0x08L, this._CmdLst);
        }

        #region	command implementation

        public bool Voice_OK(BRIVINO.Interfaces.Voice.Command vri, string Context, string RecogTxt)
        {
            // Goes through the form's OK handler, so an empty selection still keeps the dialog
            // open.
            this._ViewForm.btnOK_Click(this._ViewForm, null);
            return true;
        }

        public bool Voice_Cancel(BRIVINO.Interfaces.Voice.Command vri, string Context, string RecogTxt)
        {
            // Closing with Cancel makes SelectArches return an empty array.
            this._ViewForm.DialogResult = DialogResult.Cancel;
            this._ViewForm.Close();
            return true;
        }

        public bool Voice_UpperArch(BRIVINO.Interfaces.Voice.Command vri, string Context, string RecogTxt)
        {
            this._ViewForm.CheckUpperArch();
            return true;
        }

        public bool Voice_LowerArch(BRIVINO.Interfaces.Voice.Command vri, string Context, string RecogTxt)
        {
            this._ViewForm.CheckLowerArch();
            return true;
        }
        #endregion
    }
}
