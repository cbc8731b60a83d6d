/*
 * Runs the KPI report as soon as the form loads, then closes the form. RunAdvisorReport loads
 * dialog data, shows the KPI options dialog and checks the benchmark files. It then steps a status
 * form through setting options, initializing dates and loading the database before previewing the
 * report. The form stays hidden while the report runs. Exceptions raised during the run are shown
 * in message boxes.
 */
namespace RptAdvisor
{
	#region Using Directives

	using System;
	using System.IO;
	using System.Windows.Forms;

	using Rallato.Shared.Nondb;
	using Rallato.ReportBase;
	using RptPracticeDiagnostic;

	#endregion Using Directives

	public partial class RptAdvisorForm : System.Windows.Forms.Form
	{
		#region Constructors

		public RptAdvisorForm()
		{
			InitializeComponent();
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Handles showing and gathering information from the user and running the report.
		/// </summary>
		private void RunAdvisorReport()
		{
			DatabaseData dbData = new DatabaseData();
            dbData.LoadDialogData();

			KPIOption options;
			KPIReportForm kpiForm = new KPIReportForm(dbData);
			bool preConfiguredBenchmarks = true;
			// Only an OK result leads to the benchmark check and the run; any other result ends
			// the method with nothing else shown.
			DialogResult res = kpiForm.ShowDialog();

			if (res == DialogResult.OK)
			{
				// The files are checked only after the user confirms, so cancelling the dialog
				// never shows a missing-file message.
				preConfiguredBenchmarks = this.FindBenchmarkFiles();
			}

			if (DialogResult.OK == res)
			{
				if (preConfiguredBenchmarks)
				{
					try
					{
						this.ShowInTaskbar = false;
						this.Visible = false;

						ReportStatusForm statusForm = new ReportStatusForm();
						statusForm.SetupAndShow(kpiForm, "Starting Time - " + DateTime.Now.ToString(), false, 18, true);
						// ShowProgress returning false means the run was cancelled; the thrown
						// exception goes to the general catch, which shows "Operation canceled".
						if (!statusForm.ShowProgress("Setting All Options - " + DateTime.Now.ToString()))
						{
							throw new Exception("Operation canceled");
						}
						options = (KPIOption)KPISettingManager.TheInstance.CurrentTheme;
						// Options start from the current theme, then the dialog's non-theme
						// settings are written into them by reference.
						kpiForm.SetNonThemeOptions(ref options);
						statusForm.MarkProcessProgressComplete();

						if (!statusForm.ShowProgress("Initialize Structures And Dates - " + DateTime.Now.ToString()))
						{
							throw new Exception("Operation canceled");
						}
						dbData.InitStructuresAndDates(options);
						statusForm.MarkProcessProgressComplete();

                        // If loading fails, no report is built, but the caches are still cleared
                        // and the form is shown again.
                        if (dbData.LoadDatabaseData(statusForm))
						{
							try
							{
                                KeyPerformanceRunner kpiRunner = new KeyPerformanceRunner(dbData.m_allProviders, dbData);
								statusForm.Finish(kpiForm);
                                kpiRunner.PreviewKeyPerformanceReport();
                                kpiRunner.ClearMemory();
							}
							catch (Exception exception)
							{
								MessageBox.Show(exception.Message);
							}
						}
                        // remove data access routine caches
                        dbData.ClearMemory();
                        this.Visible = true;
					}
					catch (ArgumentOutOfRangeException)
					{
						MessageBox.Show("The fiscal year beginning month is invalid.\n\nTo correct this issue update the fiscal year beginning month in Office Manager | Maintenance | Practice Setup | Practice Resource Setup.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					catch (Exception exception)
					{
						MessageBox.Show(exception.Message);
					}

				}
			}
		}

		/// <summary>
		/// Returns true if the benchmark files were found.
		/// Otherwise, a message box is displayed and false is returned.
		/// </summary>
		/// <returns></returns>
		private bool FindBenchmarkFiles()
		{
			bool preConfiguredBenchmarks = true;
			string TheDatabasePath = RegFuncs.GetDatabasePath();
			// Each benchmark group passes if either its custom file or its default file exists;
			// for example, having only DefaultProdBenchmark.xml is enough.
			if (!File.Exists(TheDatabasePath + @"\" + "ProdBenchmark.xml")
				&& !File.Exists(TheDatabasePath + @"\" + "DefaultProdBenchmark.xml"))
			{
				preConfiguredBenchmarks = false;
				MessageBox.Show("Pelnero is unable to run the report.\nThe file DefaultProdBenchmark.xml could not be found.", "Practice Advisor", MessageBoxButtons.OK);
			}

			// This check is skipped once the first one fails, so at most one message box appears.
			if (preConfiguredBenchmarks
				&& !File.Exists(TheDatabasePath + @"\" + "OtherBenchmark.xml")
				&& !File.Exists(TheDatabasePath + @"\" + "DefaultOtherBenchmark.xml"))
			{
				preConfiguredBenchmarks = false;
				MessageBox.Show("Pelnero is unable to run the report.\nThe file DefaultOtherBenchmark.xml could not be found.", "Practice Advisor", MessageBoxButtons.OK);
			}

			return preConfiguredBenchmarks;
		}

		private void AdvisorForm_Load(object sender, EventArgs e)
		{
			this.RunAdvisorReport();
			// Closing the main form ends Application.Run in Program, so the process exits after a
			// single report.
			this.Close();
		}

		#endregion Methods
	}
}
