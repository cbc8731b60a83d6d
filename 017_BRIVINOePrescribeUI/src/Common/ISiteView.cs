/*
 * Contract for the single-site editor. A handler fills fields through the Set methods and reports
 * per-field errors through the Set...Validity methods, each pairing a flag with the message to
 * show. Further setters control button text, enablement, status color and a progress indicator.
 * Apart from ParentWindow, GetTimeZone is the only getter, so the time zone is the one field value
 * the contract lets a caller read back.
 */
using System.Windows;
using System.Windows.Media;
using ProductType = BRIVINO.ePrescribe.Data.Common.ProductType;

namespace BRIVINO.ePrescribe.UI.Common
{
    public interface ISiteView
    {
        event System.EventHandler OkClicked;
        event System.EventHandler CancelClicked;
        event System.EventHandler UsersClicked;
        event System.EventHandler DisableClicked;
        event System.EventHandler MemberOfClicked;
        event System.EventHandler GroupingClicked;
        event System.EventHandler WebsiteClicked;
        /// <summary>
        /// TimeZoneChanged is the only change notification here; every other event is a button
        /// click, so edits to other fields raise nothing through this contract.
        /// </summary>
        event System.EventHandler TimeZoneChanged;

        void HideView();

        void ShowView();

        void ClearUI();

        void SetSiteName(string siteName);

        void SetAddress(string address);

        void SetPhoneNumber(string phoneNumber);

        void SetUploadStatus(string uploadStatus);

        void SetGrouping(string grouping);

        void SetMemberOf(string memberOf);

        void SetFaxNumber(string faxNumber);

        void SetTimeZone(string timeZone);

        void SetMessage(string message);

        string GetTimeZone();

        void SetSiteNameValidity(bool isValid, string invalidMessage);

        void SetAddressValidity(bool isValid, string invalidMessage);

        void SetPhoneNumberValidity(bool isValid, string invalidMessage);

        void SetGroupingValidity(bool isValid, string invalidMessage);

        void SetMemberOfValidity(bool isValid, string invalidMessage);

        void SetFaxNumberValidity(bool isValid, string invalidMessage);

        void SetTimeZoneValidity(bool isValid, string invalidMessage);

        void SetProduct(ProductType productType);

        void SetDisableButtonVisibility(Visibility visibility);

        void SetUsersButtonEnabled(bool enabled);

        void SetOkButtonContent(string content);

        void SetMemberOfButtonEnabled(bool enabled);

        void SetGroupingButtonEnabled(bool enabled);

        void SetOkButtonEnabled(bool enabled);

        void SetUpdateStatusColor(Brush brush);

        void SetCancelButtonEnabled(bool enabled);

        void SetCancelButtonContent(string content);

        void SetWebsiteButtonEnabled(bool enabled);

        void SetProgressVisibility(Visibility visiblity);

        /// <summary>
        /// Time zone choices are supplied as plain strings, the same type that SetTimeZone takes
        /// and GetTimeZone returns.
        /// </summary>
        void SetTimeZoneSource(string[] providerList);

        Window ParentWindow { get; }
    }
}
