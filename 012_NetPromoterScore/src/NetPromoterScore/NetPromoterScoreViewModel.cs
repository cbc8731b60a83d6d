/*
 * Holds the survey HTML and the window size. It also gives the primary screen's working area in
 * device-independent units, dividing physical pixels by the display scaling factor. For example,
 * bounds of 3840 pixels against a SystemParameters width of 1920 give a factor of 2. A 3840×2100
 * working area then becomes 1920×1050.
 */
using System;
using System.Windows;
using System.Windows.Forms;

namespace NetPromoterScore
{
    public class NetPromoterScoreViewModel
    {
        public string PageHtml { get; set; }
        /// <summary>
        /// Screen sizes are computed once, when the view model is constructed.
        /// </summary>
        public int ScreenHeight { get; set; } = GetScreenHeight();
        public int ScreenWidth { get; set; } = GetScreenWidth();
        public int WindowHeight { get; set; } = 450;
        public int WindowWidth { get; set; } = 1000;

        private static int GetScreenWidth()
        {
            return (int)Math.Round(Screen.PrimaryScreen.WorkingArea.Width / GetWindowsScalingFactor());
        }

        private static int GetScreenHeight()
        {
            return (int)Math.Round(Screen.PrimaryScreen.WorkingArea.Height / GetWindowsScalingFactor());
        }

        public static double GetWindowsScalingFactor()
        {
            // Physical pixel width divided by the width in device-independent units gives the
            // scale, for example 1.5 at 150%.
            return Screen.PrimaryScreen.Bounds.Width / SystemParameters.PrimaryScreenWidth;
        }
    }
}
