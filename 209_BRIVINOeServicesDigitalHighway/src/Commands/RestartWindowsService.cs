using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using System.IO;
using System.Management;
using System.CodeDom.Compiler;
using System.CodeDom;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
  public class RestartWindowsService : ICommand
  {
    #region ICommand Implementation
    public string Execute(string parameters, IBroker broker, string transactionId)
    {
      backgroundWorkerThread.DoWork += new DoWorkEventHandler(backgroundWorkerThread_DoWork);

      CommandResponse response = new CommandResponse();
      response.Type = this.GetType().ToString();
      string tempWorkingFolder = Path.Combine(Environment.CurrentDirectory, Guid.NewGuid().ToString());

      try
      {
        ArrayList arguments = new ArrayList(new object[] { parameters, broker, transactionId });

        backgroundWorkerThread.RunWorkerAsync(arguments);
      }
      catch (Exception exception)
      {
        Logger.Error("Could not restart the Digital Highway Windows Service.", exception);
      }

      response.Status = CommandResponseStatus.Success;
      response.Result = "Started the Process to restart the Windows Service.";

      string retValue = Serialization.XmlSerialize<CommandResponse>(response);
      return retValue;
    }
    #endregion

    #region Private Section

    private BackgroundWorker backgroundWorkerThread = new BackgroundWorker();

    private void backgroundWorkerThread_DoWork(object sender, DoWorkEventArgs e)
    {
      this.SetupEnvironment();

      IBroker broker = (IBroker)((ArrayList)e.Argument)[1];
      string transactionId = (string)((ArrayList)e.Argument)[2];

      this.IssueEDARestart(broker, transactionId);
      this.CreateWindowsServiceRestartProgram();

      ProcessStartInfo startInfo = new ProcessStartInfo();
      startInfo.FileName = "WindowsServiceRestarter.exe";
      startInfo.WindowStyle = ProcessWindowStyle.Normal;
      startInfo.UseShellExecute = false;

      Process pro = Process.Start(startInfo);
      pro.WaitForExit();
    }

    private void IssueEDARestart(IBroker broker, string transactionId)
    {
      List<string> subscribers = Serialization.XmlDeserialize<List<string>>(broker.SubscriberAddresses);

      foreach (string subscriber in subscribers)
      {
        CommandRequest request = new CommandRequest();
        request.Type = "BRIVINO.eServices.DigitalHighway.Commands.ExecuteEvent, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
        request.TargetBrokerAddress = subscriber;
        request.TransactionId = transactionId;
        request.Parameters = "EDA_RESTART";

        broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(request));
      }
    }

    private void SetupEnvironment()
    {
      Environment.CurrentDirectory = System.IO.Path.GetTempPath();
    }

    private void CreateWindowsServiceRestartProgram()
    {
      string[] windowsServiceRestarter = { @"  using System;
                                                    using System.Collections.Generic;
                                                    using System.Text;
                                                    using System.ServiceProcess;
                                                    using System.Management;
                                                    using System.IO;
                                                    using System.Diagnostics;
                                                    using System.Threading;

                                                    namespace WindowsServiceRestarter
                                                    {
                                                        class Program
                                                            {
                                                                static void Main(string[] args)
                                                                    {
                                                                        string serviceName = ""Digital Highway Server"";
                                                                        
                                                                        ShutDownWindowsService(serviceName);
                                                                        StartWindowsService(serviceName);
                                                                    }

                                                                    private static void ShutDownWindowsService(string serviceName)
                                                                    {
                                                                        ServiceController service = new ServiceController(serviceName);
                                                                        if (service.Status != ServiceControllerStatus.Stopped)
                                                                        {
                                                                            service.Stop();
                                                                            service.WaitForStatus(ServiceControllerStatus.Stopped);
                                                                        }
                                                                    }
                                                                    private static void StartWindowsService(string serviceName)
                                                                    {
                                                                        ServiceController service = new ServiceController(serviceName);
                                                                        if(service.Status != ServiceControllerStatus.Running)
                                                                        {
                                                                            service.Start();                                                                            
                                                                        }
                                                                    }
                                                                }
                                                    }                                           
                                                  " };

      CodeDomProvider cs = new Microsoft.CSharp.CSharpCodeProvider();

      CompilerParameters cp = new CompilerParameters();
      cp.GenerateExecutable = true;
      cp.OutputAssembly = "WindowsServiceRestarter.exe";
      cp.GenerateInMemory = false;
      cp.IncludeDebugInformation = false;
      cp.ReferencedAssemblies.Add("System.Management.dll");
      cp.ReferencedAssemblies.Add("System.ServiceProcess.dll");
      cp.ReferencedAssemblies.Add("System.dll");
      cp.ReferencedAssemblies.Add("System.Xml.dll");
      cp.ReferencedAssemblies.Add("System.Data.dll");

      CompilerResults results = cs.CompileAssemblyFromSource(cp, windowsServiceRestarter);

      if (results.Errors.Count > 0)
      {
        string compilerError = "Compiler Error: ";
        foreach (CompilerError compErr in results.Errors)
        {
          compilerError = compilerError + string.Format(
                      "Line:{0} Error:{1} '{2}'",
                      compErr.Line, compErr.ErrorNumber, compErr.ErrorText);
        }
        throw new Exception(compilerError);
      }
    }
    #endregion
  }
}
