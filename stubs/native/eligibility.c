/* Stand-in for Rallato32's RALLATO_ClearEligibilities (056's insurance tabs, after a patient's dental insurance
   changes): the native core deletes the patient's stored dental eligibility replies; here nothing is stored
   natively, so there is nothing to clear and success (1) comes back. */
int RALLATO_ClearEligibilities(int patientId) { return 1; }
