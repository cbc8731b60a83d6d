using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Rallato.Common;

namespace Pelnero.SingleInstance
{
    public delegate void RemoteDataReceivedEventHandler(RemoteDataReceivedEventArgs e);

    public class RemoteDataReceivedEventArgs : EventArgs
    {
        public RemoteDataReceivedEventArgs(string[] newInfo)
        {
            // The incoming array is copied so handlers never share the caller's array.
            RemoteDataStrings = new string[newInfo.Length];
            newInfo.CopyTo(RemoteDataStrings, 0);

            //needed for when field remote data type becomes any generic object
            RemoteData = RemoteDataStrings;
        }

        public RemoteDataReceivedEventArgs(RemoteMessage message, object data = null)
        {
            Message = message;
            RemoteData = data;

            //needed for when field remote data type becomes any generic object
            string[] strData = data as string[];
            // Only string arrays are copied into RemoteDataStrings; other payloads stay in
            // RemoteData and leave the strings null.
            if (strData != null)
            {
                RemoteDataStrings = new string[strData.Length];
                strData.CopyTo(RemoteDataStrings, 0);

                RemoteData = RemoteDataStrings;
            }

        }

        public RemoteMessage Message { get; private set; }
        public object RemoteData { get; private set; }
        public string[] RemoteDataStrings { get; private set; }  // keeping to minimize calls to object marshalling when other operations are not required
    }

    public enum RemoteMessage
    {
        ArgumentsPass = 0,
        ActivateInstance = 1
    }


    /// <summary>
    /// Each send registers a short-lived client channel and unregisters it on dispose, so repeated
    /// sends do not leave channels registered.
    /// </summary>
    public class RemoteClient : IDisposable
    {
        private readonly IpcClientChannel _channel;

        private RemoteClient()
        {
            _channel = new IpcClientChannel();
            ChannelServices.RegisterChannel(_channel, false);
        }


        public static void SendDataToServer(EPelneroModule Module, string[] info)
        {
            SendDataToServer(Module, RemoteMessage.ArgumentsPass, info);
        }

        /// <summary>
        /// Passes data to a Remote IPC Server via the well known URL
        /// </summary>
        /// <param name="data">Data to be passed to the remote server</param>
        public static void SendDataToServer(EPelneroModule Module, RemoteMessage message, object data = null)
        {
            //open a client channel
            using (new RemoteClient())
            {
                string URL = RemotingStringGenerator.GenerateServerURL(Module);


                //resolve a reference to the remote string passer on the server
                RemoteStringPasser target = Activator.GetObject(typeof(RemoteStringPasser), URL) as RemoteStringPasser;

                if (target == null)
                {
                    Console.WriteLine("cannot locate server");
                    return;
                }

                //call a remote method on the remote string passer that sends a string to the server
                target.ReplyMessage(message, data);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            ChannelServices.UnregisterChannel(_channel);
        }
        #endregion
    }
}
