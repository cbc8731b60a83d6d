/*
 * Registers the daily provider transactions report with the host and turns one filter session into
 * one or two stored report entries. GetReportSettings shows the filter and serializes the options
 * as a daily provider transactions report. When patient overview is included, it serializes them
 * again with the type switched. GenerateReportFromSettings deserializes an entry through the base
 * class, and GetReport maps the stored Type to the report class resolved from the kernel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ninject;
using Ninject.Modules;
using Ninject.Parameters;
using Report.Common.ReportBase;
using Report.DailyProviderTransactions.Models;
using Report.DailyProviderTransactions.Properties;

namespace Report.DailyProviderTransactions
{
    public class ReportMain : BaseHTMLReportMain<IReport>,
                              Rallato.Common.Reports.IMultiReportTemplate,
                              Rallato.Common.Reports.IRegisteredReportTemplate,
                              Rallato.Common.Reports.IReportTemplate
    {
        private readonly List<string> _tags = new List<string>
        {
            "daily provider transactions"
            , "transactions"
            , "daily totals"
            , "provider totals"
            , "patient overview"
            , "patient visit"
            , "appointments"
        };
        public object   Glyph           => null;
        public IEnumerable<string> Tags => _tags;
        public string Category         => "Management";
        public decimal Version => 1M;

        public Rallato.Common.Security.EPermission ESecurityPermission => Rallato.Common.Security.EPermission.DaySheetReport;

        public override string Title                  => Resources.DailyProviderTransactionsTitle;
        public string          PatientOverviewTitle   => Resources.PatientOverviewTitle;
        public          string GUID                    => "CCB2DABE-795A-47EA-8D78-66697C95470F";

        public bool GenerateReportFromSettings( byte[] generationSettings,
                                                out Rallato.Common.Reports.ERegisteredReportDataType eDataType,
                                                out object data )
        {
            // The method returns true in every case; the data type and the data are taken from the
            // tuple that the base method returns.
            var result = base.GenerateReportFromSettings<Models.ReportOptionsData>(generationSettings, new DailyProviderTransactionsReportModule(), true);

            eDataType = result.Item1;
            data      = result.Item2;

            return true;
        }


        public bool GetReportSettings(out List<Rallato.Common.Reports.ReportData> dataItems )
        {
            var options = GetReportOptions<Models.ReportOptionsData>( new DailyProviderTransactionsFilterModule(), typeof( Views.FilterView ) );

            dataItems = new List<Rallato.Common.Reports.ReportData>();
            
            // A null options value leaves dataItems empty, so the method returns false.
            if(options != null)
            {
	            // Type is set just before each SerializeOptions call because the same options
	            // object is reused; the first entry is serialized before Type changes to
	            // PatientOverview.
	            options.Type = EReportType.DailyProviderTransactions;


	            dataItems.Add( new Rallato.Common.Reports.ReportData
	            {
		        Settings    = SerializeOptions<ReportOptionsData>( options ),
		        Description = Title
	            } );

                if (options.IsPatientOverviewIncluded)
                {
	                options.Type = EReportType.PatientOverview;
                    
                    dataItems.Add( new Rallato.Common.Reports.ReportData
                    {
	                    Settings    = SerializeOptions< ReportOptionsData >( options ),
	                    Description = PatientOverviewTitle
                    } );
                }
            }

            return dataItems.Any();
        }


        protected override Common.ReportBase.IReport GetReport<TOptions>( TOptions options, Ninject.IKernel kernel )
        {
            // The pattern match accepts only ReportOptionsData, and any other options type falls
            // through to the InvalidOperationException below.
            if ( options is Models.ReportOptionsData reportOptions )
            {
                switch (reportOptions.Type)
                {
                    case EReportType.DailyProviderTransactions:
                        // Ninject matches ConstructorArgument by parameter name, so the report
                        // constructors must keep a parameter called "options"; the kernel resolves
                        // the rest, such as the unit of work.
                        return  kernel.Get<DailyProviderTransactionsReport>( new ConstructorArgument( "options", options ) );
                    case EReportType.PatientOverview:
                        return  kernel.Get<PatientOverviewReport>( new ConstructorArgument( "options", options ) );
                    default:
                        // Any Type value other than the two report types handled above throws.
                        throw new ArgumentOutOfRangeException();
                }
            }

            throw new InvalidOperationException( "Options are not type of ReportOptionsData" );
        }
    }
}
