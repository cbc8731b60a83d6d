using Pelnero.Common.Helpers;
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using Rallato.Chart;
using Rallato.Controls.ProcButtons;
using Rallato.Shared.Nondb;
using BRIVINO.Interfaces.Voice;
using BRIVINO.Interfaces;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Rallato.Controls;

namespace Rallato.Chart
{
	public class PostProcedureVoice
	{
		private ProcButtons _ViewControl;
		private Form _ViewForm;
		private IVoiceProvider _vp;
		private CommandList _CmdLst = new CommandList();
		private ArrayList CompleteCommandList = new ArrayList();
		private DateTime VocabListDateTime;

		public PostProcedureVoice(ProcButtons pb, IVoiceProvider vp)
		{
			_ViewControl = pb;
			_ViewForm = _ViewControl.ParentForm;
			_vp = vp;
		}
		/// <summary>
		/// The file is reread only when its last write time differs from the one cached at the last
		/// load, so repeated calls are cheap.
		/// </summary>
		public void GenerateCommandList()
		{
			string CommandFile = RegFuncs.GetDatabasePath() + "VCmds.dat";
			FileInfo CmdFileInfo;
			
			// If our complete command list from the file doesn't exist yet
			// or the file has been modified, update our command list
			if(File.Exists(CommandFile))
			{
				// Get file info
				CmdFileInfo = new FileInfo(CommandFile);
				if(CmdFileInfo.LastWriteTimeUtc != VocabListDateTime)
				{
					Stream s;
					ProcedureVoiceCmd Cmd;
					// The binder rejects any type other than ProcedureVoiceCmd or string, so a
					// file holding other types throws here.
					IFormatter formatter = new BinaryFormatter();
					formatter.Binder = new ProcedureVoiceCmdBinder();

					s = new FileStream(CommandFile, FileMode.Open, FileAccess.Read, FileShare.Read);
					CompleteCommandList.Clear();
					// The file holds many objects written back to back; reading continues until
					// the stream end, so one truncated record throws.
					while( s.Position < s.Length )
					{
						Cmd = (ProcedureVoiceCmd) formatter.Deserialize(s);
						if( Cmd != null )
							CompleteCommandList.Add(Cmd);
					}
					s.Close();

					// Get the last modified file info
					VocabListDateTime = CmdFileInfo.LastWriteTimeUtc;
				}
			}

			// From the complete command list, filter out the items
			// which are present in the command Button control and add them to our command list
			_CmdLst.Clear();
			// Only codes that have a button on the chart become commands; the rest stay cached but
			// are not offered.
			foreach(ProcedureVoiceCmd PVC in CompleteCommandList)
			{
				if( (_ViewControl != null) && _ViewControl.ButtonExists(PVC.ADACode) )
				{
					// The code rides along as the user object and comes back in
					// Voice_GenericProcedure as vri.UserDefObj.
					_CmdLst.Add(new Command(new VocabItem(-1, PVC.Command), "Voice_GenericProcedure", PVC.ADACode));
				}
			}
		}
		public CommandList GetSubVocab()
		{
			// Update our command list
			GenerateCommandList();
			return _CmdLst;
		}
		public void ActivateCurVocab()
		{
		}
		// This is the method which implements voice command actions.
		// This is called by the voice provider and command string when matched
		// Then it runs the 'normal' steps to post the TP.
		public bool Voice_GenericProcedure(BRIVINO.Interfaces.Voice.Command vri, string Context, string RecogTxt)
		{
			// Change the Procedure Code to letter phrase
			String sThis = "";
			String sLetterPhrase = "";
			// sCode is used before the null check below, so a null user object throws here.
			string sCode = vri.UserDefObj as string;
			
			// Spells the code one character at a time so it is read back letter by letter, e.g.
			// "D1110" becomes "D 1 1 1 0 ".
			for(int i = 0; i < sCode.Length; i++)
			{
				sThis = Convert.ToString(sCode[i]);
				sLetterPhrase += sThis + " ";
			}

			_vp.Voice.Speak(RecogTxt + ". Code: " + sLetterPhrase);

			// Do not post unless called from the chart form.
			if(_ViewForm == null || !(_ViewForm is ChartForm))
				return false;
			ChartForm SupposedParentForm = _ViewForm as ChartForm;

			if(sCode == null || sCode.Length == 0)
				return false;

			// Asks for confirmation only when auto charting is on and verify-before-post is set;
			// otherwise it posts directly.
			if(!SupposedParentForm.AutoChartingStateOn || !SupposedParentForm.VerifyBeforeVoicePost || RallatoMessageBox.Show("Post procedure code \"" + sCode + "\"?", "Pelnero Dental Systems",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// Marks the post as voice-driven for its duration and resets it afterwards; an
				// exception from PostProcedures leaves it set.
				ChartForm.HowCalled = ChartForm.CalledContext.Voice;
				
				//Post Procedure
				SupposedParentForm.PostProcedures(new string[]{sCode});
				ChartForm.HowCalled = ChartForm.CalledContext.Undefined;
			}

			// Returns false on every path, including after a post.
			return false;
		}

		// Only lets the voice command file yield voice command entries.
		private sealed class ProcedureVoiceCmdBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(ProcedureVoiceCmd).FullName)
					return typeof(ProcedureVoiceCmd);
				if (typeName == typeof(string).FullName)
					return typeof(string);
				throw new SerializationException("Unexpected type in voice command file: " + typeName);
			}
		}
	}
}
