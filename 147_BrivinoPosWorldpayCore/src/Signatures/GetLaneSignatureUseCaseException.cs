/*
 * Raised by GetLaneSignatureUseCase for a signature status other than captured or cancelled.
 */
using System;

namespace Brivino.Pos.Worldpay.Core.Signatures
{
    public class GetLaneSignatureUseCaseException : Exception
    {
        public GetLaneSignatureUseCaseException()
        {
        }

        public GetLaneSignatureUseCaseException(string s) : base(s)
        {
        }
    }
}
