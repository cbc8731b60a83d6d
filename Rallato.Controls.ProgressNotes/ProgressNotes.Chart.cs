using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BRIVINO.Interfaces.Voice;
using Infragistics.Win.UltraWinGrid;
using Rallato.POAssist;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Items;

namespace Rallato.Controls.ProgressNotes
{
	/// <summary>
	/// The chart's use of the progress notes: the filter of what the list shows (the chart's
	/// viewing filter), the rows selected, and the notes' voice commands. A procedure added to or
	/// removed from the patient's progress shows at once.
	/// </summary>
	public partial class ProgressNotes
	{
		public delegate void ShowReferralState(bool show, ProgressNotes sender);

		/// <summary>Raised when ShowReferrals changes.</summary>
		public event ShowReferralState ShowReferralStateChanged;

		/// <summary>Raised when the rows selected change.</summary>
		public event AfterSelectChangeEventHandler SelectionChanged;

		private ProgressFilter _filter;

		/// <summary>What the list shows (all kinds of items until changed); a change of it lists again.</summary>
		public ProgressFilter Filter
		{
			get
			{
				if (_filter == null)
				{
					_filter = new ProgressFilter(_patient != null ? _patient.Progress.Items : new ProgressItems());
					_filter.SetToDefaultChartingState();
					_filter.ToDate = DateTime.MaxValue;
					_filter.FilterModifiedEvent += (f, e) => FillList();
				}
				return _filter;
			}
		}

		/// <summary>The notes' voice commands.</summary>
		public ProgressNotesVoice pnVoice
		{
			get { return _voice ?? (_voice = new ProgressNotesVoice(this)); }
		}

		private ProgressNotesVoice _voice;

		public void InitializeVoice()
		{
		}

		public void ClearSelections()
		{
			foreach (ListViewItem row in _list.SelectedItems.Cast<ListViewItem>().ToList())
				row.Selected = false;
		}

		/// <summary>The selected rows' items (procedures only when proceduresOnly).</summary>
		public List<ProgressNotesDisplayItem> GetTheSelectedProcedures(bool proceduresOnly)
		{
			return _list.SelectedItems.Cast<ListViewItem>()
				.Select(row => row.Tag as IProgressItemContainer)
				.Where(item => item != null && (!proceduresOnly || item is ProcedureContainer))
				.Select(item => new ProgressNotesDisplayItem(item, _patient)).ToList();
		}

		/// <summary>The rows listed now (newest first).</summary>
		public IEnumerable<ProcedureContainer> ListedProcedures
		{
			get { return _list.Items.Cast<ListViewItem>().Select(row => row.Tag as ProcedureContainer).Where(p => p != null); }
		}

		private void Items_InfoChangedEvent(object sender, POAEventArgs e)
		{
			FillList();
		}
	}

	/// <summary>The progress notes' voice commands (Clear Selection), which the chart merges into its vocabulary and calls back by name.</summary>
	public class ProgressNotesVoice
	{
		private readonly ProgressNotes _notes;
		private readonly CommandList _commands = new CommandList();

		public ProgressNotesVoice(ProgressNotes notes)
		{
			_notes = notes;
			_commands.Add(new Command(new VocabItem(2100, "Clear Selection", "Clear Selection"), "Voice_ClearSelection"));
		}

		public CommandList GetSubVocab()
		{
			return _commands;
		}

		public bool Voice_ClearSelection(Command vri, string Context, string RecogTxt)
		{
			_notes.ClearSelections();
			return true;
		}
	}
}
