using Rallato.Persist.Common;

namespace FamilyEdit.Data
{
	/// <summary>
	/// One shared address row. PtrCount tracks how many patients point at it.
	/// </summary>
	public interface IAddressRecDao
	{

		#region Properties

		/// <summary>
		/// AddrId
		/// </summary>
		int AddressRecId { get; set; }

		/// <summary>
		/// PtrCnt - Pointer Count of number of patients this address is associated with.
		/// </summary>
		byte PtrCount { get; set; }

		#endregion

		#region functions
		/// <summary>
		/// Create a new AddressRec which defines a copy of the given Address Rec.
		/// </summary>
		/// <param name="AddrId"></param>
		/// <param name="con"></param>
		void LoadAddressRec(int AddrId, IConnection con);

		/// <summary>
		/// Put this Address Rec back into the database
		/// </summary>
		/// <param name="con"></param>
		void UpdateRecord(IConnection con);

		/// <summary>
		/// Create a new Address record based on the passed in AddrRecDao
		/// </summary>
		/// <param name="con"></param>
		void Insert(IConnection con);

		/// <summary>
		/// Deletes the current loaded ADDR record from the database.
		/// </summary>
		/// <param name="con"></param>
		void Delete(IConnection con);

		/// <summary>
		/// Find How many patients have a particular Address Id defining which Addr record is theirs.  This is done
		/// for a guarantor (PatId == GuarId).  It checks the PT table.
		/// </summary>
		/// <param name="addrId"></param>
		/// <param name="con"></param>
		/// <returns></returns>
		int NumberOfPatientsWithAddressId(int addrId, IConnection con);
		#endregion
		}
	}
