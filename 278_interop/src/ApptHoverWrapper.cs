/*
 * Runs the appointment hover window setup routine through one instance method.
 */
using Rallato.ApptBook.API.HoverWindow;
using Rallato.Shared.Nondb; 

    public class ApptHoverWrapper
    {
    
        public void SetupApptHoverWindow()
        {
           SetupHoverWindow.Launch();
        }
    }
