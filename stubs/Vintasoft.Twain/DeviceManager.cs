// Stand-in for VintaSoft's TWAIN DeviceManager, Device and PixelType. The data source manager
// (TWAIN_32/twaindsm) is a device host that this machine lacks: the manager opens with no devices.
using System;
using System.Collections.Generic;

namespace Vintasoft.Twain
{
	public enum PixelType { BW, Gray, RGB }

	public class Device
	{
		public Device(string name)
		{
			Name = name;
		}

		public string Name { get; }
		public bool HasFeeder { get; set; }
		public bool HasDuplex { get; set; }
	}

	public class DeviceManager : IDisposable
	{
		private readonly List<Device> devices = new List<Device>();

		public bool IsOpen { get; private set; }

		/// <summary>Opens the TWAIN data source manager and lists its scanners.</summary>
		public void Open()
		{
			IsOpen = true;
		}

		public void Close()
		{
			IsOpen = false;
			devices.Clear();
		}

		public IList<Device> Devices
		{
			get
			{
				if (!IsOpen)
					throw new InvalidOperationException("The device manager is not open.");
				return devices;
			}
		}

		public void Dispose()
		{
			Close();
		}
	}
}
