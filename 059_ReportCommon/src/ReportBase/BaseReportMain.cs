/*
 * Runs the shared report pipeline. Options arrive either as compressed XML bytes or as an object;
 * a fresh Ninject kernel built from the supplied module resolves the report with those options;
 * and the subclass's Transform turns the report into output, which is returned with its data type.
 * Calls made on the thread that constructed the instance are moved to a thread-pool task and
 * waited on synchronously. The report culture is set in the constructor and again before
 * generating on other threads. The class also shows the filter dialog that collects options and
 * provides XML, XSL and print-dependency helpers for subclasses.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.Xsl;
using Rallato.Common;
using Rallato.Common.Reports;
using Rallato.Common.Helpers;
using Ninject;
using Ninject.Modules;
using Report.Common.Dialogs;
using Rallato.Controls.WPF.Dialogs;
using Microsoft.Win32;
using System.Xml.XPath;
using Rallato.Common.Repository;
using Report.Common.Services;
using Ninject.Parameters;
using System.Collections.Generic;
using System.Diagnostics;
using Brivino.Logging;
using System.Linq;

namespace Report.Common.ReportBase
{
    public abstract class BaseReportMain<T> : BaseNinjectReportMain
        where T : IReport
    {
        #region Consts

        private const string DialogTemplateResourceDictionary = @"pack://application:,,,/Report.Common;component/Dictionaries/FilterDialogDictionary.xaml";
        private const string DialogTemplateKey = @"ReportFilterDialogTemplate";

        #endregion

        #region Logging

        private readonly ILog _log = Logging.MakeLogger(typeof(BaseReportMain<T>));

        #endregion


        /// <summary>
        /// When true, which is the default, calls on the constructing thread run through Task.Run.
        /// When false, generation runs inline on that thread.
        /// </summary>
        protected bool IsGenerateReportInNewThreadEnabled { get; set; } = true;

        /// <summary>
        /// Captured in the constructor. It is compared with the current thread to choose between
        /// offloading and inline generation, and to decide whether the culture must be set again.
        /// </summary>
        private readonly int _initialThreadId;

        /// <summary>
        /// Must be assigned, normally by a subclass constructor, before ValidatePrintDependencies
        /// runs.
        /// </summary>
        protected List<PrintDependency> Dependencies { get; set; }

        /// <summary>
        /// Used as the filter dialog caption and in the ReportOperationException raised on failure.
        /// </summary>
        public virtual string Title => ToString();

        #region ~

        protected BaseReportMain()
        {
            UseFilterDialogTemplate = true;
            _initialThreadId = Thread.CurrentThread.ManagedThreadId;
            // Only the constructing thread receives the culture here. Other threads receive it
            // inside GenerateReportFromSettings.
            InitCultureSettings();
            _log.Info("Creating Base Report Main");
        }

        #endregion

        public bool UseFilterDialogTemplate { get; set; }
        public ControlTemplate FilterDialogTemplate { get; set; }

        protected static TOptions DeserializeOptions<TOptions>(byte[] optionsData) where TOptions : class
        {
            // Reverses SerializeOptions by decompressing before XML deserialization, so both sides
            // must use the same TOptions type.
            optionsData = ByteHelper.Decompress(optionsData);
            var xml = new XmlSerializer(typeof(TOptions));

            using (var ms = new System.IO.MemoryStream(optionsData, false))
            {
                return xml.Deserialize(ms) as TOptions;
            }
        }

        protected static byte[] SerializeOptions<TOptions>(TOptions optionsData) where TOptions : class
        {
            var xml = new XmlSerializer(typeof(TOptions));
            var ms = new System.IO.MemoryStream();
            xml.Serialize(ms, optionsData);
            return ByteHelper.Compress(ms.ToArray());
        }

        #region ~

        protected virtual XDocument DataToXml(object data)
        {
            _log.Info("Transforming data object to XML");
            using (var writer = new StringWriter())
            {
                // The serializer is built for the runtime type, because the parameter is declared
                // as object.
                var serializer = new XmlSerializer(data.GetType());
                serializer.Serialize(writer, data);
                return XDocument.Parse(writer.ToString());
            }
        }

        protected virtual string XslTransform(XDocument xml, string template)
        {
            _log.Info("Transforming XML to XSL");
            using (StringWriter writer = new StringWriter())
            {
                using (StringReader stringReader = new StringReader(template))
                {
                    using (XmlReader reader = new XmlTextReader(stringReader))
                    {
                        // The template text is parsed and compiled on every call, and applied with
                        // no XSLT arguments.
                        var transform = new XslCompiledTransform();
                        transform.Load(reader);
                        transform.Transform(xml.CreateReader(), null, writer);
                        return writer.ToString();
                    }
                }
            }
        }

        protected void ValidatePrintDependencies()
        {
            foreach (var dependency in Dependencies)
            {
                dependency.Validate();
            }
        }

        protected void SaveDataToFile(object data, string title)
        {
            _log.Info("Saving Data to File: " + title);
            var xml = DataToXml(data).ToString();

            // This dialog is shown on the calling thread and no app setting gates it, unlike the
            // HTML save in the derived class.
            var saveDialog = new SaveFileDialog
            {
                FileName = Path.ChangeExtension(title, "xml"),
                Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*",
                FilterIndex = 1,
                RestoreDirectory = true,
            };

            if (saveDialog.ShowDialog() == true)
            {
                File.WriteAllText(saveDialog.FileName, xml);

                var disableAutoOpenReportSetting = ConfigurationManager.AppSettings.Get("DisableAutoOpenReport");
                // Auto-open is skipped only when DisableAutoOpenReport holds a true value.
                if (string.IsNullOrWhiteSpace(disableAutoOpenReportSetting) || !bool.Parse(disableAutoOpenReportSetting))
                {
                    System.Diagnostics.Process.Start(saveDialog.FileName);
                }
            }
        }

        protected virtual (ERegisteredReportDataType ReportType, object Data) GenerateReportFromSettings<TOptions>(byte[] generationSettings, INinjectModule reportModule) where TOptions : class
        {
            return GenerateReportFromSettings<TOptions>(generationSettings, reportModule, false);
        }

        protected virtual (ERegisteredReportDataType ReportType, object Data) GenerateReportFromSettings<TOptions>(byte[] generationSettings, INinjectModule reportModule, bool startTransaction) where TOptions : class
        {
            _log.Info("Generate Report From Settings");
            var result = default((ERegisteredReportDataType, object));
            // Work is offloaded only on the constructing thread. The culture is set first, then
            // the work runs on the thread pool while GetResult blocks and rethrows any failure as
            // the original exception rather than an AggregateException.
            if (IsGenerateReportInNewThreadEnabled && _initialThreadId == Thread.CurrentThread.ManagedThreadId)
            {
                CultureInfo.CurrentCulture = BuildReportCultureInfo();
                Task.Run(() => (result = Generate(generationSettings, reportModule))).GetAwaiter().GetResult();
            }
            else
            {
                // A thread other than the constructing one never received the constructor's
                // culture, so it is set here. On the constructing thread with offloading off, the
                // constructor's setting still applies.
                if (_initialThreadId != Thread.CurrentThread.ManagedThreadId)
                {
                    CultureInfo.CurrentCulture = BuildReportCultureInfo();
                }
                result = Generate(generationSettings, reportModule);
            }

            return result;

            (ERegisteredReportDataType ReportType, object Data) Generate(byte[] settings, INinjectModule module)
            {
                // Each call builds its own kernel from the module and disposes it in finally, so
                // resolved objects do not carry over between reports.
                var kernel = new StandardKernel(module);

                // TryGet yields null when no IUnitOfWork is bound. In that case no session exists
                // and the later ?. calls do nothing.
                var uow = kernel.TryGet<IUnitOfWork>()?.StartSession(startTransaction);

                try
                {
                    // Deserialization sits inside the try, so bad settings also roll back the
                    // session and surface as ReportOperationException.
                    var options = DeserializeOptions<TOptions>(settings);
                    var dataType = GetReportDataType(options);
                    var report = GetReport(options, kernel);
                    var data = Transform(report);
                    // The session is ended only after Transform succeeds. Any earlier exception
                    // rolls it back instead.
                    uow?.EndSession();
                    return (dataType, data);
                }
                catch (Exception exception)
                {
                    uow?.Rollback();

                    // Convert.ToBoolean treats a missing (null) setting as false, so the box
                    // appears only when the setting is "true", in any letter case.
                    if (Convert.ToBoolean(ConfigurationManager.AppSettings.Get("ShowErrorsMessages")))
                    {
                        MessageBox.Show("Error: " + exception.Message + Environment.NewLine + Environment.NewLine + "StackTrace: " + exception.StackTrace, "Exception", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    // The report Title identifies which report failed, and the original exception
                    // is kept as the inner exception.
                    throw new ReportOperationException(Title, exception.Message, exception);
                }
                finally
                {
                    kernel.Dispose();
                }
            }
        }

        /// <summary>
        /// Follows the same threading and culture rules as the byte overload. The options are
        /// already an object, and no unit-of-work session is started.
        /// </summary>
        protected virtual (ERegisteredReportDataType ReportType, object Data) GenerateReportFromSettings<TOptions>(TOptions generationSettings, INinjectModule reportModule, bool startTransaction) where TOptions : class
        {
            var result = default((ERegisteredReportDataType, object));
            if (IsGenerateReportInNewThreadEnabled && _initialThreadId == Thread.CurrentThread.ManagedThreadId)
            {
                CultureInfo.CurrentCulture = BuildReportCultureInfo();
                Task.Run(() => (result = Generate(generationSettings, reportModule))).GetAwaiter().GetResult();
            }
            else
            {
                if (_initialThreadId != Thread.CurrentThread.ManagedThreadId)
                {
                    CultureInfo.CurrentCulture = BuildReportCultureInfo();
                }
                result = Generate(generationSettings, reportModule);
            }

            return result;

            (ERegisteredReportDataType ReportType, object Data) Generate(TOptions settings, INinjectModule module)
            {
                var kernel = new StandardKernel(module);

                try
                {
                    var dataType = GetReportDataType(settings);
                    var report = GetReport(settings, kernel);
                    var data = Transform(report);

                    return (dataType, data);
                }
                catch (Exception exception)
                {
                    if (Convert.ToBoolean(ConfigurationManager.AppSettings.Get("ShowErrorsMessages")))
                    {
                        MessageBox.Show("Error: " + exception.Message + Environment.NewLine + Environment.NewLine + "StackTrace: " + exception.StackTrace, "Exception", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    throw new ReportOperationException(Title, exception.Message, exception);
                }
                finally
                {
                    kernel.Dispose();
                }
            }
        }

        protected virtual ERegisteredReportDataType GetReportDataType<TOptions>(TOptions options)
        {
            // Returns HTMLStream unless a subclass chooses another type based on the options.
            return ERegisteredReportDataType.HTMLStream;
        }

        protected virtual T GetReport<TOptions>(TOptions options, IKernel kernel) where TOptions : class
        {
            // Options are bound by constructor parameter name, so the report's constructor must
            // call its parameter "options".
            return kernel.Get<T>(new ConstructorArgument("options", options));
        }

        protected virtual byte[] GetReportSettings<TOptions>(INinjectModule filterModule, Type viewType) where TOptions : class
        {
            var options = GetReportOptions<TOptions>(filterModule, viewType);
            // Null here means the dialog was cancelled, and no bytes are produced.
            return options != null ? SerializeOptions(options) : null;
        }

        protected virtual TOptions GetReportOptions<TOptions>(INinjectModule filterModule, Type viewType) where TOptions : class
        {
            using (var kernel = new StandardKernel(filterModule))
            {
                var viewModelLocator = new ViewModelLocator(kernel);
                // The view is resolved from the filter kernel, and the dialog gets a locator over
                // that same kernel. The kernel is disposed once the dialog has closed.
                var dialog = new Dialog(Title, kernel.Get(viewType), viewModelLocator);

                var template = GetFilterDialogTemplate();
                if (template != null)
                {
                    dialog.CustomTemplate = template;
                }

                // A cancelled dialog (Launch returning false) gives null, as does a result of
                // another type.
                return dialog.Launch() ? dialog.Result as TOptions : null;
            }
        }

        /// <summary>
        /// Lookup order: when templates are disabled, null is returned so the dialog keeps its
        /// default look. Otherwise an assigned FilterDialogTemplate wins. Failing that, the
        /// template is loaded by key from the shared XAML dictionary, which is reloaded on each
        /// such call.
        /// </summary>
        private ControlTemplate GetFilterDialogTemplate()
        {
            if (!UseFilterDialogTemplate)
            {
                return null;
            }

            if (FilterDialogTemplate != null)
            {
                return FilterDialogTemplate;
            }

            var rd = new ResourceDictionary() { Source = new Uri(DialogTemplateResourceDictionary) };
            return rd[DialogTemplateKey] as ControlTemplate;
        }

        private void InitCultureSettings()
        {
            var reportCulture = BuildReportCultureInfo();
            // Both the formatting culture and the UI culture are set here, whereas the generation
            // paths set only CurrentCulture.
            Thread.CurrentThread.CurrentCulture = reportCulture;
            Thread.CurrentThread.CurrentUICulture = reportCulture;
        }

        protected virtual CultureInfo BuildReportCultureInfo()
        {
            var cultureInfo = new CultureInfo(RegionSpecificStringGetter.GetCultureName());

            // Date patterns come from region settings, but the separator is forced to "/" and
            // weeks start on Sunday, whatever the base culture says.
            var dateTimeFormatInfo = new DateTimeFormatInfo
            {
                ShortDatePattern = RegionSpecificStringGetter.GetSmallDateFormat(),
                ShortTimePattern = RegionSpecificStringGetter.GetShortTimeFormat(),
                DateSeparator = "/",
                FirstDayOfWeek = DayOfWeek.Sunday,
            };

            cultureInfo.DateTimeFormat = dateTimeFormatInfo;
            // Currency prints with no symbol. PercentPositivePattern 1 is "n%", so 0.125 with one
            // decimal shows as "12.5%". CurrencyNegativePattern 1 is "-$n", which with the empty
            // symbol shows -1234.50 as "-1,234.50" under comma grouping.
            cultureInfo.NumberFormat.CurrencySymbol = string.Empty;
            cultureInfo.NumberFormat.PercentPositivePattern = 1;
            cultureInfo.NumberFormat.CurrencyNegativePattern = 1;

            return cultureInfo;
        }

        #endregion

        #region ~

        /// <summary>
        /// Subclasses turn the resolved report into the value returned as Data. This runs while the
        /// kernel and any unit-of-work session are still open.
        /// </summary>
        protected abstract object Transform(T report);

        #endregion
    }
}
