/*
 * Launches a module's form or object. It registers the module type with InstanceEnforcer and asks
 * whether this process may run. Under a per-module Monitor it then opens a native database
 * session, checks the open right, starts tracking and creates the object with Activator. When no
 * more instances are allowed, the enforcer is disposed and explanatory messages may be shown. A
 * created object hooks ApplicationExit, which releases the enforcer's mutex and the database
 * session and stops tracking. The LaunchForm overloads all go through LaunchObjectConstruction and
 * cast its result.
 */
using Pelnero.SingleInstance;
using Rallato.Common;
using Rallato.Common.Security;
using Rallato.Common.WinInvoke;
using Rallato.Shared.Legacy;
using System;
using System.Threading;
using System.Windows.Forms;
using Rallato.Shared.Nondb;
using Tracker = Rallato.Common.Tracker;


namespace Rallato.Splash
{
    public class Startup
    {
        private const int NO_RESTRICTION_COUNT = -1;
        private const int DEFAULT_MAX_PRESENTER_COUNT = 4;
        /// <summary>
        /// Kept for the life of the process so the native session stays open until ApplicationExit
        /// disposes it.
        /// </summary>
        private static OpenDummySession _dummy;
        /// <summary>
        /// ApplicationExit cleanup runs only while this is false.
        /// </summary>
        private static bool _splashRunning =false;
        private static string _monitorKey;

        public static object LaunchObjectConstruction(EPelneroModule eFormType, EPermission openRight, Type type, string[] args, bool ShowSplash)
        {
            object createdForm = null;

            // Must come before the first Enforcer read, because the enforcer's constructor uses
            // this module's instance limit.
            InstanceEnforcer.ModuleType = eFormType;

            // NoPreviousInstanceFound and InstanceAllowed both continue into the launch.
            if (InstanceEnforcer.Enforcer.HandlePrevInstance(args) != InstanceEnforcer.HandlePreviousInstanceReturnValue.NoMoreInstancesAllowed)
            {
                //Using a monitor to ensure that only one thread enters this block
                _monitorKey = eFormType.ToString();
                // TryEnter returns at once; if the lock is already held, creation is skipped and
                // null is returned.
                if (Monitor.TryEnter(_monitorKey))
                {
                    _dummy = new OpenDummySession();

                    if (_dummy.IsViable) //creates a dummy reference to the Rallato32.dll compatible interface. so that there always exists a reference to the Dll
                    {
                        //Ensuring that the current user has sufficient privileges to open the module
                        if (Password.CheckRights(openRight, 1))
                        {
                            Tracker.Tracker.Start(eFormType.ToString(), LegacyFuncs.GetSerialNumber());
                            Tracker.Tracker.TrackEvent("Open", null);

                            try
                            {
                                //Create an instance of the form passed in.
                                createdForm = Activator.CreateInstance(type);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.Message);
                                // Activator.CreateInstance wraps a constructor's exception in
                                // TargetInvocationException, so the constructor's own message and
                                // stack trace are on InnerException.
                                Console.WriteLine(ex.InnerException.Message);
                                // Example: an inner message "Perio Startup Patient Not Found" is
                                // tracked as the event "Err_PerioStartupPatientNotFound".
                                Tracker.Tracker.TrackEvent("Err_" + ex.InnerException.Message.Replace(" ", string.Empty), LegacyFuncs.GetSerialNumber() + Tracker.Tracker.TrackDelimeter + ex.InnerException.StackTrace, true);
                                //Message the user that something went wrong with their creation of the form
                                //If it is perio put up a unique messageBox otherwise just put up a generic message
                                if (eFormType == EPelneroModule.Perio && ex.InnerException.Message == "Invalid Perio Startup Patient")
                                {
                                    MessageBox.Show("Cannot run Perio outside of Pelnero.", "Pelnero Dental Systems", MessageBoxButtons.OK);
                                }
                                else if (eFormType == EPelneroModule.Perio && ex.InnerException.Message == "Perio Startup Patient Not Found")
                                {
                                    MessageBox.Show("Unable to get Patient information from database.", "Pelnero Dental Systems", MessageBoxButtons.OK);
                                }
                                else
                                {
                                    MessageBox.Show("Unable to launch " + eFormType.ToString() + " module");
                                }
                            }
                        }
                        else
                        {
                            //Not allowed. Just quit as this is a big issue.
                            InstanceEnforcer.Enforcer.Dispose();
                        }
                    }
                    else
                    {
                        //release the instance enforcer
                        InstanceEnforcer.Enforcer.Dispose();
                    }
                    // Released once all the branches above have finished.
                    Monitor.Exit(_monitorKey);
                }

                //if we started a module to launch
                if (createdForm != null)
                {
                    //release the shared resources when the application exits
                    Application.ApplicationExit += Application_ApplicationExit;
                }
            }
            else //show up in the front
            {
                // A refused process never owns a mutex, so this mostly just stops the enforcer's
                // finalizer from running.
                InstanceEnforcer.Enforcer.Dispose();

                // The Presenter message appears unless the PRESENTER MaxCount setting reads 1.
                if (eFormType == EPelneroModule.Presenter && RegFuncs.GetAppSettingsInt("PRESENTER", "MaxCount", 4) != 1)
                {
                    MessageBox.Show("To run another instance of Treatment Planner, you must first close out of the other Treatment Planners, or increase the number of instances allowed in Office Manager | Maintenance | Practice Setup | Preferences | General Options | Instances of Treatment Planner.", "Pelnero Dental Systems", MessageBoxButtons.OK);
                }
                if (eFormType == EPelneroModule.PresenterShowMode)
                {
                    MessageBox.Show("Another show is already running. \nOnly one show can be presented at a time.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }


            Form radxIntegrationForm = createdForm as Form;
            // Show-mode forms are left where they are; any other created form is raised and given
            // focus.
            if (radxIntegrationForm != null && eFormType != EPelneroModule.PresenterShowMode)
            {
                radxIntegrationForm.BringToFront();
                radxIntegrationForm.Activate();
                Win32.SetForegroundWindow(radxIntegrationForm.Handle);
            }

            return createdForm;
        }

        private static void Startup_HandleCreated(object sender, EventArgs e)
        {
            (sender as Form).Cursor = Cursors.WaitCursor;
        }

        private static void CreatedForm_Shown(object sender, EventArgs e)
        {
            (sender as Form).Cursor = Cursors.Default;
        }

        public static Form LaunchForm(EPelneroModule eFormType, EPermission openRight, Type type, string[] args)
        {
            return (Form)LaunchObjectConstruction(eFormType, openRight, type, args, true);
        }

        public static Form LaunchForm(EPelneroModule eFormType, EPermission openRight, Type type, string[] args, bool ShowSplash)
        {
            return (Form)LaunchObjectConstruction(eFormType, openRight, type, args, ShowSplash);
        }
        /// <summary>
        /// Returns null when nothing was created or the created object isn't a T.
        /// </summary>
        public static T LaunchForm<T>(EPelneroModule eFormType, EPermission openRight, string[] args, bool ShowSplash = true) where T : class
        {
            return LaunchObjectConstruction(eFormType, openRight, typeof(T), args, ShowSplash) as T;
        }

        /// <summary>
        /// Disposing the enforcer releases the instance mutex so that another process can take this
        /// slot.
        /// </summary>
        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            if (!_splashRunning)
            {
                InstanceEnforcer.Enforcer.Dispose();

                if (_dummy != null)
                    _dummy.Dispose();

                Tracker.Tracker.StopTracking();
            }
        }

    }
}
