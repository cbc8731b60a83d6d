/*
 * Carries the user and installation details that are substituted into the chat page. Two small
 * enums give the flag values, and their names are written into the page as text.
 */
namespace CXOneChatBot.DTOs
{
    public class ChatContext
    {
        internal string FullName
        {
            get
            {
                // Returns an empty string for the logged-out marker "undefined", and otherwise
                // "First Last".
                return this.FirstName == "undefined" ? "" : this.FirstName + " " + this.LastName;
            }
        }

        internal string FirstName { get; set; }

        internal string LastName { get; set; }

        internal string Title { get; set; }

        internal string Email { get; set; }

        internal string Phone { get; set; }

        internal string CustomerId { get; set; }

        internal CustomerSupportPlanIndicator IsActiveCustomerSupportPlan { get; set; }

        internal LoggedInIndicator IsLoggedIn { get; set; }
    }

    /// <summary>
    /// The member names are written into the page through ToString, so renaming one changes the
    /// value the page receives.
    /// </summary>
    public enum CustomerSupportPlanIndicator
    {
        y,
        n,
        Unknown
    }
    
    public enum LoggedInIndicator
    {
        y,
        n
    }
}
