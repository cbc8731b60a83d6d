/* Stand-in for BridaTo's native WebSync engine, bridato.dll (224's referral upload): it selects no referrals
   for the upload (the engine that would send them is not here), so WebSync reports 0 referrals uploaded. */
unsigned char BRIDATO_SelectReferralsForSync(int *patients, int *referrals) { return 0; }
unsigned char UploadReferrals(int patientId, int referralId, void *hwnd) { return 0; }
