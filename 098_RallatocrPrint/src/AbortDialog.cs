using System;
using System.Windows.Forms;
using System.Threading;
using Rallato.Shared.Nondb;

namespace Rallato.crPrint
{
	// C++ application components will use this interface. This allows the interface between C# and C++
	// to be kept to a minimum.
	public class AbortDialog : Rallato.Shared.Nondb.IAbortDlg
	{
		private AbortDlg	m_abortDlg;

		/////////////////////////////////////////////////////
		// member functions
		/////////////////////////////////////////////////////
		public AbortDialog() 
		{
		}

		public void RunAbortDialog(int NumberOfCycles, string title)
		{
			try
			{
				// Create an instance of the dialog, and start it going in its own thread.
				m_abortDlg = new AbortDlg(NumberOfCycles, title);
				// The form is built on the calling thread but runs its message loop on a new STA
				// thread, as Windows Forms requires. Being a background thread, it does not keep
				// the process alive.
				Thread t = new Thread(new ThreadStart(m_abortDlg.RunAbourtDlg));
				t.IsBackground = true;
				t.SetApartmentState(ApartmentState.STA);
				t.Start();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message,
								"Abort Dialog",
								MessageBoxButtons.OK,
								MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// The other methods assume RunAbortDialog has already created the dialog.
		/// </summary>
		public void UpdateStatus(String status)
		{
			// this method will be called from within the abort dialog thread
			// however the application calling this function could be in a different
			// thread itself.
			m_abortDlg.UpdateStatus(status);
		}

		public void CloseDialog()
		{
			m_abortDlg.CloseDialog();
		}

		public bool UserAborted()
		{
			return m_abortDlg.UserAborted();
		}

    public void ResetAbortDlg(int NumberOfCycles, string title)
    {
      m_abortDlg.ResetAbortDlg(NumberOfCycles, title);
    }
	}
}
