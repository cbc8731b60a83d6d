using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using InsuranceCoverage.Interfaces;
using System.Windows.Forms;

namespace InsuranceCoverage.ViewModels
{
	/// <summary>
	/// The ViewModel for the AddDefiniitonDialogView
	/// </summary>
	public class InsertNewDefintionViewModel : IInsertNewDefintionViewModel
	{
		private readonly bool isDeductible;
		private readonly List<string> usedNames;
		private string _name;

		/// <summary>
		/// The result of the dialog box when it closes
		/// </summary>
		public DialogResult DialogResult { get; set; } = DialogResult.Cancel;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sourceName">The name to edit, or an empty string if not editing a name</param>
		/// <param name="isDeductible">True if this is a deductible</param>
		/// <param name="existingNames">The names already in use</param>
		public InsertNewDefintionViewModel(string sourceName, bool isDeductible, List<string> existingNames)
		{
			// Asterisks are removed from the edited name and from the names in use, so a marked
			// name still matches its plain form.
			Name = sourceName.Replace("*", "");
			this.isDeductible = isDeductible;
			// Names are stored in upper case so that the duplicate check ignores case.
			usedNames = existingNames.Select(name => name.ToUpperInvariant()
				.Replace("*", "")).ToList();
		}

		/// <summary>
		/// The form title for the AddDefinitionDialogView
		/// </summary>
		public string Title => isDeductible
			? "Add New Deductible"
			: "Add New Maximum";

		/// <summary>
		/// The descriptive text for the item being added
		/// </summary>
		public string Text => $"Enter a name for the new {(isDeductible ? "Deductible" : "Maximum")} Type:";

		/// <summary>
		/// The Name if the maximum
		/// </summary>
		public string Name
		{
			get => _name;
			set
			{
				_name = value;
				// Only ErrorText is raised; the view must refresh OkEnabled from that
				// notification.
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ErrorText"));
			}
		}

		/// <summary>
		/// An error message about the name being entered
		/// </summary>
		public string ErrorText
		{
			get
			{
				// Checks run in order, so only the first failing rule is shown.
				if (string.IsNullOrWhiteSpace(Name))
				{
					return "A name is required";
				}

				// When a name is edited, its original value is in the used names and counts as a
				// duplicate unless changed.
				if (usedNames.Contains(Name.ToUpperInvariant()))
				{
					return "Name already exists";
				}

				if (Name.Length > 14)
				{
					return "Name length cannot exceed 14 characters";
				}

				if (Name.Contains('!') || Name.Contains('*') || Name.Contains('#'))
				{
					return "Name cannot contain special characters";
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// True if the Name has no errors
		/// </summary>
		public bool OkEnabled => ErrorText == string.Empty;

		/// <inheritdoc />
		public event PropertyChangedEventHandler PropertyChanged;
	}
}
