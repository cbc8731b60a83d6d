/* Stand-in for the product's native insurance-estimate DLL (InsEmp.dll) that 188's InsuranceEstimator calls:
   the medical claims still outstanding for a guarantor are the host engine's sum, not rebuilt here, so the
   answer is the neutral one, none (0 cents). Mapped to the DLL name by dllmap (build.sh). */
#include <stdint.h>

int32_t INSEMP_CalcMedicalOutstanding(void *hwnd, int32_t guarantorId, int32_t dontCheckDental) { return 0; }
