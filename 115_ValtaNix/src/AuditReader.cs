/*
 * Turns fixed-layout native audit records into managed AuditRec objects and tests them against a
 * filter. Fields are read at fixed byte offsets from the record pointer. MeetsFilter reads date,
 * type and user ID at the same offsets ConvertEntry maps to Date, Type and UserID. The first/next
 * readers step a native cursor through records from a start date, returning false when the native
 * call returns 0.
 */
using System;
using System.Runtime.InteropServices;

namespace ValtaNix
{
	[Serializable]
	public class AuditRec
	{
		public int AuditId;

		public int Date;

		public int Time;

		public int Type;

		public string UserID;

		public int ProcedureRec;

		public string Data;
	}
	public class AuditReader
	{
		private AuditReader()
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe static bool ReadFirstAuditEntry(int datestart, AUDIT_REC** pAuditRec)
		{
			return Module1.RALLATO_GetFirstAuditVRec(pAuditRec, datestart) != 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe static bool ReadNextAudit(AUDIT_REC** pAuditRec)
		{
			return Module1.RALLATO_GetNextAuditVRec(pAuditRec) != 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe static bool MeetsFilter(int sdate, int edate, sbyte* provlist, int type, AUDIT_REC* pAuditRec)
		{
			// Both date bounds are inclusive: with sdate 100 and edate 200, records dated 100
			// through 200 pass.
			if (*(int*)((byte*)pAuditRec + 17) >= sdate && *(int*)((byte*)pAuditRec + 17) <= edate)
			{
				if (provlist != null)
				{
					sbyte* ptr = provlist;
					if (*provlist != 0)
					{
						do
						{
							ptr++;
						}
						while (*ptr != 0);
					}
					// A null or empty provider string skips the user check; otherwise the user ID
					// must match it, ignoring case.
					if (ptr - provlist > 0L && Module1._strcmpi((sbyte*)((byte*)pAuditRec + 29), provlist) != 0)
					{
						return false;
					}
				}
				// A type of -1 accepts every record type.
				if (*(int*)((byte*)pAuditRec + 25) != type && type != -1)
				{
					return false;
				}
				return true;
			}
			return false;
		}

		private unsafe AuditRec ConvertEntry(AUDIT_REC* pAuditRec)
		{
			AuditRec auditRec = new AuditRec();
			// A null pointer yields an AuditRec with zero numbers and null strings.
			if (pAuditRec != null)
			{
				auditRec.AuditId = *(int*)((byte*)pAuditRec + 13);
				auditRec.Date = *(int*)((byte*)pAuditRec + 17);
				auditRec.Time = *(int*)((byte*)pAuditRec + 21);
				auditRec.Type = *(int*)((byte*)pAuditRec + 25);
				auditRec.UserID = new string((sbyte*)((byte*)pAuditRec + 29));
				auditRec.ProcedureRec = *(int*)((byte*)pAuditRec + 33);
				auditRec.Data = new string((sbyte*)((byte*)pAuditRec + 41));
			}
			return auditRec;
		}
	}
}
