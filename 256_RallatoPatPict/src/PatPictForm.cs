/*
 * Hosts a patient picture dialog behind an invisible form, with the patient chosen by a
 * "/ID<number>" command-line argument. The constructor reads the first argument and raises the
 * patient alert, Load creates the dialog and routes its FormClosed and Activated events to this
 * form's handlers, and Shown displays it. Later launches arrive through StartupNextInstance: a
 * single ID argument switches the open dialog to another patient, and a second argument of "Close"
 * closes it. Closing the dialog closes this form too, which ends the application.
 */
using Rallato.Common;
using Rallato.PatPicture;
using Rallato.POAssist;
using Rallato.Shared.Legacy;
using Brivino.Logging;
using Microsoft.VisualBasic.ApplicationServices;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Rallato.PatPict
{
    public class PatPictForm : Form
    {
        private const int SW_RESTORE = 9;  // restore from being minimized

        private Patient m_selectedPatient;
        private PatPictureDlg m_patPictureDlg;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        [DllImport("user32.dll")]
        private static extern IntPtr GetLastActivePopup(IntPtr hWnd);

        public PatPictForm()
        {
            InitializeComponent();
            // Later launches do not start a second process; their arguments are delivered to this
            // handler instead.
            SingleInstanceApplication.Application.StartupNextInstance += new Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventHandler(Application_StartupNextInstance);

            if (SingleInstanceApplication.Application.CommandLineArgs.Count > 0)
            {
                // The constructor runs before Load, so the patient set here is the one Load
                // checks.
                int id = GetPatientIDFromArgs(SingleInstanceApplication.Application.CommandLineArgs[0]);
                m_selectedPatient = new Patient(id);
                if (m_selectedPatient.IsValid)
                {
                    LegacyFuncs.PopupPatientAlert(Handle, m_selectedPatient.PatientId, EPatientAlertDisplayAreas.PatientPicture);
                }
            }
        }

        private void Application_StartupNextInstance(object sender, StartupNextInstanceEventArgs e)
        {
            //Brings the new instance to the foreground
            e.BringToForeground = true;
            SetPatPictDlgForeground();
            // For example, "/ID7" switches the dialog to patient 7, and "/ID7 Close" closes it.
            if (e.CommandLine.Count == 1)
            {
                int patId = GetPatientIDFromArgs(e.CommandLine[0]);
                m_selectedPatient = new Patient(patId);
                // An unknown patient closes the dialog, and through its FormClosed handler the
                // whole application.
                if (!m_selectedPatient.IsValid)
                {
                    m_patPictureDlg.Close();
                    return;
                }
                //update patient picture to new patient. No need to re-instantiate a new dlg
                if (m_patPictureDlg != null)
                {
                    m_patPictureDlg.SetPatPicPatient(m_selectedPatient);
                    SetPatPictDlgForeground();
                }
            }
            else if (e.CommandLine.Count > 1)
            {
                //This is a formal way the app can be closed from another instance of the app.
                string command = e.CommandLine[1];
                if (String.Compare(command, "Close") == 0)
                {
                    m_patPictureDlg.Close();
                }
            }
        }

        /// <summary>
        /// For example, "/ID42" gives 42. Only the prefixes "/ID", "/id" and "/Id" are accepted,
        /// and anything else, null, or a bare "/ID" gives 0. int.Parse throws a FormatException if
        /// the text after the prefix is not an integer.
        /// </summary>
        public static int GetPatientIDFromArgs(string args)
        {
            int id = 0;
            if (args != null && args.Length > 3)
            {
                if (args.StartsWith("/ID") || args.StartsWith("/id") || args.StartsWith("/Id"))
                {
                    id = int.Parse(args.Substring(3));
                }
            }
            return id;
        }

        private void PatPictForm_Load(object sender, EventArgs e)
        {
            if (!m_selectedPatient.IsValid)
            {
                Close();
                return;
            }

            // The dialog shares this form's handlers, so activating it or closing it acts on this
            // form too.
            m_patPictureDlg = new PatPictureDlg(m_selectedPatient);
            if (m_patPictureDlg != null)
            {
                m_patPictureDlg.FormClosed += new FormClosedEventHandler(PatPictForm_FormClosed);
                m_patPictureDlg.Activated += new EventHandler(PatPictForm_Activated);
                m_patPictureDlg.SetPatPicPatient(m_selectedPatient);
            }
        }

        private void SetPatPictDlgForeground()
        {
            // The dialog is skipped when it is missing, disposed or flagged as minimized.
            if (m_patPictureDlg != null && !m_patPictureDlg.IsDisposed && !m_patPictureDlg.Minimized)
            {
                m_patPictureDlg.Focus();
                IntPtr PPdialogHandle = m_patPictureDlg.Handle;
                if (PPdialogHandle != IntPtr.Zero)
                {
                    // A minimized window is restored asynchronously. Otherwise its last active
                    // popup, such as an open child dialog, is brought forward ahead of the dialog
                    // itself.
                    if (IsIconic(PPdialogHandle))
                    {
                        ShowWindowAsync(PPdialogHandle, SW_RESTORE);
                    }
                    else
                    {
                        IntPtr hWndPopup = GetLastActivePopup(PPdialogHandle);
                        if (hWndPopup != IntPtr.Zero)
                        {
                            SetForegroundWindow(hWndPopup);
                        }
                        else
                        {
                            SetForegroundWindow(PPdialogHandle);
                        }
                    }
                }
            }

        }

        private void PatPictForm_Shown(object sender, EventArgs e)
        {
            if (m_patPictureDlg != null)
            {
                // The dialog is shown only here, after Load has finished building it.
                m_patPictureDlg.Show();
            }
            SetPatPictDlgForeground();
        }

        private void PatPictForm_Activated(object sender, EventArgs e)
        {
            SetPatPictDlgForeground();
            if (m_patPictureDlg != null)
            {
                m_patPictureDlg.Minimized = false;
            }
        }


        /// <summary>
        /// Called both when the dialog closes and when this form closes. Clearing the patient first
        /// means the Close call below re-enters this handler only once, and that second pass does
        /// nothing.
        /// </summary>
        private void PatPictForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_selectedPatient != null)
            {
                m_selectedPatient = null;
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Zero opacity keeps the host form invisible, so only the dialog is seen. The form's
        /// lifecycle handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(PatPictForm));
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(48, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // PatPictForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PatPictForm";
            this.Opacity = 0D;
            this.Text = "Pelnero Patient Picture";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PatPictForm_FormClosed);
            this.Shown += new System.EventHandler(this.PatPictForm_Shown);
            this.Activated += new System.EventHandler(this.PatPictForm_Activated);
            this.Load += new System.EventHandler(this.PatPictForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public delegate int WindowProcDelegate(System.IntPtr hw, System.IntPtr uMsg, System.IntPtr wParam, System.IntPtr lParam);
    }
}
