using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;


using Rallato.Shared.Nondb;
using Rallato.Common;
using Rallato.Common.Reports;

using Rallato.ReportBase;

namespace Rallato.ReportEngine
{
	internal class ReportFactory
	{
		internal System.Reflection.Assembly  rptAssembly;
		internal System.Type  reportType;
		internal IBaseReport report;

		public ReportFactory()
		{
			rptAssembly	= null;
			reportType	= null;
			report		= null;
		}
		public IBaseReport GetReport( string reportName, string subFolder )
		{
			// Cleared first so a failed load returns null, not the previous report.
			report = null;
			try
			{
				//get the Assembly and look for the reportDll default values
				String rptDllName = "Rpt" + reportName + ".DLL";
				// Both checks run only if loading returns true; VerifyReportAssembly then sets
				// reportType, which CreateInstance needs, so the order of the two calls matters.
				if( LoadReportAssembly( rptDllName, subFolder ) && VerifyReportAssembly( reportName ) )
				{
					//Create the Report Object
					report = (IBaseReport)Activator.CreateInstance(reportType);
				}
			}
			catch (Exception e)
			{
                // The exception is shown to the user only as a generic message; the detail goes to
                // the console.
                string strMessage = "Unable To Load Report";
                string strCaption = "Error";
                System.Windows.Forms.MessageBox.Show( strMessage, strCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
				
				Console.WriteLine( "Couldn't get reportname : " + e.Message.ToString());
			}
			//	return reference to the new report object
			return report;
		}
		private bool LoadReportAssembly( String rptDllName, string subFolder)
		{
			bool			bRptLoaded = true;

			// For reportName "X" and subFolder "Y" the file is <exe path>\Reports\Y\RptX.DLL.
			string path = Path.Combine(RegFuncs.GetPelneroExePath(), "Reports", subFolder);
			if (path.EndsWith("\\") == false)
				path += "\\";

            path += rptDllName;

			rptAssembly = System.Reflection.Assembly.LoadFrom(path);

			if ( rptAssembly == null )
			{
				// Unable to find report Dll
				MessageBox.Show("Unable to find the Report Dll");
				bRptLoaded = false;
			}
			return bRptLoaded;
		}
		private bool VerifyReportAssembly(String reportName)
		{
			//check to see if we loaded the correct assembly 
			if( rptAssembly == null)
				return false;

			// The type must be named "Rpt<reportName>.<reportName>", so for "X" it is "RptX.X"; a
			// differently named class in the DLL is not found.
			string nameSpaceWithClassname = "Rpt" + reportName;
			nameSpaceWithClassname	+= ".";		
			nameSpaceWithClassname	+= reportName;

			reportType = rptAssembly.GetType(nameSpaceWithClassname);

			//Check to make sure that we got the right type 
			//from the loaded assembly
			if(reportType == null)
			{
				// Create Generic Message 
				MessageBox.Show("Unable to find " + reportName );
				return false;
			}
			//Now to even futrher verify that that this assembly 
			//contains an IBase Report
			//Inspecting assembly for the IBaseReport by 
			//getting the Interface object anbd checking 
			//to see if it was loaded.
			if ( reportType.GetInterface("IBaseReport") == null)
			{
				// Create Generic Message, this usually
				// means we tried to load a DLL that 
				// isn't a report.
				MessageBox.Show("Unable to find " + reportName );
				return false;
			}
			return true;
		}
	}
	/// <summary>
	/// A Generic Report Generator that drives a consistent set of steps in order to produce 
	/// a report. This assumes that there are some default behaviors and values in order to 
	/// operate. It also assumes that the reports are logically broken into categories once 
	/// they are found within the directory structure where the report engine dll is 
	/// launched. It allows us to encapsulate the Build Dlg, the Formatting Rules, the 
	/// desired Destination Object.
	/// </summary>
	public class ReportGenerator
	{		
		IBaseReport report;
		/// <summary>
		/// One factory is kept per generator, so its fields hold the last report loaded.
		/// </summary>
		ReportFactory m_factory;

		public ReportGenerator()
		{
			m_factory = new ReportFactory();          
		}

		#region Public Method

		/// <summary>
		/// Error is the only result that gets an extra message here; cancel and report errors
		/// return silently.
		/// </summary>
		public EPrintStatus RunReport(String reportName, String subFolder, Object exeData)
		{
			EPrintStatus nResult = RunReportSteps( reportName, subFolder, exeData );
            if (nResult == EPrintStatus.Error)
            {
               System.Windows.Forms.MessageBox.Show(
                  "Unable to Run Report.", "Pelnero Dental Systems");
            }
            return nResult;
				
	   }

		/// <summary>
		/// Ordered steps: load, check exe data, dialog, gather, format, set up destination, send.
		/// Any step that misses its expected status returns Error, except the dialog, which
		/// gives UnPrinted.
		/// </summary>
		public EPrintStatus RunReportSteps( String reportName, string subFolder, Object exeData )
		{
			// Starts as failure so every early return reports Error unless set otherwise.
			EPrintStatus	nResult = EPrintStatus.Error;
			EReportStatus	nStatus = EReportStatus.Error;

			try
			{
				//This uses the report factory which creates and initializes 
				//the correct reference type.
				report = m_factory.GetReport( reportName, subFolder );
				// A null report has already been reported to the user by the factory or its
				// checks.
				if( report == null )
					return nResult;

			    //checking exe data version
				if(report.VerifyExeData(exeData) == false)
				{
					//version comparison failed. old reports cannot	be run 
					//in new exes, new reports would not be compatible with 
					//old exe or contain new data that the old exe doesnt
					//understand
				    return nResult;
				}
			
				//this shows the dlgs and gets the input user values 
				//for the report
				DialogResult dlgResult = report.RunDialog(report.GetDataForTheDialog());
				if( dlgResult == DialogResult.Cancel )
				{
					nResult = EPrintStatus.UnPrinted;
					return nResult;
				}
				else if( dlgResult != DialogResult.OK )
				{
					//some error ocurred
					nResult = EPrintStatus.UnPrinted;
					return nResult;
				}

				//this gathers data from the DB
				nStatus = report.GatherReportData(report.GetDataForGathering());
				if( nStatus != EReportStatus.DataGathered)
				{
					//gathering failed,
					//cannot print report
					return nResult;
				}
			
				//Step 3	
				//this does the ordering/sorting and renders the object that 
				//can be inserted into the destination	
				//Destination control means that each report will have to have intricate 
				//knowledge of the Control that it will be rendered to. 
				nStatus = report.FormatData(report.GetDataForFormatting());
				if( nStatus != EReportStatus.DataFormated)
				{
					// failed rendering,
					// cannot print report
					return nResult;
				}			
			
				//get the renderable object
				Object renderable = report.GetFormattedData();

				nStatus = report.SetupDataDestinationObject(renderable);
				if(nStatus != EReportStatus.DestinationObjectCreated)
				{
					//Could not set up destination
					return nResult;
				}
				//Get the actual destination in a wrapped format to send the report
				//to the correct output device
				Object dataDestination = report.GetDataDestinationObject();
			
				//Step 5 Sending to destinatation
				//this sends the report to the surface/preview/printer.
				nStatus = report.SendReportToDestination(renderable, dataDestination);
				// A send status other than ReportPrinted, ReportPreviewed or Error leaves nResult
				// at Error, so RunReport still shows its failure message.
				if( nStatus ==	EReportStatus.ReportPrinted )
				{
					//Succeeded (printing/sending)
					nResult = EPrintStatus.Printed;
				}
				else if( nStatus == EReportStatus.ReportPreviewed )
				{
					nResult = EPrintStatus.Displayed;
				}
				else if( nStatus == EReportStatus.Error )
				{
					//Sending failed
					nResult = EPrintStatus.Undefined;
				}
			}			
			catch (Exception e)
			{
                // Any exception from a plug-in step ends here; nResult keeps its value at that
                // point, which is Error for every step before the send.
                string strMessage = "Unable To Run Report";
                string strCaption = "Error";
                System.Windows.Forms.MessageBox.Show( strMessage, strCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
                Console.WriteLine(e.Message.ToString());
            }
            return nResult;
		}
		#endregion
	}	
	
}
