/*
 * Builds a capture form and its view model, links each to the other, shows the view and returns
 * whatever image the view model holds once it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Rallato.Document.CommonUtils.CaptureDevices.CaptureForms;

namespace Rallato.Document.CommonUtils
{
    public class ScreenCaptureExecuteController
    {
        public static Image ExecuteScreenCapture()
        {
            ScreenCaptureExecuteForm view = new ScreenCaptureExecuteForm();
            
            CaptureDevices.ScreenCaptureExecuteFormViewModel viewModel = new CaptureDevices.ScreenCaptureExecuteFormViewModel(view);
                        
            view.viewModel = viewModel;

            if (viewModel.LaunchView() != DialogResult.OK)
            {
                Console.WriteLine("An error has occurred");
            }

            // This line runs for every dialog result, so the caller has to check the returned
            // image itself.
            return viewModel.CapturedImage;
        }        
    }    
}
