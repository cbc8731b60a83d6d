using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UpdateManager.Core.Communication;
using UpdateManager.Core.Communication.Channels;
using UpdateManager.Core.Communication.Channels.UDP;
using UpdateManager.Core.Communication.Envelopes;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Communication.Registrations;
using UpdateManager.Core.Logging;
using UpdateManager.Core.Logging.Writers;
using UpdateManager.Core.Utils;
using Xunit;

namespace UpdateManager.Core.Tests
{
    // The Update Manager shells' messaging (039): one MessageManager per process, fed by the channels that
    // the shells register (internal events, named pipes, UDP broadcast).
    public class MessagingTests
    {
        static MessagingTests()
        {
            // as the shells' start does (UpdaterLogInitializer): the process's log, here with its traces
            var folder = Path.Combine(Path.GetTempPath(), "UpdateManager.Core.Tests");
            Directory.CreateDirectory(folder);
            LogManager.Inst.Register(new PlainTextFileLogger(folder, "RallatoUpdateCenter.log"), true);
        }

        private static ChannelEventArgs WaitFor(Action<MessageManager.MessageManagerEventHandler> subscribe,
                                                Action<MessageManager.MessageManagerEventHandler> unsubscribe,
                                                Func<ChannelEventArgs, bool> match, Action send)
        {
            ChannelEventArgs received = null;
            using (var done = new ManualResetEventSlim())
            {
                MessageManager.MessageManagerEventHandler handler = (s, e) =>
                {
                    if (match(e)) { received = e; done.Set(); }
                };
                subscribe(handler);
                try
                {
                    send();
                    done.Wait(TimeSpan.FromSeconds(10));
                }
                finally
                {
                    unsubscribe(handler);
                }
            }
            return received;
        }

        [Fact]
        public void BroadcastOfTheUpdatingProcessInfoIsReadFromTheUdpPort()
        {
            // The notifier (093) listens on the broadcast port for the service's (226) "asking user" message.
            var port = 47891;
            UpdateManager.Core.Communication.Registrations.UdpClient.Register("127.0.0.1", port);
            var info = new UpdatingProcessInfo(EUpdateProgressStatus.AskingUser, "RALLATO 22.1 update", "SERVER1|RALLATO", true, 5);
            var data = MessageEnvelopeHelper.GetByteArray(new NetworkEnvelope(new GenericMessage<UpdatingProcessInfo>(info, "42"), typeof(GenericMessage<UpdatingProcessInfo>)));

            var e = WaitFor(h => MessageManager.Inst.NetworkMessageReceived += h, h => MessageManager.Inst.NetworkMessageReceived -= h,
                x => (x.Message.Body as GenericMessage<UpdatingProcessInfo>)?.Content == "42",
                () =>
                {
                    using (var sender = new System.Net.Sockets.UdpClient())
                        sender.Send(data, data.Length, "127.0.0.1", port);
                });

            Assert.NotNull(e);
            Assert.Equal(typeof(GenericMessage<UpdatingProcessInfo>), e.Message.MessageBodyType);
            var message = (GenericMessage<UpdatingProcessInfo>)e.Message.Body;
            Assert.Equal(EUpdateProgressStatus.AskingUser, message.Data.ComputerStatus);
            Assert.Equal("SERVER1|RALLATO", message.Data.ServerName);
            Assert.True(message.Data.CloseModulesRequired);
        }

        [Fact]
        public void UdpListenerGoesOnAfterASubscriberFails()
        {
            var port = 47892;
            var data = MessageEnvelopeHelper.GetByteArray(new NetworkEnvelope(new TextMessage("ping"), typeof(TextMessage)));
            var calls = 0;
            using (var second = new ManualResetEventSlim())
            using (var listener = new UdpHandler("127.0.0.1", port))
            {
                listener.ChannelMessageReceived += (s, e) =>
                {
                    if (Interlocked.Increment(ref calls) == 1) throw new InvalidOperationException("subscriber failed");
                    second.Set();
                };
                using (var sender = new System.Net.Sockets.UdpClient())
                {
                    sender.Send(data, data.Length, "127.0.0.1", port);
                    sender.Send(data, data.Length, "127.0.0.1", port);
                }
                Assert.True(second.Wait(TimeSpan.FromSeconds(10)));
            }
        }

        [Fact]
        public void UnreadableDatagramGivesNoEnvelope()
        {
            Assert.Null(MessageEnvelopeHelper.FromByteArray(System.Text.Encoding.UTF8.GetBytes("not json")));
        }

        [Theory]
        [InlineData("SERVER1", "server1|RALLATO", true)]
        [InlineData("SERVER1", "SERVER2|RALLATO", false)]
        [InlineData("SERVER1", "SERVER1", false)]                              // no product mark: not ours
        [InlineData("PELNEROSERVER01", "PELNEROSERVER01-LONGNAME|RALLATO", true)] // 15-character NetBIOS name
        public void ServerNameCheckAcceptsOnlyOurServersMessages(string current, string incoming, bool expected)
        {
            Assert.Equal(expected, ServerNameValidationHelper.IsCorrectServer(current, incoming));
        }

        [Fact]
        public void LogManagerWritesErrorsButNoTracesWhenTraceIsOff()
        {
            var folder = Path.Combine(Path.GetTempPath(), "umlog" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var logs = new LogManager();
            logs.Register(new PlainTextFileLogger(folder, "RallatoUpdateCenter.log"), false);
            logs.Log("a trace line", true);
            logs.Log("an error line", false);

            var file = Path.Combine(folder, "RallatoUpdateCenter.log");
            for (var i = 0; i < 100 && !(File.Exists(file) && File.ReadAllText(file).Contains("an error line")); i++)
                Thread.Sleep(100);
            var text = File.ReadAllText(file);
            Assert.Contains("an error line", text);
            Assert.DoesNotContain("a trace line", text);
        }
    }
}
