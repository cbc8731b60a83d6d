/*
 * Edits the list of voice-enabled procedure codes, each pairing a code with a spoken command, and
 * keeps it in VCmds.dat under the database path. Show opens the dialog with the caller's procedure
 * button control and verify-posted flag, and hands the flag back afterwards. Load reads the saved
 * commands one after another into the list view, and Close writes every list entry back, replacing
 * the file. A VoiceCommandList keyed by upper-cased code mirrors the list view's entries and is
 * passed to the edit dialog. Codes that have no procedure button are drawn in italics.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Rallato.Controls.ProcButtons;
using Rallato.Shared.Nondb;

namespace Rallato.Chart
{
	public class VoiceProcSetup : Form
	{
        /// <summary>
        /// Evaluated when the form is created, so the database path is read once for each dialog.
        /// </summary>
        String VocabListFileName = RegFuncs.GetDatabasePath() + "VCmds.dat";

		private ListView CodeList;
		private ColumnHeader CodeColumn;
		private ColumnHeader VoiceColumn;
        private Infragistics.Win.Misc.UltraButton AddButton;
		private Infragistics.Win.Misc.UltraButton DeleteButton;
		private Infragistics.Win.Misc.UltraButton ModifySelectionButton;
		private Infragistics.Win.Misc.UltraButton OkBtn;
		private System.ComponentModel.Container components = null;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor VerifyPostCheckBox;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor WarningText;

        /// <summary>
        /// Mirrors the list view's entries keyed by code, and must stay in step with CodeList
        /// through add, edit and delete.
        /// </summary>
        VoiceCommandList m_Commands = new VoiceCommandList();

        private ProcButtons m_pbControl;

		private VoiceProcSetup()
		{
			InitializeComponent();
		}

        public static DialogResult Show(ProcButtons pbCtrl, ref bool VerifyPost)
        {
            VoiceProcSetup vps = new VoiceProcSetup();
            vps.VerifyPostCheckBox.Checked = VerifyPost;
            // Set before ShowDialog because the Load handler, which runs during ShowDialog, checks
            // each code against this control.
            vps.m_pbControl = pbCtrl;
            DialogResult dr = vps.ShowDialog();
            // The checkbox value is returned through VerifyPost whichever way the dialog was
            // closed.
            VerifyPost = vps.VerifyPostCheckBox.Checked;
            return dr;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
		    base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.CodeList = new System.Windows.Forms.ListView();
            this.CodeColumn = new System.Windows.Forms.ColumnHeader();
            this.VoiceColumn = new System.Windows.Forms.ColumnHeader();
            this.AddButton = new Infragistics.Win.Misc.UltraButton();
            this.DeleteButton = new Infragistics.Win.Misc.UltraButton();
            this.ModifySelectionButton = new Infragistics.Win.Misc.UltraButton();
            this.OkBtn = new Infragistics.Win.Misc.UltraButton();
            this.VerifyPostCheckBox = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.WarningText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.WarningText)).BeginInit();
            this.SuspendLayout();
            // 
            // CodeList
            // 
            this.CodeList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.CodeColumn,
            this.VoiceColumn});
            this.CodeList.FullRowSelect = true;
            this.CodeList.HideSelection = false;
            this.CodeList.Location = new System.Drawing.Point(8, 17);
            this.CodeList.MultiSelect = false;
            this.CodeList.Name = "CodeList";
            this.CodeList.Size = new System.Drawing.Size(224, 289);
            this.CodeList.TabIndex = 0;
            this.CodeList.UseCompatibleStateImageBehavior = false;
            this.CodeList.View = System.Windows.Forms.View.Details;
            this.CodeList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.CodeList_MouseDoubleClick);
            // 
            // CodeColumn
            // 
            this.CodeColumn.Text = "Code";
            this.CodeColumn.Width = 74;
            // 
            // VoiceColumn
            // 
            this.VoiceColumn.Text = "Voice";
            this.VoiceColumn.Width = 146;
            // 
            // AddButton
            // 
            this.AddButton.Location = new System.Drawing.Point(238, 17);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(95, 23);
            this.AddButton.TabIndex = 1;
            this.AddButton.Text = "&New...";
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // DeleteButton
            // 
            this.DeleteButton.Location = new System.Drawing.Point(238, 75);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(95, 23);
            this.DeleteButton.TabIndex = 3;
            this.DeleteButton.Text = "&Delete";
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // ModifySelectionButton
            // 
            this.ModifySelectionButton.Location = new System.Drawing.Point(238, 46);
            this.ModifySelectionButton.Name = "ModifySelectionButton";
            this.ModifySelectionButton.Size = new System.Drawing.Size(95, 23);
            this.ModifySelectionButton.TabIndex = 2;
            this.ModifySelectionButton.Text = "&Edit";
            this.ModifySelectionButton.Click += new System.EventHandler(this.ModifySelectionButton_Click);
            // 
            // OkBtn
            // 
            this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkBtn.Location = new System.Drawing.Point(238, 361);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(95, 23);
            this.OkBtn.TabIndex = 4;
            this.OkBtn.Text = "Close";
            this.OkBtn.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // VerifyPostCheckBox
            // 
            this.VerifyPostCheckBox.Location = new System.Drawing.Point(238, 176);
            this.VerifyPostCheckBox.Name = "VerifyPostCheckBox";
            this.VerifyPostCheckBox.Size = new System.Drawing.Size(98, 48);
            this.VerifyPostCheckBox.TabIndex = 6;
            this.VerifyPostCheckBox.Text = "&Verify Posted Procedures";
            this.VerifyPostCheckBox.UseMnemonics = true;
            // 
            // WarningText
            // 
            this.WarningText.AutoSize = false;
            this.WarningText.Location = new System.Drawing.Point(8, 314);
            this.WarningText.Multiline = true;
            this.WarningText.Name = "WarningText";
            this.WarningText.ReadOnly = true;
            this.WarningText.Size = new System.Drawing.Size(224, 70);
            this.WarningText.TabIndex = 7;
            this.WarningText.Text = "NOTE:  Procedure codes in italics do not have a Chart Procedure Button associated" +
    " with them.  In order to use a procedure code in Voice, you must first setup a C" +
    "hart Procedure Button for that code";
            // 
            // VoiceProcSetup
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(340, 391);
            this.ControlBox = false;
            this.Controls.Add(this.WarningText);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.VerifyPostCheckBox);
            this.Controls.Add(this.AddButton);
            this.Controls.Add(this.DeleteButton);
            this.Controls.Add(this.ModifySelectionButton);
            this.Controls.Add(this.CodeList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "VoiceProcSetup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Setup Voice Procedures";
            this.Load += new System.EventHandler(this.VoiceProcSetup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.WarningText)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        private void AddCommandToList(ProcedureVoiceCmd vCmd)
        {
            AddCommandToList(vCmd, true);
        }

        /// <summary>
        /// The item's Tag holds the command object that is later edited and saved. A code already
        /// present in m_Commands, in any letter case, makes the final Add throw.
        /// </summary>
        private void AddCommandToList(ProcedureVoiceCmd vCmd, bool select)
        {
            ListViewItem li = new ListViewItem(new string[] {vCmd.ADACode, vCmd.Command});
            if (li != null)
            {
                li.Tag = vCmd;
                li.Selected = select;
                if (!m_pbControl.ButtonExists(vCmd.ADACode))
                {
                    Font iFont = new Font(li.Font.Name, li.Font.SizeInPoints, li.Font.Style | FontStyle.Italic);
                    li.Font = iFont;
                }
                CodeList.Items.Add(li);
                DeleteButton.Enabled = true;
                ModifySelectionButton.Enabled = true;
                m_Commands.Add(vCmd.ADACode, vCmd.Command);
            }
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            ProcedureVoiceCmd pVCmd = EditVoiceProc.CreateVoiceCmd(m_Commands);
            if (pVCmd != null)
            {
                AddCommandToList(pVCmd);
            }
        }

        /// <summary>
        /// Works only when exactly one item is selected. The old key's index is found before
        /// editing because the edit may change the code. Afterwards that entry is removed and the
        /// new code added, so editing "d1110" to "D1120" drops "D1110" and adds "D1120".
        /// </summary>
        private void ModifySelection()
        {
            if (CodeList.SelectedIndices.Count == 1)
            {
                ListViewItem li = CodeList.Items[CodeList.SelectedIndices[0]];
                ProcedureVoiceCmd pVCmd = (ProcedureVoiceCmd)li.Tag;
                int nIndex = m_Commands.IndexOfKey(pVCmd.ADACode);
                if (EditVoiceProc.EditVoiceCmd(ref pVCmd, m_Commands))
                {
                    Font iFont;
                    // Italics are set or cleared again for the code as it stands after the edit.
                    if (m_pbControl.ButtonExists(pVCmd.ADACode))
                    {
                        iFont = new Font(li.Font.Name, li.Font.SizeInPoints, li.Font.Style & ~FontStyle.Italic);
                    }
                    else
                    {
                        iFont = new Font(li.Font.Name, li.Font.SizeInPoints, li.Font.Style | FontStyle.Italic);
                    }
                    li.Font = iFont;
                    li.Text = pVCmd.ADACode;
                    li.SubItems[1].Text = pVCmd.Command;

                    m_Commands.RemoveAt(nIndex);
                    m_Commands.Add(pVCmd.ADACode, pVCmd.Command);
                }
            }
        }

        private void ModifySelectionButton_Click(object sender, EventArgs e)
        {
            ModifySelection();
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            if (CodeList.Items.Count > 0 && CodeList.SelectedIndices.Count == 1)
            {
                int nIndex = CodeList.SelectedIndices[0];
                ProcedureVoiceCmd pVoiceCmd = (ProcedureVoiceCmd)(CodeList.Items[nIndex].Tag);

                if (MessageBox.Show("Delete the voice-enabled code of \"" + pVoiceCmd.ADACode + "\"?",
                    Properties.Resources.PelneroDentalSystems, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // After confirmation, the code leaves both m_Commands and the view. The
                    // previous item is then selected, or the new first item when the first was
                    // deleted; deleting index 2 of 4 selects index 1.
                    m_Commands.Remove(pVoiceCmd.ADACode);
                    CodeList.Items[nIndex].Remove();
                    // With nothing left, Edit and Delete are disabled.
                    if (CodeList.Items.Count == 0)
                    {
                        ModifySelectionButton.Enabled = false;
                        DeleteButton.Enabled = false;

                    }
                    else
                    {
                        if (nIndex > 0)
                        {
                            CodeList.Items[nIndex - 1].Selected = true;
                        }
                        else
                        {
                            CodeList.Items[0].Selected = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes each list entry's command object back to back in list order; FileMode.Create
        /// truncates an existing file. The button's DialogResult of OK closes the dialog after this
        /// handler returns.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            IFormatter bf = new BinaryFormatter();
            Stream str = new FileStream(VocabListFileName,
                                FileMode.Create,
                                FileAccess.Write, FileShare.None);

            foreach (ListViewItem li in CodeList.Items)
            {
                bf.Serialize(str, (ProcedureVoiceCmd)li.Tag);
            }

            str.Close();
        }

        private void VoiceProcSetup_Load(object sender, EventArgs e)
        {
            {
                if (File.Exists(VocabListFileName))
                {
                    IFormatter bf = new BinaryFormatter();
                    // Limits the types that may be created while reading; see VoiceCmdBinder.
                    bf.Binder = new VoiceCmdBinder();
                    Stream str = new FileStream(VocabListFileName,
                                        FileMode.Open,
                                        FileAccess.Read, FileShare.Read);

                    ProcedureVoiceCmd pVoiceCmd;
                    // Reads objects until the end of the stream, matching the back-to-back writes
                    // of OkButton_Click; a null result is skipped.
                    while (str.Position < str.Length)
                    {
                        pVoiceCmd = (ProcedureVoiceCmd)bf.Deserialize(str);
                        if (pVoiceCmd != null)
                            AddCommandToList(pVoiceCmd, false);
                    }

                    str.Close();
                }

                // Loaded items are added unselected, and only the first one is selected here. With
                // no file or no entries, Edit and Delete start disabled.
                if (CodeList.Items.Count == 0)
                {
                    DeleteButton.Enabled = false;
                    ModifySelectionButton.Enabled = false;
                }
                else
                {
                    CodeList.Items[0].Selected = true;

                }
            }
        }

        private void CodeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ModifySelection();
        }

        //  Only lets the voice command file resolve the command type itself and enums of its assembly
        private sealed class VoiceCmdBinder : SerializationBinder
        {
            /// <summary>
            /// The assembly name from the file is not consulted; the lookup runs only against the
            /// assembly that defines ProcedureVoiceCmd. A rejected type throws
            /// SerializationException, which ends the read inside the Load handler.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type cmdType = typeof(ProcedureVoiceCmd);
                Type found = cmdType.Assembly.GetType(typeName);
                if (found != null && (found == cmdType || found.IsEnum))
                {
                    return found;
                }
                throw new SerializationException("Unexpected type in voice command file: " + typeName);
            }
        }
    }

    //  Create the custom list...
    public class VoiceCommandList : SortedList
    {
        //  Insures that keys are uppercase
        public override void Add(object key, object value) { base.Add((key as string).ToUpper(), (value as string).ToUpper());}

        //  These methods should also be overridden to insure that the keys and
        //      values are upper case...
        public override bool Contains(object key) { return base.Contains((key as string).ToUpper());}
        /// <summary>
        /// Keys and values must be strings, because any other type becomes null under "as" and the
        /// ToUpper call then throws.
        /// </summary>
        public override bool ContainsKey(object key) { return base.ContainsKey((key as string).ToUpper());}
        public override bool ContainsValue(object value) { return base.ContainsValue((value as string).ToUpper());}
        /// <summary>
        /// Upper-casing the key here is what lets ModifySelection find an entry whatever the case
        /// of the code.
        /// </summary>
        public override int IndexOfKey(object key) { return base.IndexOfKey((key as string).ToUpper()); }
        public override int IndexOfValue(object value) { return base.IndexOfValue((value as string).ToUpper()); }
        public override void Remove(object key) { base.Remove((key as string).ToUpper()); }

        public override void SetByIndex(int index, object value) { base.SetByIndex(index, (value as string).ToUpper()); }

        /// <summary>
        /// The key is upper-cased on both get and set, so indexer lookups ignore case.
        /// </summary>
        public override object this[object key]
        {
            set { base[(key as string).ToUpper()] = value; }
            get { return base[(key as string).ToUpper()]; }
        }
    }
}
