/*
 * Rewrites web login records when family members change guarantor. By edit flavor, each member
 * keeps a shared family login, takes the destination guarantor's credentials, gets generated ones,
 * or is deleted. The family method loads both guarantors' web records once and hands them to the
 * per-patient method, which routes to the generic setup, the merge, or flavor-specific rules.
 * Helper results are the negation of UpdateRecord or Delete, so true means that call returned
 * false.
 */
using System;
using System.Security.Cryptography;
using FamilyEdit.Data;

namespace FamilyEdit.Business
{
	public class WebPatientBiz
	{
		private readonly IFamilyEditUnitOfWork _unitOfWork;
		private readonly EPatientEditFlavor _eEditFlavor;
		private readonly char[] _validChars = { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z', '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' };

		public WebPatientBiz(IFamilyEditUnitOfWork unitOfWork, EPatientEditFlavor flavor)
			{
			_unitOfWork = unitOfWork;
			_eEditFlavor = flavor;
			}

		/// <summary>
		/// Tries the guarantor for new head of house and split, then each member whose GuarId
		/// differs from the family's, then the source guarantor for split. It stops once a helper
		/// returns true, and the inverted result is then false.
		/// </summary>
		public bool ChangeGuarantorForBridaToFamily(FamilyCluster family, int DestGuarantorId, int SourceGuarantorId)
			{

			bool retVal = false;

			int guarId = family.GuarID;

			IWebPatientRecDao webPatientDest = _unitOfWork.WebPatientRecDao.LoadWebPatientRec(DestGuarantorId);  // dest
			IWebPatientRecDao webPatientSource = _unitOfWork.WebPatientRecDao.LoadWebPatientRec(SourceGuarantorId);  // source

			switch (_eEditFlavor)
				{
				case EPatientEditFlavor.keNewHeadOfHousePatientEdit:
				case EPatientEditFlavor.keFamilySplitPatientEdit:
					retVal = ChangeGuarantorForBridaToPatient(guarId, webPatientDest, webPatientSource);
					break;
				}

			if (!retVal)
				{
				foreach (IPatientInfoDao pi in family.FamilyInfoList)
					{
					if ((pi.GuarId != guarId) && (!retVal))
						retVal = ChangeGuarantorForBridaToPatient(pi.PatId, webPatientDest, webPatientSource);
					}
					if (!retVal)
					{
						if (_eEditFlavor == EPatientEditFlavor.keFamilySplitPatientEdit)
						{
							retVal = ChangeGuarantorForBridaToPatient(SourceGuarantorId, webPatientDest,
								webPatientSource);
						}
						else
						{
							retVal = false;
						}
					}
				}
			return !retVal;
			}

		private bool ChangeGuarantorForBridaToPatient(int PatientId,
			IWebPatientRecDao webPatientDest,
			IWebPatientRecDao webPatientSource)
			{
			bool retVal = false;

			IWebPatientRecDao webPatientHolder = _unitOfWork.WebPatientRecDao.LoadWebPatientRec(PatientId);

			// A patient without a web record returns false, so the caller moves on to the next
			// patient.
			if (null == webPatientHolder)
				return retVal;

			var SourceGuarantorIsValidWebPatientRec = ((webPatientSource != null) && (webPatientSource.Patid != 0));
			var DestGuarantorIsValidWebPatientRec = ((webPatientDest != null) && (webPatientDest.Patid != 0));

			// These are set first but saved only on paths that call UpdateRecord. Flavors with no
			// case below write nothing and return false.
			webPatientHolder.Famedit = 1;
			webPatientHolder.Patlastsent = 0;

			switch (_eEditFlavor)
				{
				case EPatientEditFlavor.keNewHeadOfHousePatientEdit:
					if (DestGuarantorIsValidWebPatientRec)
						{
						// Nothing is written when the destination already has a family login.
						// Otherwise the destination gains the flag, the source loses it, and other
						// flagged members copy the destination's credentials.
						if (!webPatientDest.Patfampassword)
							{
							if (SourceGuarantorIsValidWebPatientRec)
								{
								if (PatientId == webPatientDest.Patid)
									webPatientHolder.Patfampassword = true;
								else if (PatientId == webPatientSource.Patid)
									webPatientHolder.Patfampassword = false;
								else if (webPatientHolder.Patfampassword)
									{
									webPatientHolder.Patuserid = webPatientDest.Patuserid;
									webPatientHolder.Patpassword = webPatientDest.Patpassword;
									}
								}
							else
								webPatientHolder.Patfampassword = false;

							retVal = !webPatientHolder.UpdateRecord(_unitOfWork.Connection);
							}
						}
					else if (SourceGuarantorIsValidWebPatientRec)
						{
						// There is no usable destination record, so the member leaves the family
						// login with freshly generated credentials.
						webPatientHolder.Patfampassword = false;
						ResetUsernameAndPassword(webPatientHolder);
						retVal = !webPatientHolder.UpdateRecord(_unitOfWork.Connection);
						}
					break;
				case EPatientEditFlavor.keFamilyMergePatientEdit:
					retVal = MergeWebPatientDao(webPatientHolder, webPatientDest, webPatientSource);
					break;
				case EPatientEditFlavor.keFamilySplitPatientEdit:
					if (SourceGuarantorIsValidWebPatientRec)
						{
						// A null destination compares unequal through ?. and falls through to the
						// other branches. The destination guarantor gains the flag; if already
						// flagged, it gets new credentials, which are also copied onto the
						// destination object, and that object is not saved here.
						if (PatientId == (webPatientDest?.Patid))
							{
							if (!webPatientHolder.Patfampassword)
								webPatientHolder.Patfampassword = true;
							else
								{
								ResetUsernameAndPassword(webPatientHolder);
								webPatientDest.Patuserid = webPatientHolder.Patuserid;
								webPatientDest.Patpassword = webPatientHolder.Patpassword;
								}
							retVal = !webPatientHolder.UpdateRecord(_unitOfWork.Connection);
							}
						else if (webPatientHolder.Patfampassword && (PatientId != webPatientSource.Patid))
							{
							// Other flagged members, except the source, share the destination's
							// family login with a new password date, or else get their own
							// credentials.
							if (DestGuarantorIsValidWebPatientRec)
								{
								if (!webPatientDest.Patfampassword)
									{
									webPatientHolder.Patfampassword = false;
									ResetUsernameAndPassword(webPatientHolder);
									}
								else
									{
									webPatientHolder.Patpassworddate = _unitOfWork.Today;
									webPatientHolder.Patuserid = webPatientDest.Patuserid;
									webPatientHolder.Patpassword = webPatientDest.Patpassword;
									}
								}
							else
								{
								webPatientHolder.Patfampassword = false;
								ResetUsernameAndPassword(webPatientHolder);
								}
							retVal = !webPatientHolder.UpdateRecord(_unitOfWork.Connection);
							}
						else
							retVal = GenericWebPatientSetup(webPatientHolder, webPatientDest, webPatientSource);
						}
					else
						retVal = GenericWebPatientSetup(webPatientHolder, webPatientDest, webPatientSource);
					break;
				case EPatientEditFlavor.keTwoFamilyMixPatientEdit:
					retVal = GenericWebPatientSetup(webPatientHolder, webPatientDest, webPatientSource);
					break;
				}

			return retVal;
			}

		/// <summary>
		/// The user id is the last and first initials, the unpadded birth month, day and year, and
		/// a random number below 1000. For example, initials S and A, born 3/7/1990, with random 42
		/// give SA37199042. Both names must be non-empty for Substring to work.
		/// </summary>
		private void ResetUsernameAndPassword( IWebPatientRecDao webRec)
			{
         IPatientInfoDao patientRec = _unitOfWork.LoadPatientInfo(webRec.Patid);
			System.Text.StringBuilder strBld = new System.Text.StringBuilder();

			if (patientRec.PatId != 0)
				{
				strBld.Append(patientRec.LastName.Substring(0, 1));
				strBld.Append(patientRec.FirstName.Substring(0, 1));
				strBld.Append(string.Format("{0}{1}{2}",
					patientRec.BirthDate.Month, 
					patientRec.BirthDate.Day, 
					patientRec.BirthDate.Year));
				using (RandomNumberGenerator rand = RandomNumberGenerator.Create())
					{
					int nVal = NextRandom(rand, 1000);
					strBld.Append(nVal.ToString());
					webRec.Patuserid = strBld.ToString();
					strBld.Clear();
					// The password is eight characters drawn from the 36-character alphabet.
					for (int i = 1; i <= 8; i++)
						{
						nVal = NextRandom(rand, _validChars.Length);
						strBld.Append(_validChars[nVal]);
						}
					}
				webRec.Patpassword = strBld.ToString();
				}
			else
				{
				// A patient id of 0 blanks both credentials; the password date below is set either
				// way.
				webRec.Patuserid = string.Empty;
				webRec.Patpassword = string.Empty;
				}
			webRec.Patpassworddate = _unitOfWork.Today;
			}

		private static int NextRandom(RandomNumberGenerator rand, int maxExclusive)
			{
			byte[] bytes = new byte[4];
			uint range = (uint)maxExclusive;
			// Rejection sampling keeps remainders uniform. limit is the largest multiple of range
			// that a uint holds, so for 36 it is 4294967292 and only the top four draws are
			// redrawn. maxExclusive must be positive.
			uint limit = (uint.MaxValue / range) * range;
			uint value;
			do
				{
				rand.GetBytes(bytes);
				value = BitConverter.ToUInt32(bytes, 0);
				}
			while (value >= limit);
			return (int)(value % range);
			}

		/// <summary>
		/// Writes nothing if either guarantor is null. Only a flagged member who is neither
		/// guarantor changes credentials. It copies the destination's when that Patid is nonzero,
		/// or else leaves the family login with new ones.
		/// </summary>
		private bool GenericWebPatientSetup(IWebPatientRecDao WebPatRec,
			IWebPatientRecDao DestGuarantorRec,
			IWebPatientRecDao SourceGuarantorRec)
			{

			bool retVal = false;

			if (SourceGuarantorRec == null || DestGuarantorRec == null)
				return retVal;

			var DestGuarantorIsValidWebPatientRec = DestGuarantorRec.Patid != 0;

			WebPatRec.Famedit = 1;
			WebPatRec.Patlastsent = 0;

			if ((DestGuarantorRec.Patid != WebPatRec.Patid) 
				&& (SourceGuarantorRec.Patid != WebPatRec.Patid)
				&& WebPatRec.Patfampassword)
				{
				if (DestGuarantorIsValidWebPatientRec)
					{
					WebPatRec.Patuserid = DestGuarantorRec.Patuserid;
					WebPatRec.Patpassword = DestGuarantorRec.Patpassword;
					}
				else
					{
					WebPatRec.Patfampassword = false;
					ResetUsernameAndPassword(WebPatRec);
					}
				}

			retVal = !WebPatRec.UpdateRecord(_unitOfWork.Connection);
			return retVal;
			}

		/// <summary>
		/// Returns false if either guarantor is null. Only the destination guarantor's own record
		/// is kept, through GenericWebPatientSetup. All others are deleted, or every record when
		/// the destination Patid is 0.
		/// </summary>
		private bool MergeWebPatientDao(IWebPatientRecDao WebPatRec, IWebPatientRecDao DestGuarantorRec, IWebPatientRecDao SourceGuarantorRec)
			{
			bool retVal = false;

			if (SourceGuarantorRec == null || DestGuarantorRec == null)
				return retVal;

			if (DestGuarantorRec.Patid != 0)
				{
				if (WebPatRec.Patid != DestGuarantorRec.Patid)
					retVal = !WebPatRec.Delete(_unitOfWork.Connection);
				else
					retVal = GenericWebPatientSetup(WebPatRec, DestGuarantorRec, SourceGuarantorRec);
				}
			else
				retVal = !WebPatRec.Delete(_unitOfWork.Connection);

			return retVal;
			}
		}
	}
