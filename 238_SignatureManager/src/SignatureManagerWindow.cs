/*
 * A WPF window lists clinical note rows that the user can filter, check, expand, sign and print,
 * and it saves its own layout through the settings engine. The constructor applies saved user
 * settings and binds a default view model. View swaps in the caller's view model, adds the module
 * button bar and shows the window modally, but only in the caller that creates the named mutex.
 * Loading runs the view model's Refresh on a worker task, then resets checkboxes, search text,
 * record count and date-picker blackout days on the UI thread. Filter, checkbox and selection
 * handlers all end by recomputing the checked-of-total text. Printing asks for a printer, turns
 * the rows still passing the filters into an HTML report, converts that to a temporary PDF and
 * prints it.
 */
using System;
using System.Printing;
using System.Windows;
using System.Windows.Input;
using SignatureManager.Entities;
using Rallato.Common.Helpers;
using Rallato.Common.Reports;
using Rallato.Controls.WPF.PelneroModulesButtonBar;
using Rallato.SettingsEngine;
using Brivino.Gui.Mvvm;
using Brivino.Logging;
using SignatureManager.ViewModels;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Drawing.Printing;
using System.Windows.Data;
using System.Linq;
using Rallato.Controls.WPF.Custom;
using PdfPrint = EvoPdf.PdfPrint.PdfPrint;
using HtmlToPdfConverter = EvoPdf.HtmlToPdfConverter;
using PdfPageOrientation = EvoPdf.PdfPageOrientation;
using PdfPageSize = EvoPdf.PdfPageSize;
using PrintColor = EvoPdf.PdfPrint.PrintColor;
using SignatureManager.Reports;

namespace SignatureManager
{
    public partial class SignatureManagerWindow : ISignatureManagerView, ISettingEngineAware
    {
        /// <summary>
        /// Replaced by View, so handlers must read it at call time rather than caching the
        /// constructor's instance.
        /// </summary>
        private SignatureManagerViewModel ViewModel { get; set; }
        private readonly ILog _log = Logging.MakeLogger(typeof(SignatureManagerUseCase));
        private PelneroModulesButtonBar pelneroModulesButtonBar;
        /// <summary>
        /// Shared name for the user settings file, read in the constructor and written in
        /// Window_Closing, so both sides must keep it identical.
        /// </summary>
        private const string CUSTFILENAME = "SignatureManager";
        /// <summary>
        /// May be null when the resource is absent; Window_Loaded checks before navigating to it.
        /// </summary>
        private string LoadingHtmlString => SignatureManager.Resources.ReportsLoaderHtml;

        public SignatureManagerWindow()
        {
            InitializeComponent();

            // Applied before the view model exists, so saved settings can only affect the window
            // itself, through ApplySavedSettings.
            SettingsEngine.ApplySettingFile(this, CUSTFILENAME, ESettingFileType.User);
            ViewModel = new SignatureManagerViewModel();
            // Subscribed here for the default view model; View subscribes again on the
            // replacement, since events on the discarded instance no longer reach the grid.
            ViewModel.FilterData.OnFiltersApplied += FilterData_OnFiltersApplied;
			this.DataContext = ViewModel;
        }

        public void View(SignatureManagerViewModel vm)
        {
            var pelneroBringToFront = new PelneroBringToFront();
            // The out flag is true only when this call creates the named mutex, so a second caller
            // just raises the existing window and returns without showing another one.
            using (new System.Threading.Mutex(true, "RallatoSigManMutex",
                       out bool isPrimaryMutexOwner))
            {
                // Runs for every caller, owner or not, so an already open window is raised.
                pelneroBringToFront.ReliableSetWindowToForeground("Signature Manager");
                if (isPrimaryMutexOwner)
                {
                    ViewModel = vm;
                    ViewModel.FilterData.OnFiltersApplied += FilterData_OnFiltersApplied;
                    DataContext = vm;

                    AddPelneroModulesToButtonBar();

                    // ShowDialog blocks until the window closes, which keeps the mutex alive for
                    // the whole session before the using block disposes it.
                    ShowDialog();
                }
            }
        }

        private void AddPelneroModulesToButtonBar()
        {
            // Built from ViewModel.Buttons, so it must run after View has assigned the caller's
            // view model.
            pelneroModulesButtonBar = new PelneroModulesButtonBar(ViewModel.Buttons)
                                      {
                                          Margin = new Thickness(0, 10, 0, 10)
                                      };
            GridButtonBar.Children.Add(pelneroModulesButtonBar);
            Grid.SetColumn(pelneroModulesButtonBar, 1);
        }
        private void FilterData_OnFiltersApplied(object sender, EventArgs e)
        {
            RefreshRecordCountText();
        }

        /// <summary>
        /// Filter callback for the grid's collection view: each item is accepted only if the view
        /// model's filters and search text let it through.
        /// </summary>
        private void ClinicalNotesData_OnFilter(object sender, FilterEventArgs e)
        {
            var item = e.Item as SignatureManagerListData;

            e.Accepted = ViewModel.ApplyFiltersAndSearchText(item);
        }

        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateDataGridBasedOnFilters();
        }

        private void UpdateDataGridBasedOnFilters()
        {
            //Changing filters affects who is checked but not who is selected.
            //After filters are applied reset everyone to unchecked to reduce the chance of printing a note the user can't see
            ViewModel.ResetCheckboxes();

            // Refresh re-evaluates the collection view's filter for every item, which updates
            // dataGrid.Items before the count is read.
            CollectionViewSource.GetDefaultView(dataGrid.ItemsSource).Refresh();
            RefreshRecordCountText();
        }

        private void DataGrid_CheckedValueChanged(object sender, RoutedEventArgs e)
        {
            RefreshRecordCountText();
            ViewModel.UpdateHeaderCheckboxState();
        }

        private void RefreshRecordCountText()
        {
            int checkedCount = GetCheckedCount();
            int totalCount = dataGrid.Items.Count;
            textBoxRowCount.Text = ViewModel.GetRowCountText(checkedCount, totalCount);
        }

        /// <summary>
        /// Walks ItemsSource, so rows hidden by the filter are counted too, while
        /// RefreshRecordCountText takes its total from dataGrid.Items, the filtered view; an
        /// unbound grid counts zero.
        /// </summary>
        private int GetCheckedCount()
        {
            int checkedCount = 0;
            if (dataGrid.ItemsSource == null)
            {
                return checkedCount;
            }

            foreach (object row in dataGrid.ItemsSource)
            {
                if (((SignatureManagerListData)row).IsSelected)
                {
                    checkedCount++;
                }
            }
            return checkedCount;
        }

        private async void ButtonRefresh_OnClick(object sender, RoutedEventArgs e)
        {
            await LoadOrReloadSignatureManagerList();
        }

        /// <summary>
        /// The list is reloaded only when the settings dialog returns true; cancel or close leaves
        /// data and settings untouched.
        /// </summary>
        private async void ButtonSettings_OnClick(object sender, RoutedEventArgs e)
        {
            SignatureManagerSettings settings = new SignatureManagerSettings(ViewModel);
            bool? saved = settings.ShowDialog();
            if (saved == true)
            {
                ViewModel.SignatureManagerSettings.SaveSettings();
                await LoadOrReloadSignatureManagerList();
            }
        }

        /// <summary>
        /// Shared by Loaded, Refresh, Settings and date-range changes; preserveFilters is passed
        /// through to the view model's Refresh, and only the date-range handler sets it.
        /// </summary>
        private async System.Threading.Tasks.Task LoadOrReloadSignatureManagerList(bool preserveFilters = false)
        {
            ViewModel.IsLoading = true;
            Mouse.OverrideCursor = Cursors.Wait;

            // Refresh runs on a thread-pool task so the wait cursor and loading state stay
            // visible; the steps after the await touch controls and run back on the UI thread.
            await System.Threading.Tasks.Task.Factory.StartNew(() =>
                                                               {
                                                                   ViewModel.Refresh(preserveFilters);
                                                               });

            ViewModel.ResetCheckboxes(); //screen is fresh, treat it as such
            // Clearing the search box gives the reloaded list no leftover text search.
            SearchBox.Text = string.Empty;
            RefreshRecordCountText();

            Mouse.OverrideCursor = null;
            ViewModel.IsLoading = false;

            // Blacks out the days of the month that fall before the date ten years ago; for
            // example, on day 15 the first through the 14th are blocked, and on day 1 the test is
            // false and nothing is added.
            if (DateTime.Today.AddYears(-10) > DateTime.Today.AddYears(-10).MonthStart())
            {
                DateRangePicker.AddBlackoutDates(DateTime.Today.AddYears(-10).MonthStart(), DateTime.Today.AddYears(-10).AddDays(-1));
            }

            // Blacks out the future days of this month, from tomorrow through MonthEnd; on the
            // last day of the month nothing is added.
            if (DateTime.Today < DateTime.Today.MonthEnd())
            {
                DateRangePicker.AddBlackoutDates(DateTime.Today.AddDays(1), DateTime.Today.MonthEnd());
            }
        }

        private void ContextMenuCheckSelected_OnClick(object sender, RoutedEventArgs e)
        {
            SetAllSelectedCheckboxesToValue(true);
        }

        private void ContextMenuUncheckSelected_OnClick(object sender, RoutedEventArgs e)
        {
            SetAllSelectedCheckboxesToValue(false);
        }

        /// <summary>
        /// Acts on highlighted rows, not checked ones, and sets IsSelected, the flag
        /// GetCheckedCount counts; rows with CheckboxIsEnabled false keep their value.
        /// </summary>
        private void SetAllSelectedCheckboxesToValue(bool checkedValue)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            var selectedItems = dataGrid.SelectedItems.Cast<SignatureManagerListData>();
            foreach (var item in selectedItems)
            {
                if (item.CheckboxIsEnabled)
                {
                    item.IsSelected = checkedValue;
                }
            }

            RefreshUI();

            Mouse.OverrideCursor = null;
        }

        private void CheckBoxHeader_OnClick(object sender, RoutedEventArgs e)
        {
            RefreshUI();
        }

        /// <summary>
        /// Items.Refresh regenerates the rows, so checkbox bindings show values changed directly on
        /// the data objects.
        /// </summary>
        private void RefreshUI()
        {
            //Refresh the data grid's view to update checked row counts
            dataGrid.Items.Refresh();
            RefreshRecordCountText();
        }

        #region Interface Methods

        /// <summary>
        /// The window only opens modally through View.
        /// </summary>
        public void ViewModeless(SignatureManagerViewModel vm)
        {
            throw new System.NotSupportedException();
        }

        public void CloseView()
        {
            Close();
        }

        /// <summary>
        /// Runs the action synchronously on the UI thread: directly when already there, otherwise
        /// through Dispatcher.Invoke, which blocks the calling thread until it finishes.
        /// </summary>
        public void ExecuteOrInvoke(Action method)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(method);
            }
            else
            {
                method();
            }
        }

        #endregion

        private void DataGridRow_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            //If we've clicked inside a row's Details, let the user select text instead of expanding/collapsing
            if (ClickedOnRowDetails(e)) { return; }

            var row = (DataGridRow) sender;
            ExpandOrCollapseRowDetails(row);
        }

        /// <summary>
        /// Compares the runtime type name of the event source as a string, because the details
        /// presenter is the element that raises the event when the click lands in the details area.
        /// </summary>
        private static bool ClickedOnRowDetails(MouseButtonEventArgs e)
        {
            var item = e.Source;
            return item.GetType().Name == "DataGridDetailsPresenter";
        }

        /// <summary>
        /// Only one row's details stay open at a time. The clicked row's visibility is captured
        /// before collapsing the others, because that step also collapses the clicked row; read
        /// afterwards it would always be Collapsed, so the row could never be closed by clicking
        /// it.
        /// </summary>
        private void ExpandOrCollapseRowDetails(DataGridRow row)
        {
            Visibility clickedRowVisibility = row.DetailsVisibility;
            var data = (SignatureManagerListData) row.DataContext;
            CollapseAllOtherRowDetails();

            if (clickedRowVisibility == Visibility.Collapsed)
            {
                row.DetailsVisibility = Visibility.Visible;
                data.DisplayRowDetailsView = true;
            }
            else
            {
                data.DisplayRowDetailsView = false;
                row.DetailsVisibility = Visibility.Collapsed;
            }
        }

        private void CollapseAllOtherRowDetails()
        {
            CollapseRowDetailsInVisibleFrame();
            CollapseRowDetailsForAllDataItems();
        }

        /// <summary>
        /// ContainerFromIndex yields no row for items whose containers are not generated, so the
        /// data flags are also cleared over the whole list, including rows hidden by the filter.
        /// </summary>
        private void CollapseRowDetailsForAllDataItems()
        {
            foreach (var signatureManagerListData in ViewModel.ListData)
            {
                signatureManagerListData.DisplayRowDetailsView = false;
            }
        }

        private void CollapseRowDetailsInVisibleFrame()
        {
            for (int i = 0; i < dataGrid.Items.Count; i++)
            {
                var row = (DataGridRow) dataGrid.ItemContainerGenerator.ContainerFromIndex(i);
                if (row != null)
                {
                    row.DetailsVisibility = Visibility.Collapsed;
                    ((SignatureManagerListData)row.DataContext).DisplayRowDetailsView = false;
                }
            }
        }

        /// <summary>
        /// Takes no row argument; which note is edited is decided by the view model.
        /// </summary>
        private void ImageEditButton_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel.EditClinicalNote();
        }

        private void ButtonSignOrViewNote_OnClick(object sender, RoutedEventArgs e)
        {
            // First throws if no row has DisplayRowDetailsView set, so this button depends on a
            // row's details being open, and it uses the flag set by ExpandOrCollapseRowDetails.
            SignatureManagerListData SelectedNote = ViewModel.ListData.First(x => x.DisplayRowDetailsView);
            ViewModel.SignClinicalNote(SelectedNote);
        }

        private void ButtonSignOrViewSignature_OnClick(object sender, RoutedEventArgs e)
        {
            // Takes every checked note from the full list, filtered-out ones included; the view
            // model is called only when at least one is checked.
            var noteDataList = ViewModel.ListData
                                       .Select(x => x)
                                       .Where(x => x.IsSelected)
                                       .ToList();

            if (noteDataList.Any())
            {
                ViewModel.SignMultipleClinicalNotes(noteDataList);

                RefreshRecordCountText();
            }
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //Load Loading Gif into web browser
            if (LoadingHtmlString != null)
            {
                WebBrowserLoadingGraphic.NavigateToString(LoadingHtmlString);
            }

            await LoadOrReloadSignatureManagerList();
        }

        /// <summary>
        /// The reload keeps filters but clears the search box; rerunning the filter pass then
        /// resets checkboxes and refreshes the view against the new date range.
        /// </summary>
        private async void DateRangePicker_DateRangeChanged(object sender, RoutedEventArgs e)
        {
            await LoadOrReloadSignatureManagerList(preserveFilters: true);
            UpdateDataGridBasedOnFilters();
        }

        private void dataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // possible new selected patient and sig manager patient
            var selectedId = (dataGrid.SelectedItem as SignatureManagerListData)?.PatientId ?? 0;

            ViewModel.SelectedPatientId = selectedId;
            RefreshRecordCountText();
            ViewModel.UpdateHeaderCheckboxState();
        }

        public SettingsArray GetSaveSettings()
        {
            SettingsArray settings = new SettingsArray();
            settings.AddWPFFormInfo(this, true, true);
            return settings;
        }

        /// <summary>
        /// Errors are logged and not rethrown, so a bad settings file does not stop the window from
        /// opening.
        /// </summary>
        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            try
            {
                settings.ApplyWPFFormInfo(this);
            }
            catch (Exception ex)
            {
                _log.Error("Error applying settings", ex);
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SettingsEngine.GenerateSettingFile(this, CUSTFILENAME, ESettingFileType.User);
        }
		
		/// <summary>
		/// Only rows not marked IsFilteredOut are printed. The &amp;&amp; stops the report from
		/// being generated when GetPrinterSettings returns false, and the PDF is printed only if
		/// conversion succeeded.
		/// </summary>
		private void ButtonPrint_Click(object sender, RoutedEventArgs e)
        {
            var printOptions = new ListReportOptionsData()
            {
                RangeStartDate = ViewModel.DateFrom,
                RangeEndDate = ViewModel.DateTo,
                Notes = ViewModel.ListData.Where(x => !x.IsFilteredOut).ToList()

            };

            //Generate html string and save it to a temp file
            var report = new Reports.ReportMain();

            if (GetPrinterSettings(out PrinterSettings printerSettings)
                && report.GenerateReportFromSettings(printOptions, out ERegisteredReportDataType reportTemplate, out object reportResults))
            {
                // A random component keeps concurrent or repeated prints from reusing the same
                // temp file.
                string tempPdfName = Path.Combine(Path.GetTempPath(), "SignatureManagerList" + Path.GetRandomFileName() + ".pdf");
                if (ConvertHtmlToPdf(reportResults.ToString(), tempPdfName, reportTemplate.IsLandscape()))
                {
                    PrintPDF(tempPdfName, "SignatureManagerList", printerSettings);
                }
            }
        }

        /// <summary>
        /// Reads paper size, colour and orientation from the chosen queue's default print ticket;
        /// the return value is the dialog's result.
        /// </summary>
        private bool GetPrinterSettings(out PrinterSettings printerSettings)
        {
            var printDialog = new PrintDialog();
            bool? result = printDialog.ShowDialog();

            printerSettings = new PrinterSettings
                              {
                                  PrinterName = printDialog.PrintQueue.Name,
                                  DefaultPageSettings =
                                  {
                                      PaperSize = new PaperSize(printDialog.PrintQueue.DefaultPrintTicket.PageMediaSize.PageMediaSizeName?.ToString(),
                                                                (int) printDialog.PrintQueue.DefaultPrintTicket.PageMediaSize.Width.Value,
                                                                (int) printDialog.PrintQueue.DefaultPrintTicket.PageMediaSize.Height.Value),

                                      Color = printDialog.PrintQueue.DefaultPrintTicket.OutputColor == OutputColor.Color,
                                      Landscape = printDialog.PrintQueue.DefaultPrintTicket.PageOrientation == PageOrientation.Landscape
                                  }
                              };

            return result.Value;
        }

        /// <summary>
        /// The first argument takes the report's string form, passed to ConvertHtmlToFile with a
        /// null base URL; failures are logged and return false so ButtonPrint_Click skips printing.
        /// </summary>
        private bool ConvertHtmlToPdf(string htmlFileName, string pdfFileName, bool isLandscape)
        {
            var converter = CreateConverterInstance(PdfPageSize.Letter);

            converter.PdfDocumentOptions.PdfPageOrientation = isLandscape ? PdfPageOrientation.Landscape : PdfPageOrientation.Portrait;
            converter.PdfDocumentOptions.FitHeight = false;
            // FitWidth scales content to the Letter page width while FitHeight off lets long lists
            // flow onto further pages.
            converter.PdfDocumentOptions.FitWidth = true;

            converter.PdfDocumentOptions.LeftMargin = 0;
            converter.PdfDocumentOptions.RightMargin = 0;
            converter.PdfDocumentOptions.BottomMargin = 0;

            try
            {
                converter.ConvertHtmlToFile(htmlFileName, null, pdfFileName);
                return true;
            }
            catch (Exception ex)
            {
                _log.Error("Unable to convert HTML to PDF", ex);
                return false;
            }
        }

        /// <summary>
        /// Every page margin starts at zero and the HTML is laid out 700 units wide before scaling,
        /// with no wait before conversion.
        /// </summary>
        private HtmlToPdfConverter CreateConverterInstance(PdfPageSize pagesize)
        {
            var converter = new HtmlToPdfConverter
                            {
                                LicenseKey = "YOUR_EVOPDF_LICENSE_KEY",
                                HtmlViewerWidth = 700,
                                PdfDocumentOptions =
                                {
                                    LeftMargin = 0,
                                    TopMargin = 0,
                                    RightMargin = 0,
                                    BottomMargin = 0,
                                    PdfPageSize = pagesize
                                },
                                ConversionDelay = 0
                            };
            return converter;
        }

        /// <summary>
        /// Order matters: ApplyPrinterSettings copies the margins from settings, so they are zeroed
        /// first and the final margins, with a right margin of 5, are set only after the copy.
        /// </summary>
        private void PrintPDF(string fileName, string documentName, PrinterSettings settings)
        {
            var pdfPrint = CreateInit(documentName);
            settings.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            ApplyPrinterSettings(pdfPrint, settings);
            pdfPrint.DefaultPageSettings.Margins = new Margins(0, 5, 0, 0);

            pdfPrint.Print(fileName);
        }

        private PdfPrint CreateInit(string documentTitle)
        {
            var pdfPrint = new PdfPrint
                           {
                               LicenseKey = "YOUR_EVOPDF_PRINT_LICENSE_KEY",
                               DocumentName = documentTitle
                           };

            return pdfPrint;
        }

        private void ApplyPrinterSettings(PdfPrint pdfPrint, PrinterSettings settings)
        {
            pdfPrint.PrinterSettings.PrinterName = settings.PrinterName;
            pdfPrint.DefaultPageSettings.PaperSize = settings.DefaultPageSettings.PaperSize;
            pdfPrint.DefaultPageSettings.Margins = settings.DefaultPageSettings.Margins;
            // Colour mode depends on whether the printer supports colour, while the page setting
            // below comes from the print ticket's output colour.
            pdfPrint.Color = settings.SupportsColor ? PrintColor.Color : PrintColor.Monochrome;
            pdfPrint.DefaultPageSettings.Color = settings.DefaultPageSettings.Color;
            pdfPrint.DefaultPageSettings.Landscape = settings.DefaultPageSettings.Landscape;
        }
    }
}
