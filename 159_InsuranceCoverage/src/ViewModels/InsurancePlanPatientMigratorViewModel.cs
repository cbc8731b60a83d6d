/*
 * Backs a dialog that maps a plan's custom deductible and maximum-benefit types onto destination
 * types when patients move between plans. The constructor splits the source definitions by their
 * IsDeductible flag and builds one option list per kind from the target definitions. It then
 * preselects, for each source, the option whose name matches its description ignoring case, or
 * else the first option. AssignTargetToSource keeps one Results entry per source id and raises
 * PropertyChanged for "Results". Picking the unnamed New option first asks definitionPresenter for
 * a name and adds the named option to the list. Mode only picks the dialog text.
 */
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using InsuranceCoverage.Presenters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace InsuranceCoverage.ViewModels
{
	public class InsurancePlanPatientMigratorViewModel : IInsurancePlanPatientMigratorViewModel, INotifyPropertyChanged
	{
		/// <summary>
		/// Only the Join message uses this count.
		/// </summary>
		private readonly int subscriberCount;
		private readonly INewInsuranceDefinitionPresenter definitionPresenter;

		public event PropertyChangedEventHandler PropertyChanged;

		public string Title
		{
			get
			{
				switch (Mode)
				{
					case EInsuranceMigrateMode.SubscriberChange: return "Patient Deductibles Met/Benefits Used";
					case EInsuranceMigrateMode.CarrierChange: return "Subscriber Deductibles Met/Benefits Used";

					case EInsuranceMigrateMode.Join:
					default: return "Join Insurance Plans - Patient Deductibles Met/Benefits Used";
				}
			}
		}

		public string Message
		{
			get
			{
				switch (Mode)
				{
					case EInsuranceMigrateMode.SubscriberChange: return "The Patient's original and new insurance plans do not have matching custom Deductible and/or Maximum Benefit types.";
					case EInsuranceMigrateMode.CarrierChange: return "The Subscriber's original plan has custom Deductible and/or Maximum Benefit Types that do not match the new plan. All family members on the Subscriber's plan will be affected.";

					case EInsuranceMigrateMode.Join:
					// A negative count is shown as 0.
					default: return $"The original plan has custom Deductible and/or Maximum Benefit Types that do not match the destination plan.  {Math.Max(0, subscriberCount)} Subscriber(s) and family members under the same plan will be affected.";
				}
			}
		}

		public string DeductibleMessage
		{
			get
			{
				switch (Mode)
				{
					// In Windows Forms label text, the ampersand marks the next letter as the
					// keyboard access key.
					case EInsuranceMigrateMode.SubscriberChange: return "Select where to move the Patient's &Deductible Met amounts. Any amounts will be added to the selected types:";
					case EInsuranceMigrateMode.CarrierChange: return "Select where to move the &Deductible Met Amounts for ALL family members. Any amounts will be added to the selected types:";

					case EInsuranceMigrateMode.Join:
					default: return "Select where to move the &Deductible Met Amounts for ALL patients who have the original plan. Any amounts will be added to the selected types:";
				}
			}
		}

		public string MaximumMessage
		{
			get
			{
				switch (Mode)
				{
					case EInsuranceMigrateMode.SubscriberChange: return "Select where to move the Patient's &Maximum Benefits Used amounts. Any amounts will be added to the selected types:";
					case EInsuranceMigrateMode.CarrierChange: return "Select where to move the &Maximum Benefit Used Amounts for ALL family members. Any amounts will be added to the selected types:";

					case EInsuranceMigrateMode.Join:
					default: return "Select where to move the &Maximum Benefit Used Amounts for ALL patients who have the original plan:";
				}
			}
		}

		public EInsuranceMigrateMode Mode { get; private set; }

		public List<CustomDeductibleMaxDefintion> SourceDeductibles { get; }
		/// <summary>
		/// With no source definitions of a kind, that section reports disabled and gets no Results
		/// entries.
		/// </summary>
		public bool DeductiblesEnabled => SourceDeductibles.Count > 0;
		public bool MaximumsEnabled => SourceMaximums.Count > 0;
		public List<InsMigrationSetting> DeductibleOptions { get; private set; }
		/// <summary>
		/// The flag is a byte, and any value other than 1 counts as a maximum, the same rule the
		/// constructor uses to split the sources.
		/// </summary>
		public List<InsMigrationSetting> DeductibleResults => Results.Where(r => r.IsDeductible == 1).ToList();
		public List<InsMigrationSetting> MaximumResults => Results.Where(r => r.IsDeductible != 1).ToList();

		public List<CustomDeductibleMaxDefintion> SourceMaximums { get; }
		public List<InsMigrationSetting> MaximumOptions { get; private set; }

		public List<InsMigrationSetting> Results { get; } = new List<InsMigrationSetting>();
		/// <summary>
		/// Stays Cancel unless the dialog sets another result.
		/// </summary>
		public DialogResult DialogResult { get; set; } = DialogResult.Cancel;

		public InsurancePlanPatientMigratorViewModel(int subscriberCount, EInsuranceMigrateMode mode, List<CustomDeductibleMaxDefintion> sourceDefinitions, List<CustomDeductibleMaxDefintion> targetDefinitions, INewInsuranceDefinitionPresenter definitionPresenter)
		{
			Mode = mode;
			this.subscriberCount = subscriberCount;
			// A null source or target list is treated as empty.
			var sourceDefs = sourceDefinitions ?? new List<CustomDeductibleMaxDefintion>();
			SourceDeductibles = sourceDefs.Where(d => d.IsDeductible == 1).ToList();
			SourceMaximums = sourceDefs.Where(d => d.IsDeductible != 1).ToList();
			var targetDefs = targetDefinitions ?? new List<CustomDeductibleMaxDefintion>();
			this.definitionPresenter = definitionPresenter;

			DeductibleOptions = BuildMaxDeductibleOptions(true, targetDefs);
			MaximumOptions = BuildMaxDeductibleOptions(false, targetDefs);

			// Results starts empty, so each call here adds a new entry, in description order.
			foreach (var ded in SourceDeductibles.OrderBy(d => d.Description))
			{
				var insMigrationDeductible = DeductibleOptions.FirstOrDefault(d => string.Compare(d.Name, ded.Description, StringComparison.InvariantCultureIgnoreCase) == 0);
				// The fallback at index 0 is always the DoNotTransfer option, and the list is
				// never empty because every build adds at least three options.
				AssignTargetToSource(ded.Id, insMigrationDeductible ?? DeductibleOptions[0]);
			}

			foreach (var max in SourceMaximums.OrderBy(d => d.Description))
			{
				var insMigrationMaximum = MaximumOptions.FirstOrDefault(m => string.Compare(m.Name, max.Description, StringComparison.InvariantCultureIgnoreCase) == 0);
				AssignTargetToSource(max.Id, insMigrationMaximum ?? MaximumOptions[0]);
			}
		}

		private List<InsMigrationSetting> BuildMaxDeductibleOptions(bool isDeductible, List<CustomDeductibleMaxDefintion> targetDefs)
		{
			// true becomes 1 and false becomes 0, matching the byte flag on the definitions.
			var isDeduct = Convert.ToByte(isDeductible);
			// DoNotTransfer is always first and the unnamed New option always last, and the other
			// methods rely on both. For example, deductibles with two custom targets A and B give
			// seven options: DoNotTransfer, Standard, Preventive, Other, A, B, New.
			var options = new List<InsMigrationSetting>
			{
				new InsMigrationSetting { TargetType = InsMigrationSetting.EDestinationTarget.DoNotTransfer, IsDeductible = isDeduct },
				new InsMigrationSetting { TargetType = InsMigrationSetting.EDestinationTarget.Other, Name = "Standard", IsDeductible = isDeduct }
			};

			if (isDeductible)
			{
				options.Add(new InsMigrationSetting { TargetType = InsMigrationSetting.EDestinationTarget.Other, Name = "Preventive", IsDeductible = isDeduct });
				options.Add(new InsMigrationSetting { TargetType = InsMigrationSetting.EDestinationTarget.Other, Name = "Other", IsDeductible = isDeduct });
			}

			#region Add Custom Definitions

			// Only target definitions whose flag equals the requested kind become custom options.
			foreach (var def in targetDefs.Where(d => d.IsDeductible == isDeduct))
			{
				options.Add(new InsMigrationSetting
				{
					Name = def.Description,
					IsDeductible = def.IsDeductible,
					TargetId = def.Id,
					TargetType = InsMigrationSetting.EDestinationTarget.CustomDefinition,
				});
			}

			#endregion

			// This entry has no name, which is what HandleNewSelection checks before it prompts.
			options.Add(new InsMigrationSetting { TargetType = InsMigrationSetting.EDestinationTarget.New, IsDeductible = isDeduct });

			return options;
		}

		public void AssignTargetToSource(int sourceId, InsMigrationSetting insMigrationSetting)
		{
			var result = insMigrationSetting.Copy();
			// Any nonzero flag counts as a deductible for the lookups below.
			var isDeduct = Convert.ToBoolean(insMigrationSetting.IsDeductible);

			//Only insert into list if not empty
			if (HandleNewSelection(insMigrationSetting, result, sourceId, isDeduct)) return;

			var existing = Results.FirstOrDefault(r => r.SourceId == sourceId);
			// Updating in place keeps one entry per source id and keeps its SourceId and
			// SourceName.
			if (existing != null)
			{
				existing.TargetType = result.TargetType;
				existing.TargetId = result.TargetId;
				existing.Name = result.Name;
			}
			else
			{
				// The source is looked up in the list for its kind, so the entry records the
				// source's own id and description.
				var source = GetSourceById(sourceId, isDeduct);

				result.SourceId = source.Id;
				result.SourceName = source.Description;
				Results.Add(result);
			}

			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Results"));
		}

		private CustomDeductibleMaxDefintion GetSourceById(int sourceId, bool isDeduct)
		{
			return !isDeduct
				? SourceMaximums.FirstOrDefault(m => m.Id == sourceId)
				: SourceDeductibles.FirstOrDefault(d => d.Id == sourceId);
		}

		private bool HandleNewSelection(InsMigrationSetting insMigrationSetting, InsMigrationSetting result, int sourceId, bool isDeduct)
		{
			var skipProcessing = false;
			// Only the unnamed New option prompts. The named option inserted below also has type
			// New, so choosing it later skips the prompt.
			if (insMigrationSetting.TargetType == InsMigrationSetting.EDestinationTarget.New && string.IsNullOrWhiteSpace(insMigrationSetting.Name))
			{
				var optionNames = isDeduct
					? DeductibleOptions.Select(def => def.Name)
					: MaximumOptions.Select(def => def.Name);

				var sourceDef = GetSourceById(sourceId, isDeduct);
				var description = sourceDef.Description;
				// The current option names of the matching kind go to the presenter along with the
				// source description.
				var newDefinitionName = definitionPresenter.Show(description, isDeduct, optionNames.ToList());
				if (string.IsNullOrWhiteSpace(newDefinitionName))
				{
					skipProcessing = true;
				}
				else
				{
					result.Name = newDefinitionName;
					if (insMigrationSetting.IsDeductible == 1)
					{
						// Inserting at Count - 1 keeps the unnamed New option last. With seven
						// options, the new one goes in at index 6 and New moves to index 7.
						DeductibleOptions.Insert(DeductibleOptions.Count - 1, result);
					}
					else
					{
						MaximumOptions.Insert(MaximumOptions.Count - 1, result);
					}
				}
			}

			// True tells AssignTargetToSource to stop without recording a mapping.
			return skipProcessing;
		}
	}
}
