/*
 * Contract for the payment service: card transactions, lane creation and queries, signature
 * retrieval, and checks on whether the service is installed and running. Nearly every call takes
 * header data alongside its request. Calls scoped to one lane identify it by an integer id.
 */
using Brivino.Pos.Entities;
using Brivino.TriPos.Api.Express;
using Brivino.TriPos.Api.RequestHeaderFiles;
using Brivino.TriPos.Api.RequestModels;
using Brivino.TriPos.Api.ResponseModels;

namespace Brivino.TriPos.Api {
    public interface ITriPosService {
        SaleResponse Sale( SaleRequest saleRequest, HeaderData headerData );
        RefundResponse IndependentRefund( RequestModels.RefundRequest refundRequest, HeaderData headerData );
        /// <summary>
        /// Credit and debit reversals share the same request and response types and differ only in
        /// which method is called.
        /// </summary>
        ReversalResponse Reversal( ExpressVoidRequest reversalRequest, HeaderData headerData );
        ReversalResponse DebitReversal( ExpressVoidRequest reversalRequest, HeaderData headerData );
        VoidResponse Void( ExpressVoidRequest voidRequest, HeaderData headerData );
        ReturnResponse Return( ExpressReturnRequest returnRequest, HeaderData headerData );
        /// <summary>
        /// A sale variant that also takes a token string.
        /// </summary>
        SaleResponse PaymentAccountSale( string token, SaleRequest saleRequest, HeaderData headerData );
        DeleteLaneResponse DeleteLane( int laneId, HeaderData headerData );
        /// <summary>
        /// This check and IsTriPosRunning take no header data, unlike most other calls.
        /// </summary>
        bool IsInstalled( );
        /// <summary>
        /// The caller chooses the result type T, so the expected shape of the device list is
        /// decided at the call site.
        /// </summary>
        T GetConfiguredDevices<T>( HeaderData headerData );
        StatusResponse GetDeviceStatus( int laneId, HeaderData headerData );
        bool IsTriPosRunning( );
        string TriPosNotRunningMessage { get; }
        CreateLaneResponse CreateSerialLaneRequest( SerialLane createSerialLaneRequest, HeaderData headerData );
        UpdateLaneResponse UpdateSerialLaneRequest( SerialLane updateSerialLaneRequest, HeaderData headerData );
        AuthorizationResponse Authorization( PatientData patientData, AuthorizationRequest authorizationRequest, HeaderData headerData );
        SignatureResponse GetSignatureDevices( HeaderData headerData );
        GetLaneSignatureResponse GetSignature( int laneId, HeaderData headerData );
        CloudLaneResponse CreateCloudLaneRequest( CloudLaneRequest cloudLaneRequest, HeaderData headerData );
        IdleMessageResponse SetIdleScreenMessage( string idleMessage, int laneId, HeaderData headerData );
        CloudLaneResponse GetConfiguredDevice( int laneId, HeaderData headerData );
        ActivationCodeResponse GetNewActivationCode( int laneId, HeaderData headerData );
    }
}
