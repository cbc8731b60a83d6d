using System;
using System.Reflection;
using Rallato.Shared.Nondb;

namespace Rallato.Controls.TxPresenter
{
	/// <summary>
	/// One on/off setting of the case detail pane that a menu tool shows: once bound, the tool's property
	/// holds the value, so that a click on the tool changes the setting.
	/// </summary>
	public class PaneBSettingElement
	{
		private object _target;
		private PropertyInfo _property;
		private bool _value;

		public PaneBSettingElement(bool value)
		{
			_value = value;
		}

		public bool Value
		{
			get { return _property != null ? (bool)_property.GetValue(_target, null) : _value; }
			set
			{
				_value = value;
				if (_property != null)
					_property.SetValue(_target, value, null);
			}
		}

		/// <summary>Binds the setting to the named bool property of a tool (or control) and hands it the value.</summary>
		public void BindMe(object target, string propertyName)
		{
			bool value = Value;
			_target = target;
			_property = target == null ? null : target.GetType().GetProperty(propertyName);
			Value = value;
		}
	}

	public partial class PaneBSettings
	{
		private const string Section = "TxPlannerPaneB";

		public bool View_ProcedureInformation_DateEntered { get; set; }
		public bool View_ProcedureInformation_ProcedureDate { get; set; } = true;
		public bool View_ProcedureInformation_ProcedureCode { get; set; } = true;
		public bool View_ProcedureInformation_Tooth { get; set; } = true;
		public bool View_ProcedureInformation_Surface { get; set; } = true;
		public bool View_ProcedureInformation_Description { get; set; } = true;
		public bool View_ProcedureInformation_ApptDate { get; set; }
		public bool View_ProcedureInformation_ProcedureNotes { get; set; }
		public bool View_ProcedureInformation_Fee { get; set; } = true;
		public bool View_ProcedureInformation_OtherFee { get; set; }
		public bool View_ProcedureInformation_PatientPortion { get; set; } = true;
		public bool View_ProcedureInformation_PrimaryDentalInsuranceEstimate { get; set; } = true;
		public bool View_ProcedureInformation_SecondaryDentalInsuranceEstimate { get; set; } = true;
		public bool View_ProcedureInformation_PreEst { get; set; }

		public PaneBSettingElement View_UseDentalPlanMaximums_Element { get; } = new PaneBSettingElement(true);
		public PaneBSettingElement View_ViewTreatmentPlanCaseTotals_Element { get; } = new PaneBSettingElement(true);
		public PaneBSettingElement View_ViewTreatmentPlanCaseEstimatedTotals_Element { get; } = new PaneBSettingElement(true);
		public PaneBSettingElement View_ShowTreatmentPlanInsuranceHelpText_Element { get; } = new PaneBSettingElement(false);
		public PaneBSettingElement View_ProcedureInformation_ShowAppointmentInfo_Element { get; } = new PaneBSettingElement(false);
		public PaneBSettingElement View_ProcedureInformation_UsePatientFriendlyDescriptions_Element { get; } = new PaneBSettingElement(false);

		/// <summary>Reads the pane's settings from the workstation's settings file (section TxPlannerPaneB).</summary>
		public void LoadFromCustFile()
		{
			foreach (PropertyInfo property in GetType().GetProperties())
			{
				string stored = RegFuncs.GetInfString(Section, property.Name, string.Empty);
				if (stored.Length == 0)
					continue;
				if (property.PropertyType == typeof(bool))
					property.SetValue(this, stored != "0", null);
				else if (property.PropertyType == typeof(PaneBSettingElement))
					((PaneBSettingElement)property.GetValue(this, null)).Value = stored != "0";
				else if (property.PropertyType == typeof(int))
					property.SetValue(this, Convert.ToInt32(stored), null);
				else if (property.PropertyType == typeof(string))
					property.SetValue(this, stored, null);
			}
		}

		/// <summary>Writes the pane's settings to the workstation's settings file.</summary>
		public void SaveToCustFile()
		{
			foreach (PropertyInfo property in GetType().GetProperties())
			{
				object value = property.GetValue(this, null);
				if (value is PaneBSettingElement)
					value = ((PaneBSettingElement)value).Value;
				if (value is bool)
					value = (bool)value ? "1" : "0";
				RegFuncs.WriteInfString(Section, property.Name, Convert.ToString(value) ?? string.Empty);
			}
		}
	}
}
