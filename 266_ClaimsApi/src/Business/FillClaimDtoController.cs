/*
 * Forwards a list of claim and attachment id pairs to the injected fill use case and returns the
 * claim API DTO it builds.
 */
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Dto;
using ClaimsApi.Interface;
using Brivino.Core;
using System.Collections.Generic;

namespace ClaimsApi.Business
{
    public class FillClaimDtoController
    {
        #region Factory
        /// <summary>
        /// Static and publicly settable, so it must be assigned before anything resolves the
        /// controller through it.
        /// </summary>
        public static IFactory<FillClaimDtoController> Factory { get; set; }
        #endregion Factory

        readonly IFillClaimDtoUseCase fillClaimDtoUseCase;

        public FillClaimDtoController(IFillClaimDtoUseCase fillClaimDtoUseCase)
        {
            this.fillClaimDtoUseCase = fillClaimDtoUseCase;
        }

        public ClaimApiDto Execute(List<IClaimAndAttachmentId> claimAndAttachmentIds)
        {
            return fillClaimDtoUseCase.Execute(claimAndAttachmentIds);
        }
    }
}
