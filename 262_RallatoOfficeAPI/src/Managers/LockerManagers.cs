/*
 * Registers two recurring tasks that lock old records by moving them to history: one for perio
 * exams and one for clinical notes. The two classes differ only in the lock flavor they pass to
 * SimpleDateOffsetManager and in the text and icon shown to the user. The base class does all the
 * work: it shows the settings dialog, serializes the settings and runs the database update. Both
 * tasks share the same category, version and priority.
 */
namespace Rallato.Office.API.Managers
{
	using System;
	using Rallato.Common.PartnerComponents;
	using Rallato.Common.RecurringTasks;
	using Rallato.Controls.Core.DateRecurrance;
	using Rallato.Office.API.Forms;
	using Brivino.Core;

	public class PerioLockerManager : SimpleDateOffsetManager, IRecurringTaskRegisterable, IRecurringTaskManager
	{
		/// <summary>
		/// The base stores this flavor and copies it into every saved settings object. ProcessTask
		/// switches on that saved flavor to choose which table it updates.
		/// </summary>
		public PerioLockerManager() : base(ELockFormFlavor.Perio)
		{
		}

		public string Title
		{
			get
			{
				return "Move Perio Exams to History";
			}
		}

		public string GUID
		{
			get { return "0C1D324D-6ACB-4D3A-B33F-B2C14AFCF477"; }
		}

		public System.Drawing.Bitmap IconImage
		{
			get
			{
				return Properties.Resources.Move_Perio_Exams_Into_History_32;
			}
		}

		public string Description
		{
			get { return "Move Perio Exams into history so that they cannot be edited."; }
		}

		public string Category
		{
			get { return "Move to History"; }
		}

		public decimal Version
		{
			get { return 1; }
		}

		public short Priority
		{
			get { return 2; }
		}
	}

	public class ClinicalNoteLockerManager : SimpleDateOffsetManager, IRecurringTaskRegisterable, IRecurringTaskManager
	{
		/// <summary>
		/// Same as the perio manager, but with the ClinicalNote flavor, so the lock update runs
		/// against the clinical note table.
		/// </summary>
		public ClinicalNoteLockerManager() : base(ELockFormFlavor.ClinicalNote)
		{
		}

		public string Title
		{
			get
			{
				return "Move Clinical Notes to History";
			}
		}

		public string GUID
		{
			get { return "05B38F0E-D496-4DF0-B33F-A307C119C7C2"; }
		}

		public System.Drawing.Bitmap IconImage
		{
			get
			{
				return Properties.Resources.Move_Clinical_Notes_Into_History_32;
			}
		}

		public string Description
		{
			get { return "Move Clinical Notes to history so that they cannot be edited."; }
		}

		public string Category
		{
			get { return "Move to History"; }
		}

		public decimal Version
		{
			get { return 1; }
		}

		public short Priority
		{
			get { return 2; }
		}
	}
}
