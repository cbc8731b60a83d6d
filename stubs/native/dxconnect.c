/* Stand-in for the native calls of 214's DXConnect (Manager, Eligibility): PatAlert.Dll's
   PATALERT_CreatePatAlert_NoSession and Rallato32's RALLATO_AddEligibilityStatus write a patient alert and an
   eligibility status through the native core, which is not rebuilt: nothing is written and both answer 0 (not
   stored), so the callers report failure. Built into librallato_native.so with the other stand-ins. */
#include <stdint.h>

int PATALERT_CreatePatAlert_NoSession(int32_t guarId, int32_t patId, int16_t alertType, int64_t displayAreas,
                                      const char *description, const char *note)
{
    return 0;
}

int RALLATO_AddEligibilityStatus(uint16_t session, int32_t patId, int16_t status, int16_t month, int16_t day,
                                 int16_t year, const char *description)
{
    return 0;
}
