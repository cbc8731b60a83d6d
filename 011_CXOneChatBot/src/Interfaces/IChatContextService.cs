/*
 * Contract for building a ChatContext. It exposes the settable dependencies that the
 * implementation reads, except the provider lookup.
 */
using Pelnero.Tracing.EventTracking.Pelnero.SerialNumber;
using Rallato.Common.Security;
using CXOneChatBot.DTOs;
using CXOneChatBot.Services.Interfaces;

namespace CXOneChatBot.Interfaces
{
    public interface IChatContextService
    {
        ChatContext GetChatContext();
        IPermissionsUseCase PermissionsUseCase { get; set; }

        ISerialNumberService SerialNumberService { get; set; }
        
        ICustomerSupportPlanService CustomerSupportPlanService { get; set; }
    }
}
