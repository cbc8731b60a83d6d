/*
 * Contract for opening the insurance screens in one of two ways. One starts from a carrier and a
 * claim, the other from a patient with an insurance position and a starting page. Both take an
 * edit-mode flag and a permissions use case.
 */
using InsuranceCoverage.Models;
using Rallato.Common.Insurance;
using Rallato.Common.Security;
using InsuranceCoverage.Views;


namespace InsuranceCoverage.Interfaces {
    public interface IInsurancePresenter {
        void Display(int carrierId, int claimId, bool isEditMode, IPermissionsUseCase permissionsUseCase);
        void Display(int patientId, EInsurancePosition position, bool isEditMode, EInsurancePage defaultPage,
            IPermissionsUseCase permissionUseCase);
    }
}
