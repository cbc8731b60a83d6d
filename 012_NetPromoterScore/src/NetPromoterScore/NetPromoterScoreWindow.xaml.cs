/*
 * Hosts the NPS survey in a WebBrowser window that stays hidden until the survey content appears.
 * Bind sizes the window and loads the HTML. It starts a 15-second one-shot timer, then shows and
 * hides the window at off-screen coordinates. When the timer ticks, it checks the active element's
 * HTML for the survey container. If found, the window moves to the bottom-right of the working
 * area and is shown; otherwise it stays hidden. Clicking the close image closes the window.
 */
using System;
using Brivino.Logging;
using NetPromoterScore.Interfaces;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using mshtml;

namespace NetPromoterScore
{
    public partial class NetPromoterScoreWindow : Window, INetPromoterScoreView
    {
        private readonly ILog _log = Logging.MakeLogger(typeof(NetPromoterScoreWindow));
        private readonly int secondsToWaitForHtmlCheck = 15;
        /// <summary>
        /// Valid only after Bind has set DataContext.
        /// </summary>
        private NetPromoterScoreViewModel ViewModel => (NetPromoterScoreViewModel)DataContext;
        /// <summary>
        /// DispatcherTimer ticks on the UI thread, so the tick handler can read the browser
        /// document and move the window directly.
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// Gap in device-independent units kept between the window and the right and bottom edges
        /// of the working area.
        /// </summary>
        private readonly int PADDING = 20;

        public NetPromoterScoreWindow()
        {
            InitializeComponent();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (ElementIsFoundInHtml("pendo-guide-container"))
            {
                DisplaySurvey();
            }

            // The check happens once. If the container is not present at this tick, the survey is
            // never displayed by this window.
            timer.Stop();
        }

        private void DisplaySurvey()
        {
            _log.Info("NPS survey found. Displaying survey...");
            Left = GetWindowStartingXPosition();
            Top = GetWindowStartingYPosition();
            Show();
        }

        private bool ElementIsFoundInHtml(string elementName)
        {
            _log.Info("Checking if NPS survey is available...");
            try
            {
                // Only the active element's outer HTML is searched, not the whole document. A
                // document that is not IHTMLDocument2, or a null element, yields null and so
                // false.
                var content = ((webBrowser.Document as IHTMLDocument2)?.activeElement?.outerHTML);
                return content?.Contains(elementName) ?? false;
            }
            catch (Exception ex)
            {
                _log.Warn("Error checking if NPS survey is available.", ex);
                return false;
            }
        }

        public void Bind(NetPromoterScoreViewModel vm)
        {
            DataContext = vm;
            SetWindowDimensionsAndPosition();
            // Navigation starts before the timer, so the 15 seconds count from the start of
            // loading.
            webBrowser.NavigateToString(vm.PageHtml);
            StartTimerToWaitForHtmlToLoad();
            LaunchHiddenSurvey();
        }

        private void SetWindowDimensionsAndPosition()
        {
            Height = ViewModel.WindowHeight;
            Width = ViewModel.WindowWidth;
            Left = GetWindowStartingXPosition();
            Top = GetWindowStartingYPosition();
            _log.Info($"Hidden NPS survey WPF window being created. Height: {Height} Width: {Width} Left: {Left} Top: {Top}...");
        }

        private double GetWindowStartingYPosition()
        {
            // With ScreenHeight 1050, Height 450 and padding 20, Top = 580. Likewise, width 1920 −
            // 1000 − 20 gives Left = 900.
            return ViewModel.ScreenHeight - Height - PADDING;
        }

        private double GetWindowStartingXPosition()
        {
            return ViewModel.ScreenWidth - Width - PADDING;
        }

        private void LaunchHiddenSurvey()
        {
            // Moves the window fully off-screen at negative coordinates before Show and Hide, so
            // the window is created without becoming visible. DisplaySurvey restores the on-screen
            // position later.
            Top = -Height;
            Left = -Width;
            Show();
            Hide();
        }

        private void StartTimerToWaitForHtmlToLoad()
        {
            timer.Interval = TimeSpan.FromSeconds(secondsToWaitForHtmlCheck);
            timer.Tick += timer_Tick;
            timer.Start();
        }

        public void View(NetPromoterScoreViewModel vm)
        {
            // Both View and ViewModeless go through Bind; neither blocks the caller.
            Bind(vm);
        }

        private void ImageClose_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }

        public void ViewModeless(NetPromoterScoreViewModel vm)
        {
            Bind(vm);
        }
    }
}
