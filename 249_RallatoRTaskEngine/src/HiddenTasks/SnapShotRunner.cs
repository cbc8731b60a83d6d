using System;
using System.Diagnostics;
using System.Timers;
using Rallato.Common.PartnerComponents;
using Rallato.Common.RecurringTasks;
using Rallato.PORep.Misc;
using Rallato.Persist.Core;
using Rallato.Shared.Nondb;

namespace Rallato.RTask.Engine.HiddenTasks
{
    /// <summary>
    /// This is the first our hidden tasks. WE use it to run the monthly snapshot.
    /// </summary>
    public class SnapShotRunner : IHiddenTaskManager, IHiddenTaskTemplate
    {
        private readonly Timer _timer;
        private AddLogData _addLogEntryCallback;
        private LifePulse _stillAliveCallback;
        private Process _theProcess;
        private int _timerElaspedCount;
        private bool _errorWithProcess;

        /// <summary>
        /// Gets the title that will be used for tasks based upon this template.
        /// This title will be used when presenting the task manager as an
        /// option to the user.
        /// </summary>
        /// <value></value>
        public string Title
        {
            get
            {
                return "Nightly Snapshot";
            }
        }

        /// <summary>
        /// Gets the priority.
        /// </summary>
        /// <value>The priority.</value>
        public int Priority
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Gets the GUID that is associated with this manager.
        /// </summary>
        /// <value></value>
        public string GUID
        {
            get
            {
                return "ED1B064A-65DB-4942-8883-9E98C8D8339E";
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SnapShotRunner"/> class.
        /// </summary>
        public SnapShotRunner()
        {
            // The timer ticks once a minute. Each tick pulses the runner and counts toward the
            // 35-minute limit.
            _timer = new Timer { Interval = 60000 }; // 60 seconds
            _timer.Elapsed += Timer_Elapsed;
            _timerElaspedCount = 0;
        }

        /// <summary>
        /// Handles the Elapsed event of the Timer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Timers.ElapsedEventArgs"/> instance containing the event data.</param>
        void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // A pulse resets the runner's own timeout, so a long snapshot is not killed by
            // TaskRunnerBase.
            if (_stillAliveCallback != null)
            {
                _stillAliveCallback();
                // we have to reset the timer
                _timer.Stop();
                _timer.Start();
            }
            _timerElaspedCount++;
            // Thirty-five ticks of 60 seconds give 35 minutes. Setting _errorWithProcess before
            // Kill makes the Exited handler skip the status check.
            if(_timerElaspedCount >= 35)
            {
                _errorWithProcess = true;
                _theProcess.Kill();
                Log(ELogLevel.Error, "Snapshot took longer than 35 minutes so it was aborted.");
            }
        }

        /// <summary>
        /// Logs the specified level.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <param name="text">The text.</param>
        private void Log(ELogLevel level, string text)
        {
            if(_addLogEntryCallback != null)
                _addLogEntryCallback(level, text);
        }

        /// <summary>
        /// Processes the task.
        /// </summary>
        /// <param name="addLogEntryCallback">The add log entry callback.</param>
        /// <param name="stillAliveCallback">The still alive callback.</param>
        /// <returns></returns>
        public bool ProcessTask(AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
        {
            _addLogEntryCallback = addLogEntryCallback;
            _stillAliveCallback = stillAliveCallback;

            return RunSnapshot();
        }

        /// <summary>
        /// Determines whether [there is a current snap shot].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [there is a current snap shot]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsThereACurrentSnapShot()
        {
            DateTime currentTime = Connection.GetTheServerTime();
            int year = OptionsRecord.GetOptionsValue("MONTHEND",
                                                     "LastSnapShotYear", -1);
            int month = OptionsRecord.GetOptionsValue("MONTHEND",
                                                      "LastSnapShotMonth", -1);
            // A missing value (-1) or a snapshot from an earlier year or month means this month
            // still needs a snapshot. For example, last 2023/12 against server time 2024/01
            // returns false.
            if (year <= -1 ||
                month <= -1 ||
                year < currentTime.Year ||
                (year == currentTime.Year && month < currentTime.Month))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Updates the snap shot date in options.
        /// </summary>
        private void UpdateSnapShotDateInOptions()
        {
            DateTime currentTime = Connection.GetTheServerTime();
            // The server time is used rather than the local clock, so the month matches
            // IsThereACurrentSnapShot.
            OptionsRecord.SetOptionsValue("MONTHEND",
                                          "LastSnapShotYear", currentTime.Year);
            OptionsRecord.SetOptionsValue("MONTHEND",
                                          "LastSnapShotMonth", currentTime.Month);
        }

        /// <summary>
        /// Setups the process.
        /// </summary>
        private void SetupTheProcess()
        {
            string pelneroPath = RegFuncs.GetPelneroExePath();
            _theProcess = new Process();
            _theProcess.StartInfo.FileName = "Snapshot.exe";
            // These arguments run a silent month-end snapshot that leaves out images, documents
            // and UI data.
            _theProcess.StartInfo.Arguments = "/mode:silent /reason:MonthEndUpdate,MEU /excludeimages /excludedocs /excludeUI";
            _theProcess.StartInfo.WorkingDirectory = pelneroPath;
            // Exited fires only when EnableRaisingEvents is set.
            _theProcess.EnableRaisingEvents = true;
            _theProcess.Exited += TheProcess_Exited;
        }

        /// <summary>
        /// Runs the snapshot.
        /// </summary>
        /// <returns></returns>
        private bool RunSnapshot()
        {
            bool results = false;
            try
            {
                if (!IsThereACurrentSnapShot())
                {
                    string databasePath = RegFuncs.GetDatabasePath();
                    // The Create status is reset to none first, so a stale success from an earlier
                    // run cannot mark this run as done.
                    RegFuncs.WriteIniString("Status", "Create", "none", databasePath + "DSF.ini");
                    SetupTheProcess();
                    string cert;
                    bool good;
                    // The executable in the working directory must pass the signature check before
                    // it is started.
                    if (CertValidator.CertificateChecker.EnsureFileIsProperlySigned(System.IO.Path.Combine(_theProcess.StartInfo.WorkingDirectory, _theProcess.StartInfo.FileName), false, out cert, out good))
                    {
                        if (good)
                        {
                            Console.WriteLine(cert);
                            Log(ELogLevel.Error, cert);
                        }
                        _theProcess.Start();
                        _timer.Start();
                        // Polling blocks this thread until the process exits. Ticks on the timer
                        // thread keep the pulse going.
                        while (!_theProcess.HasExited)
                        {
                            System.Threading.Thread.Sleep(500);
                        }
                        // WaitForExit also lets the asynchronous Exited handler finish before
                        // _errorWithProcess is read.
                        _theProcess.WaitForExit();
                        if (!_errorWithProcess)
                        {
                            results = true;
                        }
                    }
                    else
                    {
                        Console.WriteLine(cert);
                        Log(ELogLevel.Error, cert);
                    }
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine("[E]Snapshot Runner : " + ex.Message);
                Log(ELogLevel.Error, "Exception Occurred : " + ex.Message);
            }
            return results;
        }

        /// <summary>
        /// Handles the Exited event of the TheProcess control.
        /// </summary>
        private void TheProcess_Exited(object sender, EventArgs e)
        {
            if (!_errorWithProcess)
            {
                string databasePath = RegFuncs.GetDatabasePath();
                string status = RegFuncs.GetIniString("Status", "Create", "none", databasePath + "DSF.ini");
                // The tool writes success to DSF.ini. Only then is the month recorded, which stops
                // more runs this month.
                if (String.Compare(status, "success") == 0)
                {
                    UpdateSnapShotDateInOptions();
                }
                else
                {
                    _errorWithProcess = true;
                    Log(ELogLevel.Error, "SnapShot was not completed successfully.");
                }
            }
            _timer.Stop();
        }
    }
}
