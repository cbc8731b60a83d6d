/*
 * Contract for a user edit form. A handler fills text fields, checkboxes and the provider type
 * through the Set methods and marks each field valid or not, with a message, through the
 * Set...Validity methods. Buttons, progress and captions are controlled through further setters.
 * Only the provider type, the admin flag and the email can be read back, through the three Get
 * methods.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ProductType = BRIVINO.ePrescribe.Data.Common.ProductType;

namespace BRIVINO.ePrescribe.UI.Common
{
    public interface IUserView
    {
        event System.EventHandler SaveClicked;
        event System.EventHandler CancelClicked;
        event System.EventHandler DisableClicked;
        event System.EventHandler SelectLogonUserClicked;
        event System.EventHandler LinkUserClicked;
        event System.EventHandler SelectProviderClicked;
        event System.EventHandler ProviderTypeChanged;
        /// <summary>
        /// Unlike the System.EventHandler events above, EmailChanged passes TextChangedEventArgs
        /// and AdminCheckedChanged uses the RoutedEventHandler signature.
        /// </summary>
        event TextChangedEventHandler EmailChanged;
        event System.Windows.RoutedEventHandler AdminCheckedChanged;

        void SetProduct(ProductType productType);

        void ShowView();

        void HideView();

        void ClearUI();

        void SetSite(string text);

        void SetProvider(string text);

        void SetLogonUser(string text);

        /// <summary>
        /// Provider type moves as a BasicListItem in both directions, and SetProviderTypeSource
        /// supplies the list it is chosen from.
        /// </summary>
        void SetProviderType(BasicListItem provTypeListItem);

        void SetEprescribeUserName(string text);

        void SetAdministratorChecked(bool adminChecked);

        void SetEmail(string text);

        void SetUploadStatus(string status);

        void SetDeaLicense(string text);

        /// <summary>
        /// Expiration dates go in as text, not as DateTime values, for both the DEA and the state
        /// license.
        /// </summary>
        void SetDeaLicenseExpiration(string text);

        /// <summary>
        /// The four DEA schedule flags are set one by one but validated together through the single
        /// SetDeaSchedCheckedValidity.
        /// </summary>
        void SetDeaSched2Checked(bool sched2Checked);

        void SetDeaSched3Checked(bool sched3Checked);

        void SetDeaSched4Checked(bool sched4Checked);

        void SetDeaSched5Checked(bool sched5Checked);

        void SetStateLicense(string text);

        void SetStateLicenseExpiration(string text);

        void SetStateLicenseState(string text);

        void SetNpi(string text);

        void SetMessage(string text);

        BasicListItem GetProviderType();

        bool GetAdminChecked();

        void SetProviderValidity(bool isValid, string invalidMessage);

        void SetLogonUserValidity(bool isValid, string invalidMessage);

        void SetProviderTypeValidity(bool isValid, string invalidMessage);

        void SetEprescribeUserNameValidity(bool isValid, string invalidMessage);

        void SetEmailValidity(bool isValid, string invalidMessage);

        void SetDeaLicenseValidity(bool isValid, string invalidMessage);

        void SetDeaLicenseExpirationValidity(bool isValid, string invalidMessage);

        void SetDeaSchedCheckedValidity(bool isValid, string invalidMessage);

        void SetStateLicenseValidity(bool isValid, string invalidMessage);

        void SetStateLicenseExpirationValidity(bool isValid, string invalidMessage);

        void SetStateLicenseStateValidity(bool isValid, string invalidMessage);

        void SetNpiValidity(bool isValid, string invalidMessage);

        void SetDisableButtonEnabled(bool enabled);

        void SetSaveButtonEnabled(bool enabled);

        void SetCancelButtonEnabled(bool enabled);

        void SetSelectProviderButtonEnabled(bool enabled);

        void SetLinkUserButtonEnabled(bool enabled);

        void SetSelectLogonUserButtonEnabled(bool enabled);

        void SetUpdateStatusColor(Brush brush);

        void SetProviderTypeSource(List<BasicListItem> providerList);

        void SetProgressVisibility(Visibility visiblity);

        void SetSaveButtonContent(string content);

        /// <summary>
        /// Email and provider type are the only fields with their own enable setters; no other
        /// field has such a method in this contract.
        /// </summary>
        void SetEmailEnabled(bool newValue);

        string GetEmail();

        void SetProviderTypeEnabled(bool enabled);

        Window ParentWindow
        {
            get;
        }
    }
}
