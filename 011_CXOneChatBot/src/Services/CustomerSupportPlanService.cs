/*
 * Gives the support-plan indicator, which is y for every input.
 */
using CXOneChatBot.DTOs;
using CXOneChatBot.Services.Interfaces;

namespace CXOneChatBot.Services
{
    public class CustomerSupportPlanService : ICustomerSupportPlanService
    {
        public CustomerSupportPlanIndicator GetCustomerSupportPlan(string customerId)
        {
            return CustomerSupportPlanIndicator.y;
        }
    }
}
