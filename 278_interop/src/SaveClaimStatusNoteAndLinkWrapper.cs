/*
 * Saves claim status notes and links through ClaimStatusListController, initializing the claims
 * API IoC container on every call. SaveClaimStatusNoteAndLinkForThreading runs the save on a
 * separate STA thread and blocks until that thread finishes. It uses
 * SaveClaimStatusNoteAndLinkAsyncWithVars to carry the arguments in and the result back. The
 * return codes differ: SaveClaimStatusNoteAndLink returns 0 on success and 1 on failure. The
 * threaded save and the other two methods return 1 on success and 0 otherwise.
 */
using System.Threading;
using ClaimsApi;
using ClaimsApi.Business;

    /// <summary>
    /// Holds one save's inputs and result so the worker thread and the waiting caller can share
    /// them; _retv stays false until SaveNoteAndLink assigns it.
    /// </summary>
    class SaveClaimStatusNoteAndLinkAsyncWithVars
    {
        public int _claimid;
        public int _claimStatusType;
        public int _isPartialPaid;
        public string _note;
        public bool _retv;

        public SaveClaimStatusNoteAndLinkAsyncWithVars(int claimid, int claimStatusType, string note)
        {
            _retv = false;
            _claimid = claimid;
            _claimStatusType = claimStatusType;
            _note = note;
        }


        public void SaveNoteAndLink()
        {
            Pelnero.Common.Main.IocContainerClaimsApi.Initialize();
            var claimStatusController = ClaimStatusListController.Factory.Make();
            _retv = claimStatusController.SaveLegacyClaimStatusNoteAndLink(_claimid, _claimStatusType, _note);
        }

        public bool ReturnValue()
        {
            return _retv;
        }

    }


    class SaveClaimStatusNoteAndLinkWrapper
    {
        /// <summary>
        /// Only an STA or MTA caller gets a worker thread; any other apartment state returns 0
        /// without saving. The worker is set to STA before Start. The caller polls every 100 ms
        /// until the worker ends, so _retv is read only after the worker thread has finished.
        /// </summary>
        public int SaveClaimStatusNoteAndLinkForThreading(int claimid, int claimStatusType, string note)
        {
            const bool TRUE = true;
            const int RETURN_TRUE = 1;
            const int RETURN_FALSE = 0;


            int retv = RETURN_FALSE;
            if (Thread.CurrentThread.ApartmentState == ApartmentState.STA || Thread.CurrentThread.ApartmentState == ApartmentState.MTA)
            {
                var threadDataObj = new SaveClaimStatusNoteAndLinkAsyncWithVars(claimid, claimStatusType, note);

                var newThread = new Thread(threadDataObj.SaveNoteAndLink);
                newThread.ApartmentState = ApartmentState.STA;

                newThread.Start();
                do
                {
                    Thread.Sleep(100);
                } while (newThread.IsAlive == TRUE);

                retv = (threadDataObj._retv == TRUE ? RETURN_TRUE : RETURN_FALSE);
            }

            return retv;

        }

        public int SaveClaimStatusNoteAndLink(int claimid, int claimStatusType, string note)
        {
            bool TRUE = true;
            Pelnero.Common.Main.IocContainerClaimsApi.Initialize();
            var claimStatusController = ClaimStatusListController.Factory.Make();
            bool isSaveSuccess = claimStatusController.SaveLegacyClaimStatusNoteAndLink(claimid, claimStatusType, note);
            return (isSaveSuccess == TRUE ? 0 : 1);
        }

    public int SavePartialPaidStatusChange(int claimid, int isPartialPaid)
        {
            bool TRUE = true;
            Pelnero.Common.Main.IocContainerClaimsApi.Initialize();
            var claimStatusController = ClaimStatusListController.Factory.Make();
            // Any nonzero isPartialPaid counts as true.
            bool boolIsPartialPaid = isPartialPaid == 0 ? false : true;

            bool isSaveSuccess = claimStatusController.SavePartialPaidChangeToClaimStatusNoteAndLink(claimid, boolIsPartialPaid);
            return (isSaveSuccess == TRUE ? 1 : 0);
        }

        public int SaveClaimPaymentStatusWithUserNote(int claimid, int claimStatusType, string note)
        {
            bool TRUE = true;
            Pelnero.Common.Main.IocContainerClaimsApi.Initialize();
            var claimStatusController = ClaimStatusListController.Factory.Make();
            // Any nonzero claimStatusType is passed on as true, and only 0 is passed as false.
            bool boolIsUserChoosenStatus = claimStatusType == 0 ? false : true;

            bool isSaveSuccess = claimStatusController.SaveClaimPaymentStatusWithUserEnteredNote(claimid, boolIsUserChoosenStatus, note);
            return (isSaveSuccess == TRUE ? 1 : 0);

        }

    }
