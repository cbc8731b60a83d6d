/*
 * Registers the shell's communication channels in order: a named pipe client, an event message
 * channel and a UDP broadcast client. Each is configured from application settings with defaults,
 * and failures are not caught here.
 */
using System;
using UpdateManager.Core.Communication.Registrations;
using UpdateManager.Core.Settings;
using UpdateManager.Core.Logging;

namespace UpdateManager.Shell.Utils
{
    class UpdaterChannelInitializer
    {
        public void Init()
        {
            //client channel to the RallatoUpdater.exe
            NamedPipes.RegisterClient(AppSettingsService.Inst.GetString("PipeServerName", "."),
                                     AppSettingsService.Inst.GetString("PipeName", "RallatoUpdater") + "_" + Environment.UserName,
                                     "UMClient");
            LogExt.TraceLog(this, "PipeChannel Register  Successfully");

            EventMessages.Register("UMEvents");
            LogExt.TraceLog(this, "MessageHandlerChannel Register  Successfully");

            UdpClient.Register(AppSettingsService.Inst.GetString("BroadcastIP", "255.255.255.255"),
                                   AppSettingsService.Inst.GetInt("BroadcastPort", 6600));
        }
    }
}
