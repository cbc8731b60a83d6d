using System;
using Rallato.Common.Security;
using System.Collections;

namespace Rallato.Shared.Legacy
{
	/// <summary>
	/// Implements a class for batching together identical password checks 
	/// so as to avoid querying the Win32 DLL repeatedly for the same data 
	/// (very slow).
	/// </summary>
	public class BatchPasswordChecker
	{
		/// <summary>
		/// Only granted rights are cached; a denial is asked of the DLL again each time, so a right
		/// granted later is still picked up, but a right revoked after it was cached stays granted
		/// for the life of this object.
		/// </summary>
		private ArrayList m_currentRights = new ArrayList();

		public bool CheckPermission(EPermission ePermission)
		{
			bool hasPermission = m_currentRights.Contains(ePermission);
			if (!hasPermission)
			{
				// This is the non-startup overload, so cached results always come from checks made
				// with the startup flag set to zero.
				hasPermission = Password.CheckRights(ePermission);
				if (hasPermission)
				{
					m_currentRights.Add(ePermission);
				}
			}
			return hasPermission;
		}
	}
}
