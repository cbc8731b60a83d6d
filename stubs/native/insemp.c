/* Stand-in for the product's native insurance-estimate DLL (InsEmp.dll) that 188's InsuranceEstimator calls:
   the medical claims still outstanding for a guarantor are the host engine's sum, not rebuilt here, so the
   answer is the neutral one, none (0 cents). Mapped to the DLL name by dllmap (build.sh). */
#include <stdint.h>

int32_t INSEMP_CalcMedicalOutstanding(void *hwnd, int32_t guarantorId, int32_t dontCheckDental) { return 0; }

/* The carrier finder that 245's LegacyFuncs.FindInsuranceCarrier opens for 144's batch insurance payment
   window and find-claim picker is the host engine's own search window: none is picked here (size 0),
   so the claim list by carrier comes back empty. */
int32_t INSEMP_FindBatchInsurancePlanReturnArrayEx(void *hwnd, char *name, int32_t flavor, int32_t *size, void **plans)
{
    *size = 0;
    *plans = 0;
    return 0;
}

void INSEMP_FindBatchInsurancePlanComplete(void) { }
