/*
 * Holds one workstation's configuration, which is a set of setup sub-models, a description and the
 * appointment book views. Serialize saves it as XML under the common path in a WCONF folder,
 * naming the file after the machine name and the Modified ticks, and Deserialize reads such a file
 * back. WriteToReg applies each sub-model and then the views. Editing the description goes through
 * Edit, then Save or Cancel, and Save also writes the file.
 */
using Rallato.Shared.Nondb.RegModels;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using Rallato.Shared.Nondb;
using System.ComponentModel;
using System.Windows.Input;
using CalnoVan.BaseClasses;
using System.Windows;

namespace CalnoVan.Model
{
	public class WorkstationModel:INotifyPropertyChanged
	{
		/// <summary>
		/// Each sub-model starts as a fresh default instance, so a new model has every section
		/// filled. The setters below accept any value, including null.
		/// </summary>
		PracticeAppointmentSetupModel _practiceAppointmentSetup = new PracticeAppointmentSetupModel();
		AppointmentBookFlipTabSetupModel _appointmentBookFlipTabSetup = new AppointmentBookFlipTabSetupModel();
		PreferencesPrintOptionsModel _preferencesPrintOptionsSetup = new PreferencesPrintOptionsModel();
		PreferencesGeneralOptionsSetupModel _preferencesGeneralOptionsSetup = new PreferencesGeneralOptionsSetupModel();
		LedgerColorsSetupModel _ledgerColorsSetup = new LedgerColorsSetupModel();
		LedgerDirectProcessingOptionsSetupModel _ledgerDirectProcessingOptionsSetup = new LedgerDirectProcessingOptionsSetupModel();
		LedgerFastCheckoutSettingsModel _ledgerFastCheckoutSettings = new LedgerFastCheckoutSettingsModel();
		LedgerInsurancePaymentSetupModel _ledgerInsurancePaymentSetup = new LedgerInsurancePaymentSetupModel();
		LedgerAllocationOptionsSetupModel _ledgerPrePaymentOptionsSetup = new LedgerAllocationOptionsSetupModel();
		PracticeDefaultsSetupModel _practiceDefaultsOptionsSetup = new PracticeDefaultsSetupModel();
		/// <summary>
		/// The default is the construction time, and XML reading replaces it with the saved value.
		/// It forms part of the file name and is the Sort key for other machines.
		/// </summary>
		public DateTime Modified { get; set; } = DateTime.Now;
		public PracticeAppointmentSetupModel PracticeAppointmentSetup { 
			get
			{
				return _practiceAppointmentSetup;
			}
			set
			{
				this._practiceAppointmentSetup = value;
			}
		}

		public AppointmentBookFlipTabSetupModel AppointmentBookFlipTabSetup
		{
			get
			{
				return _appointmentBookFlipTabSetup;
			}
			set
			{
				this._appointmentBookFlipTabSetup = value;
			}
		}

		public PreferencesPrintOptionsModel PreferencesPrintOptionsSetup
		{
			get
			{
				return _preferencesPrintOptionsSetup;
			}
			set
			{
				this._preferencesPrintOptionsSetup = value;
			}
		}


		public PreferencesGeneralOptionsSetupModel PreferencesGeneralOptionsSetup
		{
			get
			{
				return _preferencesGeneralOptionsSetup;
			}
			set
			{
				this._preferencesGeneralOptionsSetup = value;
			}
		}

		public LedgerColorsSetupModel LedgerColorsSetup
		{
			get
			{
				return _ledgerColorsSetup;
			}
			set
			{
				this._ledgerColorsSetup = value;
			}
		}

		public LedgerFastCheckoutSettingsModel LedgerFastCheckoutSettings
		{
			get
			{
				return _ledgerFastCheckoutSettings;
			}
			set
			{
				this._ledgerFastCheckoutSettings = value;
			}
		}

		public LedgerDirectProcessingOptionsSetupModel LedgerDirectProcessingOptionsSetup
		{
			get
			{
				return _ledgerDirectProcessingOptionsSetup;
			}
			set
			{
				this._ledgerDirectProcessingOptionsSetup = value;
			}
		}
		
		public LedgerInsurancePaymentSetupModel LedgerInsurancePaymentSetup
		{
			get
			{
				return _ledgerInsurancePaymentSetup;
			}
			set
			{
				this._ledgerInsurancePaymentSetup = value;
			}
		}
		
		public LedgerAllocationOptionsSetupModel LedgerAllocationOptionsSetup
		{
			get
			{
				return _ledgerPrePaymentOptionsSetup;
			}
			set
			{
				this._ledgerPrePaymentOptionsSetup = value;
			}
		}
		
		public PracticeDefaultsSetupModel PracticeDefaultsOptionsSetup
		{
			get
			{
				return _practiceDefaultsOptionsSetup;
			}
			set
			{
				this._practiceDefaultsOptionsSetup = value;
			}
		}
		
		/// <summary>
		/// This stays null until SetViewsList runs or the XML is read. It must be set before
		/// WriteToReg is called, because WriteViewsToReg walks it.
		/// </summary>
		public List<AppointmentBookViewModel> ListOfViews { get; set; }
		string _description;
		public string Description
		{
			get
			{
				return this._description;
			}
			set
			{
				_description = value;
				RaisePropertyChanged("Description");
			}
		}
		/// <summary>
		/// Holds the text as it was before editing, so that CancelDescription can restore it. Being
		/// private, XmlSerializer does not write it to the file.
		/// </summary>
		string oldDescription { get; set; }

		bool _descriptionBoxEnabled;
		[XmlIgnore]
		public bool DescriptionBoxEnabled
		{
			get
			{
				return this._descriptionBoxEnabled;
			}
			set
			{
				_descriptionBoxEnabled = value;
				// The two button visibilities are derived from this flag, so bound buttons are
				// told to refresh too.
				RaisePropertyChanged("DescriptionBoxEnabled");
				RaisePropertyChanged("EditButtonVisible");
				RaisePropertyChanged("SaveButtonVisible");
			}
		}

		#region edit description

		public ICommand EditDescriptionCommand
		{
			get
			{
				// Each read returns a new command object that calls the method below.
				return new RelayCommand(() => { EditDescription(); });
			}
		}

		public ICommand SaveDescriptionCommand
		{
			get
			{
				return new RelayCommand(() => { SaveDescription(); });
			}
		}

		public ICommand CancelDescriptionCommand
		{
			get
			{
				return new RelayCommand(() => { CancelDescription(); });
			}
		}

		public void EditDescription()
		{
			oldDescription = Description;
			DescriptionBoxEnabled = true;
		}
		public void CancelDescription()
		{
			// The guard stops a Cancel with no Edit before it from replacing the text with an old
			// or null saved value.
			if (DescriptionBoxEnabled == true)
			{
				Description = oldDescription;
				DescriptionBoxEnabled = false;
			}
		}

		public void SaveDescription()
		{
			// Modified is not changed here, so saving the same machine's model again overwrites
			// the same file.
			DescriptionBoxEnabled = false;
			Serialize();
		}

		[XmlIgnore]
		public Visibility EditButtonVisible
		{
			get
			{
				if (DescriptionBoxEnabled == false)
					return Visibility.Visible;
				else
					return Visibility.Collapsed;
			}
		}

		[XmlIgnore]
		public Visibility SaveButtonVisible
		{
			get
			{
				if (DescriptionBoxEnabled == false)
					return Visibility.Collapsed;
				else
					return Visibility.Visible;
			}
		}
		#endregion
		public string MachineName { get; set; }
		public long Sort
		{
			get
			{
				// The current machine's entry gets the largest possible key and every other
				// machine gets its Modified ticks. Sorting by this key puts the local entry beyond
				// any timestamp.
				if (MachineName == Environment.MachineName)
					return Int64.MaxValue;
				return Modified.Ticks;
			}
		}

		[XmlIgnore]
		public bool IsLast
		{
			get; set;
		}
		public void WriteToReg()
		{
			_practiceAppointmentSetup.WriteToReg();
			_appointmentBookFlipTabSetup.WriteToReg();
			_preferencesPrintOptionsSetup.WriteToReg();
			_preferencesGeneralOptionsSetup.WriteToReg();
			_ledgerColorsSetup.WriteToReg();
			_ledgerFastCheckoutSettings.WriteToReg();
			_ledgerInsurancePaymentSetup.WriteToReg();
			_ledgerDirectProcessingOptionsSetup.WriteToReg();
			// These two sections use Write and Apply instead of WriteToReg.
			_practiceDefaultsOptionsSetup.Write();
			_ledgerPrePaymentOptionsSetup.Apply();
			WriteViewsToReg();
		}

		/// <summary>
		/// Write workstation configuration models in .xml file.
		/// </summary>
		public void Serialize()
		{
			// A model with no machine name is claimed by the machine that saves it.
			if (string.IsNullOrEmpty(MachineName))
				MachineName = Environment.MachineName;
			// Views are read again just before saving so this machine's file holds the current view
			// setup for all twelve views; another machine's entry keeps its own views.
			if (MachineName == Environment.MachineName)
				SetViewsList();
			// The name is the machine name joined straight to the ticks with no separator. For
			// example, "WS1" with ticks 1234 gives "WS11234.xml" in CommonPath\WCONF.
			string fileName = System.IO.Path.Combine(RegFuncs.GetAppSettingsString("General", "CommonPath", ""), @"WCONF", MachineName + Modified.Ticks.ToString() + ".xml");
			// GetDirectoryName can return null for a root path, so the full name is used instead.
			// CreateDirectory does nothing if the folder already exists.
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(fileName) ?? fileName);
			TextWriter WriteFileStream = new StreamWriter(fileName);
			XmlSerializer serializer = new XmlSerializer(typeof(WorkstationModel));
			serializer.Serialize(WriteFileStream, this);
			WriteFileStream.Close();
		}

		/// <summary>
		/// Read workstation configuration models from .xml file.
		/// </summary>
		public static WorkstationModel Deserialize(string fileName)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(WorkstationModel));
			// FileMode.Open throws if the file is missing.
			FileStream ReadFileStream = new FileStream(fileName, FileMode.Open);
			System.Xml.XmlReader reader = System.Xml.XmlReader.Create(ReadFileStream);
			WorkstationModel model=null;
			try
			{
				model = (WorkstationModel)serializer.Deserialize(reader);
			}
			catch(InvalidOperationException) { }//Ignore eamply or broken files
			ReadFileStream.Close();
			return model;
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Subclasses can override this to react to changes or to change how they are raised.
		/// </summary>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, e);
		}

		#endregion

		private void SetViewsList()
		{
			// Builds a fresh view model for each of the view numbers 1 through 12.
			ListOfViews = new List<AppointmentBookViewModel>() { new AppointmentBookViewModel(1), new AppointmentBookViewModel(2), new AppointmentBookViewModel(3), new AppointmentBookViewModel(4), new AppointmentBookViewModel(5), new AppointmentBookViewModel(6), new AppointmentBookViewModel(7), new AppointmentBookViewModel(8), new AppointmentBookViewModel(9), new AppointmentBookViewModel(10), new AppointmentBookViewModel(11), new AppointmentBookViewModel(12) };
		}

		private void WriteViewsToReg()
		{
			foreach (var view in ListOfViews)
			{
				// A view with no selected days is deleted from storage rather than written.
				if (string.IsNullOrEmpty(view.SelectDays))
					view.DeleteFromReg();
				else
					view.WriteToReg();
			}
		}

	}
}
