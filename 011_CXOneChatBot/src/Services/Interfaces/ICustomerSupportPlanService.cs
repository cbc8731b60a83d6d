/*
 * Contract that maps an identifier to a support-plan indicator.
 */
using CXOneChatBot.DTOs;

namespace CXOneChatBot.Services.Interfaces
{
    public interface ICustomerSupportPlanService
    {

        CustomerSupportPlanIndicator GetCustomerSupportPlan(string customerId);
    }
}
