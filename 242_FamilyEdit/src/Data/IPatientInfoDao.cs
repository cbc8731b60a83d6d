using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Rallato.Common;
using Rallato.CommonShellServices.Interface.Patient;
using Rallato.Common.Appointment;
using Rallato.Common.Api.Favorites;
using Rallato.Common.Insurance;
using Rallato.Common.Medical;
using Rallato.Common.Patient;
using Rallato.Common.Production;
using Rallato.LegacyViewModels.Manage;
using Rallato.PORep.Production;

namespace FamilyEdit.Data
{
    /// <summary>
    /// Read-only patient details used to decide moves; only the two move flags can be set.
    /// FirstName, LastName and BirthDate are used to build web user ids, so a PatId of 0 marks a
    /// patient that was not found.
    /// </summary>
    public interface IPatientInfoDao
    {
        #region Properties

        /// <summary>
        /// The Patient Last Name Record
        /// </summary>
        string LastName { get; }

        /// <summary>
        /// The Patient First name record
        /// </summary>
        string FirstName { get; }

        /// <summary>
        /// The Middle Name Record
        /// </summary>
        string MI { get; }

        /// <summary>
        /// The Preferred Name Record.
        /// </summary>
        string PreferredName { get;}

        /// <summary>
        /// The Patient Name Fields Last First Middle and Preferred
        /// </summary>
        string Name_LFM { get; }

        /// <summary>
        /// Is this patient the Head of the House for their family.
        /// </summary>
        bool IsHofH { get; }

        /// <summary>
        /// Does this patient have insurance.
        /// </summary>
        bool HasInsurance { get; }

        /// <summary>
        /// Is the pat id is the SisurableId for the insurance companies?
        /// </summary>
        bool IsInsSubcriber { get; }

        /// <summary>
        /// How old is this instance of a patient record?
        /// </summary>
        int Age { get; }

        /// <summary>
        /// The Birthdate of the subject of this Patient Ob ject DAO!
        /// </summary>
        DateTime BirthDate { get; }

        /// <summary>
        /// The PatId
        /// </summary>
        int PatId { get; }

        /// <summary>
        /// The Guarantor Id
        /// </summary>
        int GuarId { get; }

        /// <summary>
        /// The Patients Provider Id in the Primary Spot!
        /// </summary>
        string ProvId1 { get; }

        /// <summary>
        /// Gets the subject Patient Info Address Id
        /// </summary>
        int AddressId { get; }

		/// <summary>
		/// Gets the Patient Status
		/// </summary>
		EPatientStatus PatientStatus { get; }

		/// <summary>
		/// Gets the Family Position of the subject Patient Info data accessor subject.
		/// </summary>
		EFamilyPosition FamilyPosition { get; }

        /// <summary>
        /// Does this patient have any open insurance claim ledger book ledger items in their patient account!
        /// </summary>
        bool HasOpenClaims { get; }

        /// <summary>
        /// Gets the subject Patient Info Picture.
        /// </summary>
        Image PatientImage { get; }

        /// <summary>
        /// Gets the IDs of family members for the current patient
        /// </summary>
        IEnumerable<int> FamilyList { get; }

        #endregion

        #region Module Functions

        /// <summary>
        /// Create an instance of a PatienInfoDao which is for the internal workings of the PatientInfo data access object.
        /// PatientInfo has a function called *IPatientInfo.CreateNewData* which is used in blackbox situations 
        /// to create new instances of the PatientInfoDao.
        /// </summary>
        /// <param name="patId">an existing pat id will act as the guide of what data gets loaded into the new instance of the PatientInfoDao</param>
        /// <returns>IPatientInfoDao which is the data access object subject.</returns>
        IPatientInfoDao CreatePatientInfoDao(int patId);
        /// <summary>
        /// The PatId that represents the Primary Insurance id
        /// </summary>
        int PrimInsuredId { get; }

        /// <summary>
        /// The PatId that represents the Secondary Insurance id
        /// </summary>
        int SecInsuredId { get; }

        /// <summary>
        /// The PatId that represents the Primary Medical Insurance id
        /// </summary>
        int PrimMedInsuredId { get; }

        /// <summary>
        /// The PatId that reprsents the Secondary Medical Insurance id
        /// </summary>
        int SecMedInsuredId { get; }

        /// <summary>
        /// Gets whether the patient has a Guarantor note (SGTN)
        /// </summary>
        bool HasGuarNote { get; }

        /// <summary>
        /// Gets whether the patient has a Billing Statement Note (BSTN)
        /// </summary>
        bool HasBillingStatementNote { get; }

        /// <summary>
        /// Gets whether memberIsBeing moved from Family 1 to family2
        /// </summary>
        bool IsMovingFromFam1ToFam2 { get; set; }

        /// <summary>
        /// Gets whether memberIsBeing moved from Family 2 to family1
        /// </summary>
        bool IsMovingFromFam2ToFam1 { get; set; }
        #endregion
        }
}
