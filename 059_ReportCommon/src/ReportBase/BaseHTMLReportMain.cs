/*
 * Produces HTML report output. The generated data receives the bundled CSS and JavaScript
 * contents, is serialized to XML and run through the report's XSL template, and gains a
 * mark-of-the-web comment when it starts with an HTML doctype. The constructor registers the
 * resource-backed print dependencies used by both InjectDependencies and
 * ValidatePrintDependencies. Generating from serialized settings can also offer the HTML for
 * saving to disk.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Diagnostics;
using System.Linq;
using Ninject;
using Ninject.Modules;
using System.Windows;
using Microsoft.Win32;
using System.Threading;
using Report.Common.Properties;
using Report.Common.Models;
using Rallato.Common.Reports;

namespace Report.Common.ReportBase
{
    public abstract class BaseHTMLReportMain<T> : BaseReportMain<T>
        where T : IReport
    {
        #region Consts

        private const string MarkOfTheWeb = @"<!-- saved from url=(0016)http://localhost -->";
        private const string BootstrapFileName = @"bootstrap.min.4.0.0.css";
        private const string ReportCommonFileName = @"report.common.css";
        private const string ChartCssFileName = "chart.min.2.9.4.css";
        private const string ChartJsFileName = "chart.min.2.9.4.js";

        #endregion

        #region ~

        public BaseHTMLReportMain()
        {
            var isDataContainPassword = false;
            // All four entries end up with Override false, so validation writes each file only
            // when it does not already exist.
            Dependencies = new List<PrintDependency>
            {
                new PrintCssDependency(BootstrapFileName, Resources.bootstrap_min_4_0_0),
                new PrintCssDependency(ReportCommonFileName, Resources.report_common, isDataContainPassword),

                new PrintCssDependency(ChartCssFileName, Resources.Chart_min_css),
                new PrintJsDependency(ChartJsFileName, Resources.Chart_min)
            };
        }

        #endregion

        #region BaseReportMain

        protected override object Transform(T report)
        {
            var data = report.Generate();
            // Dependencies are added before serialization so that their contents become part of
            // the XML the template reads. Data that is not a ReportDataBase arrives as null and is
            // skipped.
            InjectDependencies(data as ReportDataBase);
            var xml = DataToXml(data);
            var html = XslTransform(xml, report.GetTemplate());

            if (ContainsHTMLDoctypeTag(html))
            {
                html = html.Insert(0, MarkOfTheWeb + Environment.NewLine);
            }

            return html;
        }

        protected void InjectDependencies<TData>(TData data)
            where TData : ReportDataBase
        {
            if (data == null)
            {
                return;
            }

            // Only file contents (Data) are appended, not paths, and each list is filled from its
            // matching dependency subtype.
            data.JSDependencies.AddRange(Dependencies.OfType<PrintJsDependency>().Select(d => d.Data));
            data.CssDependencies.AddRange(Dependencies.OfType<PrintCssDependency>().Select(d => d.Data));
        }

        protected override (ERegisteredReportDataType ReportType, object Data) GenerateReportFromSettings<TOptions>(byte[] generationSettings, INinjectModule reportModule)
        {
            return GenerateReportFromSettings<TOptions>(generationSettings, reportModule, false);
        }

        protected override (ERegisteredReportDataType ReportType, object Data) GenerateReportFromSettings<TOptions>(byte[] generationSettings, INinjectModule reportModule, bool startTransaction)
        {
            var report = base.GenerateReportFromSettings<TOptions>(generationSettings, reportModule, startTransaction);
            // Saving happens after generation has finished, and the result is returned unchanged
            // whether or not it was saved.
            SaveReportToFile(report.Data as string, Title);
            return report;
        }

        protected void SaveReportToFile(string html, string title)
        {
            var canSaveReportSetting = ConfigurationManager.AppSettings.Get("CanSaveReportToFile");
            // Saving is opt-in. A missing, blank, unparsable or false setting returns without
            // showing anything; only a value that parses to true continues.
            if (string.IsNullOrWhiteSpace(canSaveReportSetting) || !bool.TryParse(canSaveReportSetting, out var canSaveReport) || !canSaveReport)
            {
                return;
            }

            bool? dialogResult = false;
            SaveFileDialog saveDialog = null;

            // The dialog is created and shown on a dedicated STA thread because WPF file dialogs
            // need a single-threaded apartment, whatever thread calls this method. Join blocks
            // until the user closes the dialog.
            var dialogThread = new Thread(() =>
            {
                saveDialog = new SaveFileDialog
                {
                    FileName = Path.ChangeExtension(title, "html"),
                    Filter = "html files (*.html)|*.html|All files (*.*)|*.*",
                    FilterIndex = 1,
                    RestoreDirectory = true,
                };

                dialogResult = saveDialog.ShowDialog();
            });

            dialogThread.SetApartmentState(ApartmentState.STA);
            dialogThread.Start();
            dialogThread.Join();

            if (dialogResult == true)
            {
                File.WriteAllText(saveDialog.FileName, html);

                var disableAutoOpenReportSetting = ConfigurationManager.AppSettings.Get("DisableAutoOpenReport");
                // The saved file is opened with its associated application unless
                // DisableAutoOpenReport parses to true.
                if (string.IsNullOrWhiteSpace(disableAutoOpenReportSetting) || !bool.TryParse(disableAutoOpenReportSetting, out var disableAutoOpenReport) || !disableAutoOpenReport)
                {
                    Process.Start(saveDialog.FileName);
                }
            }
        }

        #endregion

        #region ~

        private bool ContainsHTMLDoctypeTag(string html)
        {
            // Only the first 100 characters are searched, ignoring case. A leading "<!DOCTYPE
            // html>" therefore matches, but a doctype placed after a long opening comment does
            // not. Null or blank input returns false.
            return !string.IsNullOrWhiteSpace(html) && html.Substring(0, Math.Min(100, html.Length)).IndexOf(@"<!doctype html>", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        #endregion
    }
}
