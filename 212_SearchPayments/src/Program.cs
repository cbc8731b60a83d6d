/*
 * Opens the payment search window only when the first command-line argument starts with the /sp
 * switch; otherwise it shows a stop message. An external startup helper builds the form, which
 * then runs as the message loop, and any exception during launch is written to the console and
 * shown in a dialog.
 */
using System;
using System.Windows.Forms;

namespace SearchPayments
{
  static class Program
  {

    #region Static Methods
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main( string[] args )
    {
      try
      {
        // Only execute if the args passed in indicate that we have been spawned via Pelnero's process utility.
        if( args.Length != 0 )
        {
          // Trimming lets an argument padded with spaces, such as " /sp", still match.
          string sTest = args[ 0 ].Trim();

          // Only the first three characters are compared, case-insensitively, so "/SP" and "/spx"
          // pass while "/s" does not.
          if( string.Compare( "/sp", 0, sTest, 0, 3, true, System.Globalization.CultureInfo.InvariantCulture ) == 0 )
          {
            // These calls must come before any window is created, because
            // SetCompatibleTextRenderingDefault throws once one exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault( false );


            SearchPaymentsForm frmMainForm = (SearchPaymentsForm)Rallato.Splash.Startup.LaunchForm( Rallato.Common.EPelneroModule.Ledger, Rallato.Common.Security.EPermission.NoPasswordRequired, typeof( SearchPaymentsForm ), null, false );
            // A null form means the process ends without starting a message loop.
            if( frmMainForm != null )
              Application.Run( frmMainForm );
          }
          else
          {
            MessageBox.Show( "Search Payments cannot be run outside of Pelnero.", "Search Payments", MessageBoxButtons.OK, MessageBoxIcon.Stop );
          }
        }
        else
        {
          MessageBox.Show( "Search Payments cannot be run outside of Pelnero.", "Search Payments", MessageBoxButtons.OK, MessageBoxIcon.Stop );
        }
      }
      catch( Exception ex )
      {
        Console.WriteLine( "Error launching search payments : " + ex.Message );
        MessageBox.Show( "Unable to launch Search Payments.  \n If the problem persists please contact Pelnero Support.", "Pelnero Dental Systems, Inc.", MessageBoxButtons.OK, MessageBoxIcon.Stop );
      }
    }
    #endregion
  }
}
