/*
 * Collects what the chat page needs to know about the current user and installation into one
 * ChatContext. It reads the serial number, checks the logged-in user, and looks up that user's
 * provider records. A missing user becomes placeholder "undefined" values, and the customer ID is
 * taken from the serial number. Each dependency is a settable property and must be assigned before
 * GetChatContext is called.
 */
using Pelnero.Tracing.EventTracking.Pelnero.SerialNumber;
using Rallato.Common.Security;
using Rallato.PORep.Practice;
using CXOneChatBot.DTOs;
using CXOneChatBot.Interfaces;
using CXOneChatBot.Services.Interfaces;

namespace CXOneChatBot
{
    public class ChatContextService : IChatContextService
    {
        public IPermissionsUseCase PermissionsUseCase { get; set; }

        public ISerialNumberService SerialNumberService { get; set; }
        
        public IProviderService ProviderService { get; set; }

        public ICustomerSupportPlanService CustomerSupportPlanService { get; set; }

        public ChatContext GetChatContext()
        {
            var serialNumber = SerialNumberService.GetSerialNumber();

            var provider   = PermissionsUseCase.GetLoggedInUser();
            // A user counts as logged in only when the returned name has non-whitespace text.
            var isLoggedIn = !string.IsNullOrWhiteSpace(provider);
            var providerRecord = ProviderService.GetProvider(provider);
            var providerInfoRecord = ProviderService.GetProviderInfo(provider);

            // When no one is logged in, every personal field is set to the literal "undefined".
            // ChatContext.FullName checks for that value.
            return new ChatContext
            {
                IsLoggedIn = isLoggedIn ? LoggedInIndicator.y : LoggedInIndicator.n,
                FirstName = isLoggedIn ? providerRecord?.First : "undefined",
                LastName = isLoggedIn ? providerRecord?.Last : "undefined",
                Title = isLoggedIn ? providerRecord?.Title : "undefined",
                Email = isLoggedIn ? providerInfoRecord?.Email : "undefined",
                Phone = isLoggedIn ? providerRecord?.Phone.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "") : "undefined",
                IsActiveCustomerSupportPlan = CustomerSupportPlanService.GetCustomerSupportPlan(serialNumber),
                CustomerId = GetCustomerId(SerialNumberService.GetSerialNumber())
            };
        }

        /// <summary>
        /// Returns the text before the first hyphen: "ABC-123-9" gives "ABC". A serial number with
        /// no hyphen is returned whole.
        /// </summary>
        private string GetCustomerId(string serialNumber)
        {
            var serialSegment =
                serialNumber.Split('-');

            return serialSegment[0];
        }
    }
}
