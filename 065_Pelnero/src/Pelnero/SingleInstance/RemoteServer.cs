/*
 * Hosts the IPC remoting endpoint for one module and the current user, with RemoteStringPasser
 * registered there as a singleton well-known object. Calls that reach that object go through the
 * static RemotingServer to InfoStrings or PassMessage, and both of these raise RemoteDataReceived
 * for subscribers. Start must run before RemotingServer is read, because the property is null
 * until then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;

using Rallato.Common;

namespace Pelnero.SingleInstance
{
    public class RemoteServer
    {
        static RemoteServer rServer;
        string[] m_info;

        readonly EPelneroModule m_Module;

        private RemoteServer(EPelneroModule Module)
        {
            m_Module = Module;

            //create the IPC server channel
            IDictionary channelProperties = new Hashtable();
            // The port name must match what RemoteClient builds into its URL, which is why both
            // ends use RemotingStringGenerator.
            channelProperties["portName"] = RemotingStringGenerator.GenerateServerName(m_Module);
            // Only the current Windows account may connect to the channel. Mono has no Windows account
            // (User is not implemented), so there the channel, a Unix socket, is opened without one.
            try { channelProperties["authorizedGroup"] = GetCurrentUserAccountName(); } catch (NotImplementedException) { }
            // Asks for exclusive use of the pipe name for this channel.
            channelProperties["exclusiveAddressUse"] = true;

            BinaryServerFormatterSinkProvider formatterProvider = new BinaryServerFormatterSinkProvider();
            // Low restricts the types the binary formatter will deserialize from incoming calls;
            // the messages here carry only an enum and strings.
            formatterProvider.TypeFilterLevel = TypeFilterLevel.Low;

            IpcServerChannel channel = new IpcServerChannel(channelProperties, formatterProvider);
            ChannelServices.RegisterChannel(channel, false);

            //create the URI
            string URI = RemotingStringGenerator.GenerateRemoteObjectURI(m_Module);

            //register the remote object
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteStringPasser), URI, WellKnownObjectMode.Singleton);
        }

        private static string GetCurrentUserAccountName()
        {
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                // Turns the account's SID into its account-name form, which is the form
                // authorizedGroup takes.
                return identity.User.Translate(typeof(NTAccount)).Value;
            }
        }

        #region Statics
        public static void Start(EPelneroModule Module)
        {
            // Each call replaces the stored server; RemotingServer returns whichever one was built
            // last.
            rServer = new RemoteServer(Module);
        }

        public static RemoteServer RemotingServer
        {
            get
            {
                return rServer;
            }
        }

        #endregion

        public string[] InfoStrings
        {
            get
            {
                return m_info;
            }
            // Stores a copy so the sender's array isn't shared; the event args then make a copy of
            // their own.
            set
            {
                //make a copy of the incoming info
                m_info = new string[value.Length];
                value.CopyTo(m_info, 0);

                //tell the world that we received a result
                OnRemoteDataReceived(new RemoteDataReceivedEventArgs(m_info));
            }
        }


        RemoteDataReceivedEventHandler onDataReceived;
        public event RemoteDataReceivedEventHandler RemoteDataReceived
        {
            add
            {
                onDataReceived += value;
            }
            remove
            {
                onDataReceived -= value;
            }
        }

        /// <summary>
        /// Carries ActivateInstance, which has no string array, unlike the InfoStrings path.
        /// </summary>
        public void PassMessage(RemoteMessage message, object data)
        {
            OnRemoteDataReceived(new RemoteDataReceivedEventArgs(message, data));
        }

        /// <summary>
        /// Same dispatch as InstanceEnforcer.OnNextInstanceStarted: a target implementing
        /// ISynchronizeInvoke gets a posted BeginInvoke, and any other handler runs at once on the
        /// remoting thread.
        /// </summary>
        protected void OnRemoteDataReceived(RemoteDataReceivedEventArgs e)
        {
            if (onDataReceived != null)
            {
                foreach (Delegate invoker in onDataReceived.GetInvocationList())
                {
                    var control = invoker.Target as System.ComponentModel.ISynchronizeInvoke;
                    if (control == null)
                    {
                        invoker.DynamicInvoke(e);
                    }
                    else
                    {
                        control.BeginInvoke(invoker, new object[] { e });
                    }
                }
            }
        }
    }
}
