using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.FamilyFile
{
	/// <summary>
	///		The main class for accessing the Insurance Carrier table
	///		Inherits and extends the translator class for user fields
	/// </summary>
	[TableMapping("InsCarrier"),
	AdHocFilter,
	DefineFilter(ByInsFlagAndClaimFormat, "insFlag = ? AND claimFmt = ?", "@InsFlag", "@ClaimFmt"),
	DefineFilter(ByInsFlag, "insFlag = ?","@InsFlag")]
	public class InsCarrierRec : InsCarrierRecord
	{
		#region Constructors
		/// <summary>
		///     we need the default constructor for declarative programming
		/// </summary>
		public InsCarrierRec ()
		{
		}

		/// <summary>
		///     Constructs an insurance carrier object and loads it by the provided Id
		/// </summary>
		public InsCarrierRec (int insCarrierId)
		{
			Load<InsCarrierRec> (insCarrierId);
		}

		/// <summary>
		///		Constructs an insurance carrier object and loads it by the provided Id
		///		and uses the passed connection object
		/// </summary>
		public InsCarrierRec (int insCarrierId, IConnection con)
		{
			Load<InsCarrierRec> (insCarrierId, con);
		}
		#endregion
		#region Constants

		/// <summary>
		/// These strings must match the names used in the DefineFilter attributes on this class.
		/// </summary>
		private const string ByInsFlagAndClaimFormat = "ByInsFlagAndClaimFormat";		
		private const string ByInsFlag = "ByInsFlag";
		
		#endregion


		#region Member Variables		
		private int _employerId;
		private string _employerName;
		#endregion

		#region Finance Definitions

		/// <summary>
		///		Foreign key to the employer table
		/// </summary>
		[ForeignKey("Employer", "EmpId"), ColumnMapping("empId")]
		public int EmployerId
		{
			get
			{
				return _employerId;
			}
			set
			{
				if (_employerId == value)
				{
					return;
				}
				
				Dirty = true;
				_employerId = value;
			}
		}

		/// <summary>
		///		Employer name retrieved from the Employer table
		/// </summary>
		[ForeignColumn("Employer", "Name", "EmpId")]
		public string EmployerName
		{
			get
			{
				return _employerName;
			}
			set
			{
				if (_employerName == value)
				{
					return;
				}

				Dirty = true;
				_employerName = value;
			}
		}
		#endregion

		#region Additional static functions


		public static EntityCollection<InsCarrierRec> LoadByInsFlagAndClaimFormat (short insFlag, short claimFormat)
		{
			// Values bind in order to the @InsFlag and @ClaimFmt placeholders.
			return EntityCollection<InsCarrierRec>.LoadByFilter (ByInsFlagAndClaimFormat, new object[] {insFlag, claimFormat});
		}


		///<summary>
		/// Returns Insurance Carrier data with the given insurance flag
		///</summary>
		public static EntityCollection<InsCarrierRec> LoadByInsFlag(short insFlag)
		{
			// The cast to object makes the single short go through LoadByFilter's object argument
			// rather than an array.
			return EntityCollection<InsCarrierRec>.LoadByFilter(ByInsFlag, (object)insFlag);
		}

		#endregion
	}
}
