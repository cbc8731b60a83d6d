/*
 * A WinForms user control that hosts an Infragistics explorer bar with six groups: a treatment
 * case tree and five sub-panels, each wrapped in a SubControlWrapper. Setting SelectedPatient
 * moves the patient change subscription to the new patient and gives the tree that patient's
 * treatment cases. It also installs a callback that builds consent text for each procedure, hands
 * the patient to three wrappers and forces a refresh. When the selection in the tree changes,
 * CurrentCase is updated, the wrappers get the case if it changed, and the change is raised
 * outward through AfterSelection_ChangedHandler. A separate method bulk-sets pre-authorization
 * statuses on the selected procedure nodes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;

using POAssist = Rallato.POAssist;
using TxCasePresntersDb = Rallato.Controls.TxPresenter;

namespace Rallato.Controls.Tx
{
	public class TxExplorerBar : System.Windows.Forms.UserControl, ITxExplorerBar
	{
		/// <summary>
		/// Patient whose InfoChangedEvent this control is subscribed to. The SelectedPatient setter
		/// keeps at most this one subscription.
		/// </summary>
		private Rallato.POAssist.Patient m_selectedPatient;
		/// <summary>
		/// Case last reported by the tree, or null after a changePatient notification.
		/// </summary>
		private Rallato.POAssist.Progress.TxCases.TxCase m_currentCase;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public POAssist.Progress.TxCases.TxCase CurrentCase
		{
			get{return m_currentCase;}
			// Only stores the value. Nothing is notified and no wrapper is updated here, so
			// callers push the case to the wrappers themselves.
			set
			{
				if(m_currentCase != value)
				{
					m_currentCase = value;
				}
			}
		}

		/// <summary>
		/// Raised after every selection change in the case tree, carrying the selected nodes and
		/// whether the selected case itself changed.
		/// </summary>
		public event AfterSelection_Changed AfterSelection_ChangedHandler;
	
		#region UI Component Definitions

		private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar ultraExplorerBar1;
		private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
		private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl4;
		private Rallato.Controls.TxPresenter.TxCaseSetup txCaseSetup1;
		private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl6;
		private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl2;
		private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl3;
		/// <summary>
		/// Each wrapper hosts the sub-control kind assigned through WrappedCtrlType in
		/// InitializeComponent.
		/// </summary>
		private SubControlWrapper txInsuranceCoverageWrapper;
		private SubControlWrapper txSupportingInfoWrapper;
		private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl5;
		private SubControlWrapper txCasePresentationSetupWrapper;
		private SubControlWrapper txCaseStatusWrapper;
        private SubControlWrapper txSettingsWrapper;
		private System.ComponentModel.Container components;

		#endregion

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public POAssist.Patient SelectedPatient
		{
			// Assigning the same patient again does nothing. Otherwise the old handler is removed
			// before the new one is added, so repeated switches never stack subscriptions.
			set
			{
				if(m_selectedPatient != value)
				{
					if(m_selectedPatient != null)
					{
						m_selectedPatient.InfoChangedEvent -= new POAssist.InfoChanged (Patient_InfoChangedEvent);
					}

					if(value != null)
					{
						value.InfoChangedEvent += new POAssist.InfoChanged (Patient_InfoChangedEvent);
					}
					m_selectedPatient = value;
					if (value == null)
					{
						// The callback is detached from the case collection before the tree lets
						// go of it.
						txCaseSetup1.TreatmentCases.CaseInfoOverrideDelegate = null;
						txCaseSetup1.TreatmentCases = null;
					}
					else
					{
						// The tree receives the new collection first, and the consent text
						// callback is then attached to that same collection.
						txCaseSetup1.TreatmentCases = value.Progress.TreatmentCases;
						txCaseSetup1.TreatmentCases.CaseInfoOverrideDelegate = new POAssist.Progress.TxCases.GenerateCaseInfoString(GetConsentCaseInfoString);
					}
					txSupportingInfoWrapper.SetPatient(value);
					txInsuranceCoverageWrapper.SetPatient(value);
					txCasePresentationSetupWrapper.SetPatient(value);

					// A PaymentChanged notification is synthesized so the wrappers refresh at
					// once. Because it is not changePatient, CurrentCase is left as it is.
					if(value != null)
						this.Patient_InfoChangedEvent(m_selectedPatient,new POAssist.POAEventArgs(POAssist.EInfoChangedReason.PaymentChanged));
				}
			}
			get
			{
				return m_selectedPatient;
			}
		}

		/// <summary>
		/// Builds one CRLF-terminated line for each non-extracted procedure in the case's
		/// FilteredProcedures, appending only the fields that ConsentProcedureInfoOptions includes.
		/// For tooth "14" and surface "MO, " with only Fee enabled, a line reads "code:description
		/// [14 MO]; Fee: $120.00".
		/// </summary>
		private string GetConsentCaseInfoString(POAssist.Progress.TxCases.TxCase txCase)
		{
			int nPatientId = txCase.TreamentCases.Progress.Patient.PatientId;
			// Zero means no guestimate option flags are passed to the estimator.
			InsEstimator.GuesEnums.GuestimateOptions nGuestimateOptions = 0;		
			// Built once per call for this patient and case, then reused for every procedure.
			InsEstimator.IInsuranceEstimator oEstimator = new InsEstimator.EstimateHelper(nPatientId,txCase.CaseId,nGuestimateOptions);
			
			POAssist.Progress.TxCases.ConsentProcedureInfoOptions oConsentItemOptions = POAssist.Progress.TxCases.ConsentProcedureInfoOptions.TheInstance;

			string strRetValue= string.Empty;
			// Used with TrimEnd, so trailing commas and spaces are removed from the surface: "MO,
			// " becomes "MO".
			char[] seperator = new char[2]{',',' '};

			// A fixed en-US culture with user overrides disabled makes every "C" amount format
			// with a dollar sign, whatever the machine's culture is.
			System.Globalization.NumberFormatInfo currency 
				= new System.Globalization.CultureInfo("en-US", false).NumberFormat;

			foreach(POAssist.Progress.Items.IProgressItemContainer itemContainer in txCase.FilteredProcedures)
			{
				// The cast assumes every filtered item is a ProcedureContainer; any other type
				// throws InvalidCastException.
				POAssist.Progress.Items.ProcedureContainer proc = (POAssist.Progress.Items.ProcedureContainer)itemContainer;
				if (proc.ChartStatus != Rallato.Common.Progress.EChartStatus.Extracted)
				{
					string surface;
					// An empty tooth string is shown as "Mouth" in place of tooth and surface.
					if(proc.ToothString.Length == 0)
						surface = "Mouth";
					else
						surface = proc.ToothString + " " + proc.Surface.TrimEnd(seperator);
					strRetValue += string.Format("{0}:{1} [{2}]",proc.AdaCode,proc.Description,surface);

					if (oConsentItemOptions.IsInfoIncluded(POAssist.Progress.TxCases.ConsentProcedureInfoOptions.EProcInfoOption.EntryDate))
						strRetValue += "; Entry Date: " + proc.CreateDate.ToShortDateString(); 
					if (oConsentItemOptions.IsInfoIncluded(POAssist.Progress.TxCases.ConsentProcedureInfoOptions.EProcInfoOption.Date))
						strRetValue += "; Date: " + proc.Date.ToShortDateString(); 
					if (oConsentItemOptions.IsInfoIncluded(POAssist.Progress.TxCases.ConsentProcedureInfoOptions.EProcInfoOption.Visit))
						strRetValue += ";Visit: " + proc.TxCaseVistNumber;
					if (oConsentItemOptions.IsInfoIncluded(POAssist.Progress.TxCases.ConsentProcedureInfoOptions.EProcInfoOption.Provider))
						strRetValue += "; Provider: " + proc.ProviderId;
					if (oConsentItemOptions.IsInfoIncluded(POAssist.Progress.TxCases.ConsentProcedureInfoOptions.EProcInfoOption.Fee))
						strRetValue += "; Fee: " + proc.Amount.ToString("C", currency);
					if (oConsentItemOptions.IsInfoIncluded(POAssist.Progress.TxCases.ConsentProcedureInfoOptions.EProcInfoOption.OtherFee))
					{
						// An id of 0 leaves the Other Fee entry out completely.
						int nFeeSchedId = TxCasePresntersDb.TxCaseHelper.PaneBSettingOptions.FeeScheduleId;
						if (nFeeSchedId != 0)
						{
							// Only load the amount on the fee schedule	
							Rallato.Persist.EntityCollection<Rallato.PORep.Finance.FeeschedRecord> oFeeSchedRows = Rallato.PORep.Finance.FeeschedRecord.LoadByCodeIdAndSchedId(proc.ProcedureCodeId, nFeeSchedId);
							decimal nMonetaryValue = decimal.Zero;	
							// If no fee schedule row matches, the amount shows as $0.00; otherwise
							// the first row's amount is used.
							if (oFeeSchedRows != null && oFeeSchedRows.Count > 0)
								nMonetaryValue = oFeeSchedRows[0].Amount;
							
							strRetValue += "; Other Fee " + TxCasePresntersDb.TxCaseHelper.PaneBSettingOptions.FeeScheduleName
										+ ": " + nMonetaryValue.ToString("C",currency);
						}
					}

					// The estimator is queried only when at least one of the three estimate fields
					// is requested.
					if (oConsentItemOptions.IsInfoIncluded(POAssist.Progress.TxCases.ConsentProcedureInfoOptions.EProcInfoOption.STPortion)
						|| oConsentItemOptions.IsInfoIncluded(POAssist.Progress.TxCases.ConsentProcedureInfoOptions.EProcInfoOption.PrimInsEst)
						|| oConsentItemOptions.IsInfoIncluded(POAssist.Progress.TxCases.ConsentProcedureInfoOptions.EProcInfoOption.SecondInsEst))
					 {
					 		InsEstimator.ProcedureEstData thisProcEstData = oEstimator.GetProcedureEstData(proc.ProcedureId);

							decimal nPriInsEst = decimal.Zero;
							decimal nSecInsEst =  decimal.Zero;
							
							// Use values wothout considering the tooth ins due to no method to determine
							//	if the provided amounts includes tooth ins or not.
							if (!oEstimator.UseDentalPlanMaximums)
							{
								nPriInsEst = thisProcEstData.GetInsuranceEstimateWOutMax(Rallato.Common.Insurance.EInsurancePosition.Primary);
								nSecInsEst = thisProcEstData.GetInsuranceEstimateWOutMax(Rallato.Common.Insurance.EInsurancePosition.Secondary);
							}
							else
							{
								nPriInsEst = thisProcEstData.GetInsuranceEstimate(Rallato.Common.Insurance.EInsurancePosition.Primary);
								nSecInsEst = thisProcEstData.GetInsuranceEstimate(Rallato.Common.Insurance.EInsurancePosition.Secondary);
							}

							// Only allow custom part if a primary insurance exist
							decimal nPatPortion = decimal.Zero;
							// With primary insurance the estimator's PatPortion is used. Without
							// it, the portion is the fee minus both estimates: fee 100, primary 60
							// and secondary 50 gives -10, which the check below raises to 0.
							if (oEstimator.HasPrimaryInsurance())
							{
								// This amount may be custom.  Estimator always get actual amount
								nPatPortion = thisProcEstData.PatPortion;
							}
							else
							{

								// Otherwise compute it from the fee and the estimates.
								nPatPortion = proc.Amount - nPriInsEst - nSecInsEst;
							}
							if ( nPatPortion < decimal.Zero)
								nPatPortion = decimal.Zero;

					 		if (oConsentItemOptions.IsInfoIncluded(POAssist.Progress.TxCases.ConsentProcedureInfoOptions.EProcInfoOption.STPortion))
								strRetValue += "; Patient Portion: " + nPatPortion.ToString("C",currency);
							if (oConsentItemOptions.IsInfoIncluded(POAssist.Progress.TxCases.ConsentProcedureInfoOptions.EProcInfoOption.PrimInsEst))
								strRetValue += "; Primary Insurance Estimate: " + nPriInsEst.ToString("C",currency);
							if (oConsentItemOptions.IsInfoIncluded(POAssist.Progress.TxCases.ConsentProcedureInfoOptions.EProcInfoOption.SecondInsEst))
								strRetValue += "; Secondary Insurance Estimate: " + nSecInsEst.ToString("C",currency);						

						}

					// If no procedure qualifies, the result stays an empty string.
					strRetValue += "\r\n";
				}
			}
			return strRetValue;
		}

		/// <summary>
		/// Creation is timed between StartTimer and StopTimer. Handlers are wired only after
		/// InitializeComponent, because txCaseSetup1 and the wrappers do not exist before it runs.
		/// </summary>
		public TxExplorerBar()
		{
			Pelnero.Tracing.ZennoNo.StartTimer("TxExplorerBar-Creation");
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			txCaseSetup1.After_SelectionChangedHandler += new TxCasePresntersDb.After_SelectionChanged(txCaseSetup1_After_SelectionChangedHandler);
			// Changes made in the supporting info panel refresh the consent details of the tree's
			// active node.
			txSupportingInfoWrapper.SubControlDataModified += new SubControlWrapper.SubControlInfoChangedHandler(EConsentControl_ConsentsModified);
			
			// Groups[0] is the Treatment Plan Case Setup group, so the control opens on the case
			// tree.
			ultraExplorerBar1.ActiveGroup = ultraExplorerBar1.Groups[0];
			ultraExplorerBar1.CreationFilter = new RallatoExplorerBarCreationFilter();
			Pelnero.Tracing.ZennoNo.StopTimer("Time spent creating TxExplorerBar");
		}

		private void EConsentControl_ConsentsModified(object sender, SubControlInfoChangeEventArgs SubControlInfoChangeEventArgs)
		{
			txCaseSetup1.RefreshActiveNodeConsentInfo();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TxExplorerBar));
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
			ultraExplorerBarContainerControl1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
			txCaseSetup1 = new Rallato.Controls.TxPresenter.TxCaseSetup();
			ultraExplorerBarContainerControl2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
			txInsuranceCoverageWrapper = new SubControlWrapper();
			ultraExplorerBarContainerControl3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
			txSupportingInfoWrapper = new SubControlWrapper();
			ultraExplorerBarContainerControl4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
			txCaseStatusWrapper = new SubControlWrapper();
			ultraExplorerBarContainerControl5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
			txCasePresentationSetupWrapper = new SubControlWrapper();
			ultraExplorerBarContainerControl6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
			txSettingsWrapper = new SubControlWrapper();
			ultraExplorerBar1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
			ultraExplorerBarContainerControl1.SuspendLayout();
			ultraExplorerBarContainerControl2.SuspendLayout();
			ultraExplorerBarContainerControl3.SuspendLayout();
			ultraExplorerBarContainerControl4.SuspendLayout();
			ultraExplorerBarContainerControl5.SuspendLayout();
			ultraExplorerBarContainerControl6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)ultraExplorerBar1).BeginInit();
			ultraExplorerBar1.SuspendLayout();
			SuspendLayout();
			ultraExplorerBarContainerControl1.Controls.Add(txCaseSetup1);
			ultraExplorerBarContainerControl1.Location = new Point(1, 27);
			ultraExplorerBarContainerControl1.Name = "ultraExplorerBarContainerControl1";
			ultraExplorerBarContainerControl1.Size = new Size(566, 549);
			ultraExplorerBarContainerControl1.TabIndex = 0;
			txCaseSetup1.Dock = DockStyle.Fill;
			txCaseSetup1.Location = new Point(0, 0);
			txCaseSetup1.Name = "txCaseSetup1";
			txCaseSetup1.Size = new Size(566, 549);
			txCaseSetup1.TabIndex = 0;
			ultraExplorerBarContainerControl2.Controls.Add(txInsuranceCoverageWrapper);
			ultraExplorerBarContainerControl2.Location = new Point(-10000, -10000);
			ultraExplorerBarContainerControl2.Name = "ultraExplorerBarContainerControl2";
			ultraExplorerBarContainerControl2.Size = new Size(543, 150);
			ultraExplorerBarContainerControl2.TabIndex = 7;
			ultraExplorerBarContainerControl2.Visible = false;
			txInsuranceCoverageWrapper.Dock = DockStyle.Fill;
			txInsuranceCoverageWrapper.Location = new Point(0, 0);
			txInsuranceCoverageWrapper.Name = "txInsuranceCoverageWrapper";
			txInsuranceCoverageWrapper.Size = new Size(543, 150);
			txInsuranceCoverageWrapper.TabIndex = 0;
			txInsuranceCoverageWrapper.WrappedCtrlType = SubControlWrapper.TxSubControlType.TxInsuranceCoverage;
			ultraExplorerBarContainerControl3.Controls.Add(txSupportingInfoWrapper);
			ultraExplorerBarContainerControl3.Location = new Point(-10000, -10000);
			ultraExplorerBarContainerControl3.Name = "ultraExplorerBarContainerControl3";
			ultraExplorerBarContainerControl3.Size = new Size(560, 565);
			ultraExplorerBarContainerControl3.TabIndex = 8;
			ultraExplorerBarContainerControl3.Visible = false;
			txSupportingInfoWrapper.Dock = DockStyle.Fill;
			txSupportingInfoWrapper.Location = new Point(0, 0);
			txSupportingInfoWrapper.Name = "txSupportingInfoWrapper";
			txSupportingInfoWrapper.Size = new Size(560, 565);
			txSupportingInfoWrapper.TabIndex = 0;
			txSupportingInfoWrapper.WrappedCtrlType = SubControlWrapper.TxSubControlType.TxSupportingInfo;
			ultraExplorerBarContainerControl4.Controls.Add(txCaseStatusWrapper);
			ultraExplorerBarContainerControl4.Location = new Point(-10000, -10000);
			ultraExplorerBarContainerControl4.Name = "ultraExplorerBarContainerControl4";
			ultraExplorerBarContainerControl4.Size = new Size(543, 150);
			ultraExplorerBarContainerControl4.TabIndex = 3;
			ultraExplorerBarContainerControl4.Visible = false;
			txCaseStatusWrapper.Dock = DockStyle.Fill;
			txCaseStatusWrapper.Location = new Point(0, 0);
			txCaseStatusWrapper.Name = "txCaseStatusWrapper";
			txCaseStatusWrapper.Size = new Size(543, 150);
			txCaseStatusWrapper.TabIndex = 0;
			txCaseStatusWrapper.WrappedCtrlType = SubControlWrapper.TxSubControlType.TxCaseStatus;
			ultraExplorerBarContainerControl5.Controls.Add(txCasePresentationSetupWrapper);
			ultraExplorerBarContainerControl5.Location = new Point(-10000, -10000);
			ultraExplorerBarContainerControl5.Name = "ultraExplorerBarContainerControl5";
			ultraExplorerBarContainerControl5.Size = new Size(543, 150);
			ultraExplorerBarContainerControl5.TabIndex = 9;
			ultraExplorerBarContainerControl5.Visible = false;
			txCasePresentationSetupWrapper.Dock = DockStyle.Fill;
			txCasePresentationSetupWrapper.Location = new Point(0, 0);
			txCasePresentationSetupWrapper.Name = "txCasePresentationSetupWrapper";
			txCasePresentationSetupWrapper.Size = new Size(543, 150);
			txCasePresentationSetupWrapper.TabIndex = 0;
			txCasePresentationSetupWrapper.WrappedCtrlType = SubControlWrapper.TxSubControlType.CasePresentationSetup;
			ultraExplorerBarContainerControl6.Controls.Add(txSettingsWrapper);
			ultraExplorerBarContainerControl6.Location = new Point(-10000, -10000);
			ultraExplorerBarContainerControl6.Name = "ultraExplorerBarContainerControl6";
			ultraExplorerBarContainerControl6.Size = new Size(566, 539);
			ultraExplorerBarContainerControl6.TabIndex = 5;
			ultraExplorerBarContainerControl6.Visible = false;
			txSettingsWrapper.Dock = DockStyle.Fill;
			txSettingsWrapper.Location = new Point(0, 0);
			txSettingsWrapper.Name = "txSettingsWrapper";
			txSettingsWrapper.Size = new Size(566, 539);
			txSettingsWrapper.TabIndex = 0;
			txSettingsWrapper.WrappedCtrlType = SubControlWrapper.TxSubControlType.TxSettings;
			appearance1.BackColor = SystemColors.Control;
			appearance1.BackColor2 = SystemColors.ControlLight;
			appearance1.BorderColor = SystemColors.ButtonHighlight;
			ultraExplorerBar1.Appearance = appearance1;
			ultraExplorerBar1.Controls.Add(ultraExplorerBarContainerControl1);
			ultraExplorerBar1.Controls.Add(ultraExplorerBarContainerControl4);
			ultraExplorerBar1.Controls.Add(ultraExplorerBarContainerControl6);
			ultraExplorerBar1.Controls.Add(ultraExplorerBarContainerControl2);
			ultraExplorerBar1.Controls.Add(ultraExplorerBarContainerControl3);
			ultraExplorerBar1.Controls.Add(ultraExplorerBarContainerControl5);
			ultraExplorerBar1.Dock = DockStyle.Fill;
			ultraExplorerBarGroup1.Container = ultraExplorerBarContainerControl1;
			appearance17.Image = resources.GetObject("appearance1.Image");
			ultraExplorerBarGroup1.Settings.AppearancesSmall.HeaderAppearance = appearance17;
			ultraExplorerBarGroup1.Text = "Treatment Plan Case Setup";
			ultraExplorerBarGroup2.Container = ultraExplorerBarContainerControl2;
			appearance18.Image = resources.GetObject("appearance2.Image");
			ultraExplorerBarGroup2.Settings.AppearancesSmall.HeaderAppearance = appearance18;
			ultraExplorerBarGroup2.Settings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
			ultraExplorerBarGroup2.Text = "Insurance/Case Amounts";
			ultraExplorerBarGroup3.Container = ultraExplorerBarContainerControl3;
			appearance19.Image = resources.GetObject("appearance3.Image");
			ultraExplorerBarGroup3.Settings.AppearancesSmall.HeaderAppearance = appearance19;
			ultraExplorerBarGroup3.Settings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
			ultraExplorerBarGroup3.Text = "Supporting Information";
			ultraExplorerBarGroup4.Container = ultraExplorerBarContainerControl4;
			appearance20.Image = resources.GetObject("appearance4.Image");
			ultraExplorerBarGroup4.Settings.AppearancesSmall.HeaderAppearance = appearance20;
			ultraExplorerBarGroup4.Text = "Case Status History";
			ultraExplorerBarGroup5.Container = ultraExplorerBarContainerControl5;
			appearance21.Image = resources.GetObject("appearance5.Image");
			ultraExplorerBarGroup5.ItemSettings.AppearancesLarge.ActiveAppearance = appearance21;
			appearance22.Image = resources.GetObject("appearance6.Image");
			ultraExplorerBarGroup5.ItemSettings.AppearancesSmall.Appearance = appearance22;
			appearance23.Image = resources.GetObject("appearance7.Image");
			ultraExplorerBarGroup5.Settings.AppearancesLarge.HeaderAppearance = appearance23;
			appearance24.Image = resources.GetObject("appearance8.Image");
			ultraExplorerBarGroup5.Settings.AppearancesSmall.HeaderAppearance = appearance24;
			ultraExplorerBarGroup5.Settings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
			ultraExplorerBarGroup5.Text = "Case Presentation Setup";
			ultraExplorerBarGroup6.Container = ultraExplorerBarContainerControl6;
			appearance25.Image = resources.GetObject("appearance9.Image");
			ultraExplorerBarGroup6.Settings.AppearancesSmall.HeaderAppearance = appearance25;
			ultraExplorerBarGroup6.Text = "Settings";
			ultraExplorerBar1.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] { ultraExplorerBarGroup1, ultraExplorerBarGroup2, ultraExplorerBarGroup3, ultraExplorerBarGroup4, ultraExplorerBarGroup5, ultraExplorerBarGroup6 });
			appearance26.BackColor = SystemColors.Control;
			appearance26.BackGradientStyle = GradientStyle.None;
			ultraExplorerBar1.GroupSettings.AppearancesSmall.Appearance = appearance26;
			appearance27.BackColor = SystemColors.Control;
			ultraExplorerBar1.GroupSettings.AppearancesSmall.HeaderAppearance = appearance27;
			ultraExplorerBar1.GroupSettings.ItemAreaInnerMargins.Bottom = 1;
			ultraExplorerBar1.GroupSettings.ItemAreaInnerMargins.Top = 1;
			ultraExplorerBar1.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
			appearance28.BackColor = SystemColors.Control;
			ultraExplorerBar1.ItemSettings.AppearancesSmall.Appearance = appearance28;
			ultraExplorerBar1.Location = new Point(0, 0);
			ultraExplorerBar1.Name = "ultraExplorerBar1";
			ultraExplorerBar1.NavigationAllowGroupReorder = false;
			appearance29.BackColor = SystemColors.ButtonFace;
			appearance29.BackColor2 = SystemColors.ControlLightLight;
			ultraExplorerBar1.NavigationOverflowButtonAreaAppearance = appearance29;
			appearance30.BackColor = SystemColors.ActiveBorder;
			ultraExplorerBar1.NavigationSplitterAppearance = appearance30;
			ultraExplorerBar1.ShowDefaultContextMenu = false;
			ultraExplorerBar1.Size = new Size(568, 760);
			ultraExplorerBar1.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.OutlookNavigationPane;
			ultraExplorerBar1.TabIndex = 0;
			ultraExplorerBar1.UseLargeGroupHeaderImages = DefaultableBoolean.False;
			ultraExplorerBar1.ViewStyle = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarViewStyle.Office2007;
			ultraExplorerBar1.GroupClick += new Infragistics.Win.UltraWinExplorerBar.GroupClickEventHandler(ultraExplorerBar1_GroupClick);
			Controls.Add(ultraExplorerBar1);
			Name = "TxExplorerBar";
			Size = new Size(568, 760);
			ultraExplorerBarContainerControl1.ResumeLayout(false);
			ultraExplorerBarContainerControl2.ResumeLayout(false);
			ultraExplorerBarContainerControl3.ResumeLayout(false);
			ultraExplorerBarContainerControl4.ResumeLayout(false);
			ultraExplorerBarContainerControl5.ResumeLayout(false);
			ultraExplorerBarContainerControl6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)ultraExplorerBar1).EndInit();
			ultraExplorerBar1.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// On changePatient the current case is cleared and null is pushed to four wrappers. For
		/// every reason, four wrappers then refresh their data; the presentation setup wrapper is
		/// not among them. Suspending layout keeps these updates from relaying out the control
		/// several times.
		/// </summary>
		private void Patient_InfoChangedEvent(object changedObject, POAssist.POAEventArgs e)
		{
			this.SuspendLayout();
			if(e.Reason == POAssist.EInfoChangedReason.changePatient)
			{
				this.CurrentCase = null;
				txCaseStatusWrapper.SetCase(this.CurrentCase);
				txSupportingInfoWrapper.SetCase(this.CurrentCase);
				txInsuranceCoverageWrapper.SetCase(this.CurrentCase);
				txCasePresentationSetupWrapper.SetCase(this.CurrentCase);
			}

			txInsuranceCoverageWrapper.DataRefresh();
			txSupportingInfoWrapper.DataRefresh();
			txCaseStatusWrapper.DataRefresh();
            txSettingsWrapper.DataRefresh();
			this.ResumeLayout();
		}

		/// <summary>
		/// Changes the pre-authorization status of every selected procedure node under a single
		/// suspension of item events. If nothing is selected, it does nothing.
		/// </summary>
		public void SetSelectedPreAuthStatuses(Rallato.Common.Progress.EPreAuthStatus setStatus)
		{
			ICollection cic = this.txCaseSetup1.SelectedNodes;
			if(cic.Count > 0)
			{
				try
				{
					this.SelectedPatient.Progress.Items.SuspendEvents();
					POAssist.Progress.Items.ProcedureContainer proc;
					foreach(TxCasePresntersDb.RallatoNode node in cic)
					{
						// Selected nodes that are not procedure nodes are skipped.
						if (node is TxCasePresntersDb.RallatoProcNode)
						{
							proc = (node as TxCasePresntersDb.RallatoProcNode).Procedure;
							// A procedure is changed only when both its primary and secondary
							// status are Unset or Needed. Any other value skips it, with one
							// message box for each skipped procedure, while the other selected
							// procedures still get updated.
							if((proc.PreAuthStatus != Rallato.Common.Progress.EPreAuthStatus.Unset &&
								proc.PreAuthStatus != Rallato.Common.Progress.EPreAuthStatus.Needed)
								||
								(proc.SecPreAuthStatus != Rallato.Common.Progress.EPreAuthStatus.Unset &&
								proc.SecPreAuthStatus != Rallato.Common.Progress.EPreAuthStatus.Needed))
							{
								MessageBox.Show("Cannot set or clear pre-treatment estimates on procedures that have a pre-treatment estimate claim in the Ledger or a manual override.",
									"PELNERO Treatment Planner",MessageBoxButtons.OK);
							}
							else
							{
								// Forced override.  Reset bits then store in first 3 bits
								if (setStatus == Rallato.Common.Progress.EPreAuthStatus.Unset)
								{
									// Masking with OVERRIDE clears every status bit but the
									// override flag, and the OR then stores the new status. The
									// override bit survives a clear, and a reset status never
									// mixes with the old one.
									proc.PreAuthStatus &= Rallato.Common.Progress.EPreAuthStatus.OVERRIDE;
									proc.PreAuthStatus |= setStatus;
									proc.SecPreAuthStatus &= Rallato.Common.Progress.EPreAuthStatus.OVERRIDE;
									proc.SecPreAuthStatus |= setStatus;
								}
								else
								{
									// Only allow settings of primary|secondary if they exist
									// Reset bits then store in first 3 bits
									if (this.SelectedPatient.HasPrimaryDentalIns)
									{
										
										// A non-Unset status is written only for insurance the
										// patient has. Without secondary dental insurance,
										// SecPreAuthStatus keeps its value, while clearing to Unset
										// above resets both regardless.
										proc.PreAuthStatus &= Rallato.Common.Progress.EPreAuthStatus.OVERRIDE;
										proc.PreAuthStatus |= setStatus;
									}

									// Reset bits then store in first 3 bits
									if (this.SelectedPatient.HasSecondaryDentalIns)
									{
										proc.SecPreAuthStatus &= Rallato.Common.Progress.EPreAuthStatus.OVERRIDE;
										proc.SecPreAuthStatus |= setStatus;
									}
								}
								// Each accepted procedure is saved on its own, so procedures saved
								// before an exception stay saved.
								proc.DbUpdate(this.SelectedPatient);
							}
						}
					}

				}
				catch(System.Exception e)
				{
					// An exception ends the loop at the failing node; the nodes after it are not
					// processed.
					System.Console.WriteLine("error changing preauths: " + e.Message);
					MessageBox.Show("An error occurred while changing pre-treatment estimates. Some of the selected procedures may not have been updated.\r\n\r\n" + e.Message,
						"PELNERO Treatment Planner", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				// Runs after both normal completion and a caught exception, so item events are
				// resumed in either case.
				this.SelectedPatient.Progress.Items.ResumeEvents();
			}
		}

		/// <summary>
		/// Procedure changes and procedure status updates are both passed on as a
		/// ProcedureStatusUpdate refresh. Because that reason is not changePatient, the current
		/// case is kept.
		/// </summary>
		private void Items_InfoChangedEvent(object changedObject, POAssist.POAEventArgs e)
		{
			if (e.Reason == POAssist.EInfoChangedReason.ProcedureChanged || e.Reason == POAssist.EInfoChangedReason.ProcedureStatusUpdate)
			{
				Patient_InfoChangedEvent(m_selectedPatient, new POAssist.POAEventArgs(POAssist.EInfoChangedReason.ProcedureStatusUpdate));
			}

		}

		/// <summary>
		/// CurrentCase is updated on every call, but the wrappers get SetCase only when the
		/// selected case changed, not when the selection only moved inside the same case.
		/// </summary>
		private void txCaseSetup1_After_SelectionChangedHandler(object sender, POAssist.Progress.TxCases.TxCase SelectedCase, bool CaseSelectionChanged)
		{
			this.CurrentCase = SelectedCase;
			if (CaseSelectionChanged)
			{
				txCaseStatusWrapper.SetCase(SelectedCase);
				txSupportingInfoWrapper.SetCase(SelectedCase);
				txInsuranceCoverageWrapper.SetCase(SelectedCase);
				txCasePresentationSetupWrapper.SetCase(SelectedCase);
				
			}

			if (this.AfterSelection_ChangedHandler != null)
			{
				// The payload is the tree's current SelectedNodes, read at the moment the event is
				// raised.
				this.AfterSelection_ChangedHandler(sender, new TxSelectionEventArgs(txCaseSetup1.SelectedNodes, CaseSelectionChanged));
			}
		}
		#endregion

		#region Misc Accessors

		/// <summary>
		/// True only while the case setup group, Groups[0], is the active group.
		/// </summary>
		public bool CaseSetupIsSelectedTxGroup
		{
			get
			{
				return ((ultraExplorerBar1.ActiveGroup != null) && 
					(ultraExplorerBar1.ActiveGroup == ultraExplorerBar1.Groups[0]));
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Calls EnsureControlCreation when the clicked group's container holds a SubControlWrapper
		/// as its first child. The case setup group holds TxCaseSetup instead, so clicking it does
		/// nothing here.
		/// </summary>
		private void ultraExplorerBar1_GroupClick(object sender, Infragistics.Win.UltraWinExplorerBar.GroupEventArgs e)
		{
			if (e.Group.Container != null && e.Group.Container.Controls[0] != null && e.Group.Container.Controls[0] is SubControlWrapper)
				(e.Group.Container.Controls[0] as SubControlWrapper).EnsureControlCreation();
		}
		#endregion

	}
}
