using System;
using System.Runtime.InteropServices;

namespace Rallato._3DMemMap.MemMap
{
                   //*************************************
				   //The Mutex provides a named synchronization object that
				   //several processes can use to manage access to shared data.
				   //Only one process at a time can hold the lock.
				   //*************************************
	public class Mutex : IDisposable
	{
		private string _Name;
		private int _Mutex;
		public Mutex(string name)
		{
			_Mutex = 0;
			_Name = name;
		}
		//Closes the Mutex handle.
		internal void Close()
		{
			Dispose();
		}
		//Create the Mutex with security that grants full access to everyone so
		//that another process can obtain a handle to the mutex.
		private void Create()
		{
			ApiMethods.SECURITY_DESCRIPTOR sd;
			IntPtr acl;
			sd = new ApiMethods.SECURITY_DESCRIPTOR();

			if (ApiMethods.InitializeSecurityDescriptor(ref sd, 1) == 0)
			{
				throw new Exception("InitializeSecurityDescriptor failed: "
					+ ApiMethods.GetWin32ErrorMessage(Marshal.GetLastWin32Error()));
			}

			acl = new IntPtr(0);
			if (ApiMethods.SetSecurityDescriptorDacl(ref sd, 1, acl, 0) == 0)
			{
				throw new Exception("SetSecurityDescriptorDacl failed: "
					+ ApiMethods.GetWin32ErrorMessage(Marshal.GetLastWin32Error()));
			}
			ApiMethods.SECURITY_ATTRIBUTES securityAttributes ,empty;
			empty = new ApiMethods.SECURITY_ATTRIBUTES();
			securityAttributes = empty;
			securityAttributes.nLength = 
				Marshal.SizeOf(securityAttributes);
			securityAttributes.bInheritHandle = 0;
			securityAttributes.lpSecurityDescriptor = 
				ApiMethods.VarPtr(sd);

			_Mutex = 
				ApiMethods.CreateMutex(
				ref securityAttributes, 0, ref _Name);
			if (_Mutex == 0)
			{
				long errCode = Marshal.GetLastWin32Error();
				throw new Exception("CreateMutex failed: "+errCode.ToString());
			}
		}
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			Dispose(true);
		}
		private void Dispose(bool lcDisposing)
		{
			object _object = new object();
			lock(_object)
			{
				if (_Mutex != 0)
				{
					ApiMethods.CloseHandle(new IntPtr(_Mutex));
					_Mutex = 0;
				}
			}
		}
		protected void Finalize()
		{
			Dispose(false);
		}
		//Releases the mutex (opens it up to other waiting objects).
		internal void Release()
		{
			if (_Mutex != 0)
			{
				if (ApiMethods.ReleaseMutex(_Mutex) == 0)
				{
					string err = 
						ApiMethods.GetWin32ErrorMessage(Marshal.GetLastWin32Error());
					throw new Exception("ReleaseMutex failed: " + err);
				}
				else
				{
					ApiMethods.CloseHandle(new IntPtr(_Mutex));
					_Mutex = 0;
				}
			} //if
		}
		//Waits until another process releases the mutex.
		internal void Wait()
		{
			Create();
			int result;
			result = ApiMethods.WaitForSingleObject(_Mutex, -1);
			if (result == ApiMethods.WAIT_OBJECT_0)
				return;
			if (result == ApiMethods.WAIT_TIMEOUT)
			{
				throw new Exception("Timeout waiting for mutex ownership.");
			}
			if (result == ApiMethods.WAIT_ABANDONED)
			{
				throw new Exception("WAIT_ABANDONED returned by WaitForSingleObject");
			}
			else
			{
				throw new Exception(
					"Unexpected result returned by WaitForSingleObject");
			}
		}
	} //Mutex
} //Namespace
