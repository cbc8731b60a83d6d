/*
 * Routes envelopes between registered channels and the application. Channels are stored under a
 * key made of their unique name plus their upper-cased channel type. Send queues an envelope and
 * starts a background thread that drains the queue and hands each envelope to every channel whose
 * type matches its Stamp. Incoming channel messages come back through
 * Entity_ChannelMessageReceived and are raised on one of three events, chosen by Stamp. The
 * processing thread stops on its own after several empty passes, and _lock keeps that stop
 * decision and new sends from interleaving.
 */
using UpdateManager.Core.Communication.Channels;
using UpdateManager.Core.Communication.Messages;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System;
using UpdateManager.Core.Logging;

namespace UpdateManager.Core.Communication
{
	public sealed class MessageManager : IDisposable
	{
		private const int SuspendCounterConst = 5;
		private readonly object _lock = new object();
		private readonly ConcurrentQueue<IMessageEnvelope> _concurrentMessagesQueue;
		private readonly ConcurrentDictionary<ChannelEntityKey, IChannelEntity> _containers = new ConcurrentDictionary<ChannelEntityKey, IChannelEntity>();
		private static MessageManager _inst;
		/// <summary>
		/// Marked volatile so the processing thread sees stop and restart flags set by other
		/// threads without taking the lock.
		/// </summary>
		private volatile bool _closing;

		private MessageManager()
		{
			_concurrentMessagesQueue = new ConcurrentQueue<IMessageEnvelope>();
		}

		/// <summary>
		///  Singleton
		/// </summary>
		public static MessageManager Inst
		{
			get
			{
				if (_inst == null)
					_inst = new MessageManager();

				return _inst;
			}
		}

		public void Dispose()
		{
			lock (_lock)
			{
				_closing = true;

				foreach (var item in _containers.Values)
				{
					item.Dispose();
				}

				_containers.Clear();
			}
		}

		public event MessageManagerEventHandler InternalMessageReceived;
		public event MessageManagerEventHandler PcMessageReceived;
		public event MessageManagerEventHandler NetworkMessageReceived;

		private void StartMessagesProcess()
		{
			_closing = false;

			var thread = new Thread(TryProcessMessages)
			{
				IsBackground = true,
				Name = @"ProcessMessageManager"
			};

			thread.Start();
		}

		private void SuspendMessagesProcess(int suspendCounter)
		{
			// Example: after six passes with no dequeue the counter is 6, which is greater than 5.
			// If the queue is still empty under the lock, the loop is told to stop.
			if (suspendCounter > SuspendCounterConst)
			{
				lock (_lock)
				{
					// Checked under the same lock that Send uses to enqueue, so a message queued
					// at this moment also starts a new thread and is not stranded.
					if (_concurrentMessagesQueue.IsEmpty)
						_closing = true;
				}
			}
		}

		private void TryProcessMessages()
		{
			var suspendCounter = 0;

			while (!_closing)
			{
				while (!_concurrentMessagesQueue.IsEmpty && !_closing)
				{
					if (_concurrentMessagesQueue.TryDequeue(out var message))
					{
						SendMessage(message);
					}

					// Any dequeue resets the idle count, so only consecutive empty passes lead to
					// a stop.
					suspendCounter = 0;
				}

				suspendCounter++;

				SuspendMessagesProcess(suspendCounter);
			}
		}

		private void SendMessage(IMessageEnvelope envelopeValue)
		{
			try
			{
				// Find matching channels
				var messageKey = envelopeValue.Stamp.ToString();
				var targetChannels = Get(messageKey);
				if (targetChannels is null)
				{
					LogExt.TraceLog(
						this, 
						$"{envelopeValue.Stamp} Communication engine is not registered");
					return;
				}

				// Start message routing
				foreach (var targetChannel in targetChannels)
				{
					// Channels that cannot send are skipped silently, and the envelope is not
					// requeued for them.
					if (!targetChannel.CanSend()) continue;
					targetChannel.Send(envelopeValue);
				}
			}
			catch (Exception e)
			{
				LogExt.ErrorLog(this, e);
			}
		}

		public static bool Initialize(IChannelEntity entity)
		{
			return Inst.Register(entity);
		}

		public bool Register(IChannelEntity entity)
		{
			return Add(entity);
		}

		private bool Add(IChannelEntity entity)
		{
			// The handler is subscribed only when the key is new, so a refused duplicate name and
			// type pair gets no handler and Register returns false.
			if (_containers.TryAdd(new ChannelEntityKey(
				entity.UniqueName, 
				entity.Type.ToString().ToUpperInvariant()), entity))
			{
				LogExt.TraceLog(this, $@"New channel Added {entity.UniqueName}-{entity.Type}");
				entity.ChannelMessageReceived += Entity_ChannelMessageReceived;
				return true;
			}

			LogExt.TraceLog(this, $@"Can't add the channel name {entity.UniqueName}");
			return false;
		}

		private void Entity_ChannelMessageReceived(object sender, ChannelEventArgs e)
		{
			switch (e.Message.Stamp)
			{
				case EChannelType.Pc:
					OnPcMessageReceived(e);
					break;
				case EChannelType.Internal:
					OnInternalMessageReceived(e);
					break;
				case EChannelType.Network:
					OnNetworkMessageReceived(e);
					break;
			}
		}

		private List<IChannelEntity> Get(string type)
		{
			var typeUp = type.ToUpperInvariant();
			var matched = _containers
				.Where(a => a.Key.Type == typeUp)
				.Select(a => a.Value)
				.ToList();
			return matched;
		}

		public void Send(IMessageEnvelope messageEnvelope)
		{
			lock (_lock)
			{
				_concurrentMessagesQueue.Enqueue(messageEnvelope);
				StartMessagesProcess();
			}
		}
		#region Nested type: MessageManagerEventHandler

		public delegate void MessageManagerEventHandler(object sender, ChannelEventArgs e);

		#endregion

		#region EventHandler

		private void OnInternalMessageReceived(ChannelEventArgs e)
		{
			InternalMessageReceived?.Invoke(this, e);
		}

		private void OnPcMessageReceived(ChannelEventArgs e)
		{
			PcMessageReceived?.Invoke(this, e);
		}

		private void OnNetworkMessageReceived(ChannelEventArgs e)
		{
			NetworkMessageReceived?.Invoke(this, e);
		}
        #endregion

        #region Nested type: ChannelEntityKey

        public class ChannelEntityKey
        {
	        public ChannelEntityKey(string name, string type)
	        {
		        Name = name;
		        Type = type;
	        }

			public string Name { get; }

			public string Type { get; set; }

            public override int GetHashCode()
            {
				// Hashes by Name only while Equals also compares Type. One name registered under
				// two types therefore lands in the same bucket, but as separate entries.
				return Name?.GetHashCode() ?? 0;
            }

            public override bool Equals(object obj)
            {
				return obj is ChannelEntityKey other
					   && other.Name == Name
					   && other.Type == Type;
			}
        }
        #endregion
    }
}
