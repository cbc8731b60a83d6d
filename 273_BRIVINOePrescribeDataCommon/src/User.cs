/*
 * Holds one prescriber or staff user and converts it to and from an XML user profile. The string
 * constructor reads the known elements out of an XML string, then derives ProviderType from six
 * private rights flags. GetXml works the other way: it rebuilds those flags from ProviderType
 * before writing them, so a caller changes rights by changing ProviderType. GetWebServiceXml and
 * GetRegistrationRequestXml both go through GetXml and differ in the root element, the XML
 * declaration, two element names and the password. AddProviderData and AddLogonUserData copy
 * fields from other records, and FullName formats the name parts with a format string kept per
 * instance.
 */
namespace BRIVINO.ePrescribe.Data.Common
{
    using System;
    using System.Xml;

    public class User
    {
        #region Constants

        /// <summary>
        /// Root element of the GetWebServiceXml output. The string constructor does not check the
        /// root name, because it looks elements up by tag name at any depth.
        /// </summary>
        private const string UserProfileElementName = "user-profile";
        private const string LicenseIdElementName = "license-id";
        private const string PartnerIdElementName = "partner-id";
        private const string UserGuidElementName = "user-guid";
        private const string UserNameElementName = "user-name";
        private const string TitleElementName = "title";
        private const string FirstNameElementName = "first-name";
        private const string LastNameElementName = "last-name";
        private const string MiddleInitialElementName = "mi";
        private const string SuffixElementName = "suffix";
        private const string SpecialtyCodeElementName = "specialty-cd";
        private const string EmailElementName = "email";
        private const string NpiElementName = "npi";
        private const string DeaElementName = "dea";
        private const string DeaExpirationElementName = "dea-expire-date";
        private const string StateLicenseNumberElementName = "state-license-number";
        private const string StateLicenseStateElementName = "issuing-state";
        private const string StateLicenseExpirationElementName = "state-license-expire-date";
        private const string DeaSchedule1ElementName = "dea-schedule-1";
        private const string DeaSchedule2ElementName = "dea-schedule-2";
        private const string DeaSchedule3ElementName = "dea-schedule-3";
        private const string DeaSchedule4ElementName = "dea-schedule-4";
        private const string DeaSchedule5ElementName = "dea-schedule-5";
        private const string AdminRightsElementName = "admin-rights";
        private const string ProviderRightsElementName = "provider-rights";
        /// <summary>
        /// The three prescribe-on-behalf elements map crosswise: the plain element goes to
        /// PrescribeOnBehalfSomeReview, the limited element to PrescribeOnBehalfAllReview and the
        /// super element to PrescribeOnBehalfNoReview. Parsing and writing use the same mapping.
        /// </summary>
        private const string PobRightsElementName = "prescribe-on-behalf-rights";
        private const string PobRightsLimitedElementName = "prescribe-on-behalf-limited-rights";
        private const string PobRightsSuperElementName = "prescribe-on-behalf-super-rights";
        /// <summary>
        /// The string constructor reads these two names, and GetWebServiceXml writes them;
        /// GetRegistrationRequestXml writes the two names that follow instead.
        /// </summary>
        private const string PhysicianAssistantElementName = "physicianassistant";
        private const string PhysicianAssistantSupervisedElementName = "physicianassistantsupervised";
        private const string PhysicianAssistantRegElementName = "physician-assistant-unsupervised-rights";
        private const string PhysicianAssistantSupervisedRegElementName = "physician-assistant-supervised-rights";
        private const string PasswordElementName = "password";
        /// <summary>
        /// Root element of the GetRegistrationRequestXml output, which has no XML declaration in
        /// front of it.
        /// </summary>
        private const string UserRegistrationRequestElementName = "user-registration-request";
        /// <summary>
        /// Date pattern GetXml uses for DeaExpireDate and StateLicenseExpireDate: four-digit year,
        /// then two-digit month and day, joined by dashes.
        /// </summary>
        private const string AllscriptsDateFormat = "yyyy-MM-dd";

        #endregion // Constants

        #region Properties

        /// <summary>
        /// AddLogonUserData sets this from LogonUser.LogonUserId and leaves LocalUserId2 as it was.
        /// </summary>
        public string LocalUserId1 { get; set; }

        public string LocalUserId2 { get; set; }

        /// <summary>
        /// AddProviderData fills both provider ids from the Provider record.
        /// </summary>
        public string LocalProviderId1 { get; set; }

        public string LocalProviderId2 { get; set; }

        public string LocalSiteId1 { get; set; }

        public string LocalSiteId2 { get; set; }

        /// <summary>
        /// AddProviderData copies this from Provider.DisplayId.
        /// </summary>
        public string ProviderDisplayId { get; set; }

        /// <summary>
        /// Read from license-id. Text that is not a valid GUID throws FormatException from the
        /// constructor. GetXml writes the element only when the value is not Guid.Empty.
        /// </summary>
        public Guid LicenseId { get; set; }

        public Guid PartnerId { get; set; }

        public DateTime LastModified { get; set; }

        public DateTime LastUpload { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Read from user-guid. While it is Guid.Empty, IsNew is true and GetXml leaves the
        /// user-guid element out.
        /// </summary>
        public Guid eRxUserGuid { get; set; }

        public string eRxUserName { get; set; }

        public string eRxUserPassword { get; set; }

        public bool Primary { get; set; }

        public bool Confirmed { get; set; }

        public string Title { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string MiddleInitial { get; set; }

        public string Suffix { get; set; }

        public string SpecialtyCd { get; set; }

        public string Email { get; set; }

        public string Npi { get; set; }

        public string Dea { get; set; }

        /// <summary>
        /// GetXml writes this only when it is not DateTime.MinValue. The string constructor does
        /// not set it, so it keeps the default unless a setter or AddProviderData gives it a value.
        /// </summary>
        public DateTime DeaExpireDate { get; set; }

        public string StateLicenseNumber { get; set; }

        public string IssuingState { get; set; }

        /// <summary>
        /// Parsed with DateTime.TryParse under the current culture. Text that does not parse leaves
        /// the value unchanged instead of throwing.
        /// </summary>
        public DateTime StateLicenseExpireDate { get; set; }

        public bool DeaSchedule1 { get; set; }

        /// <summary>
        /// GetXml writes schedules 2 through 5 every time, as Y or N, including when the value is
        /// false.
        /// </summary>
        public bool DeaSchedule2 { get; set; }

        public bool DeaSchedule3 { get; set; }

        public bool DeaSchedule4 { get; set; }

        public bool DeaSchedule5 { get; set; }

        /// <summary>
        /// GetXml always writes this as Y or N. It is independent of ProviderType.
        /// </summary>
        public bool AdminRights { get; set; }

        /// <summary>
        /// The one source of rights when writing XML. The constructor derives it from the rights
        /// flags, and GetXml derives the flags back from it.
        /// </summary>
        public ProviderType ProviderType { get; set; }

        /// <summary>
        /// These six flags hold the rights elements while parsing and while writing.
        /// SetProviderType and SetRightsBooleans keep them in step with ProviderType.
        /// </summary>
        private bool ProviderRights { get; set; }

        private bool PrescribeOnBehalfNoReview { get; set; }

        private bool PrescribeOnBehalfSomeReview { get; set; }

        private bool PrescribeOnBehalfAllReview { get; set; }

        private bool PhysicianAssistant { get; set; }

        private bool PhysicianAssistantSupervised { get; set; }

        #endregion // Properties

        #region Constructors

        /// <summary>
        /// Leaves strings null, GUIDs as Guid.Empty, dates as DateTime.MinValue and ProviderType as
        /// Unknown, so GetXml writes all six rights elements as N.
        /// </summary>
        public User()
        {
        }

        /// <summary>
        /// Malformed XML throws XmlException when InnerXml is assigned. For each element only the
        /// first match is used, and a missing element leaves its property at the default.
        /// </summary>
        public User(string xmlUser)
        {
            XmlDocument xDoc = new XmlDocument();
            XmlNode docNode = xDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            xDoc.AppendChild(docNode);
            xDoc.InnerXml = xmlUser;

            XmlNodeList xNodes = xDoc.GetElementsByTagName(LicenseIdElementName);
            if (xNodes.Count > 0)
            {
                this.LicenseId = new Guid(xNodes[0].InnerText);
            }

            xNodes = xDoc.GetElementsByTagName(PartnerIdElementName);
            if (xNodes.Count > 0)
            {
                this.PartnerId = new Guid(xNodes[0].InnerText);
            }

            xNodes = xDoc.GetElementsByTagName(UserGuidElementName);
            if (xNodes.Count > 0)
            {
                this.eRxUserGuid = new Guid(xNodes[0].InnerText);
            }

            xNodes = xDoc.GetElementsByTagName(UserNameElementName);
            if (xNodes.Count > 0)
            {
                this.eRxUserName = xNodes[0].InnerText;
            }

            xNodes = xDoc.GetElementsByTagName(TitleElementName);
            if (xNodes.Count > 0)
            {
                this.Title = xNodes[0].InnerText;
            }

            xNodes = xDoc.GetElementsByTagName(FirstNameElementName);
            if (xNodes.Count > 0)
            {
                this.FirstName = xNodes[0].InnerText;
            }

            xNodes = xDoc.GetElementsByTagName(LastNameElementName);
            if (xNodes.Count > 0)
            {
                this.LastName = xNodes[0].InnerText;
            }

            xNodes = xDoc.GetElementsByTagName(MiddleInitialElementName);
            if (xNodes.Count > 0)
            {
                this.MiddleInitial = xNodes[0].InnerText;
            }

            xNodes = xDoc.GetElementsByTagName(SuffixElementName);
            if (xNodes.Count > 0)
            {
                this.Suffix = xNodes[0].InnerText;
            }

            xNodes = xDoc.GetElementsByTagName(SpecialtyCodeElementName);
            if (xNodes.Count > 0)
            {
                this.SpecialtyCd = xNodes[0].InnerText;
            }

            xNodes = xDoc.GetElementsByTagName(EmailElementName);
            if (xNodes.Count > 0)
            {
                this.Email = xNodes[0].InnerText;
            }

            xNodes = xDoc.GetElementsByTagName(NpiElementName);
            if (xNodes.Count > 0)
            {
                this.Npi = xNodes[0].InnerText;
            }

            xNodes = xDoc.GetElementsByTagName(DeaElementName);
            if (xNodes.Count > 0)
            {
                this.Dea = xNodes[0].InnerText;
            }

            xNodes = xDoc.GetElementsByTagName(StateLicenseNumberElementName);
            if (xNodes.Count > 0)
            {
                this.StateLicenseNumber = xNodes[0].InnerText;
            }

            xNodes = xDoc.GetElementsByTagName(StateLicenseStateElementName);
            if (xNodes.Count > 0)
            {
                this.IssuingState = xNodes[0].InnerText;
            }

            xNodes = xDoc.GetElementsByTagName(StateLicenseExpirationElementName);
            DateTime expireDate;
            if ((xNodes.Count > 0) && DateTime.TryParse(xNodes[0].InnerText, out expireDate))
            {
                this.StateLicenseExpireDate = expireDate;
            }

            // A flag is true only for the exact text Y; "y", "Yes" and "N" all give false.
            xNodes = xDoc.GetElementsByTagName(DeaSchedule1ElementName);
            if (xNodes.Count > 0)
            {
                this.DeaSchedule1 = xNodes[0].InnerText == "Y";
            }

            xNodes = xDoc.GetElementsByTagName(DeaSchedule2ElementName);
            if (xNodes.Count > 0)
            {
                this.DeaSchedule2 = xNodes[0].InnerText == "Y";
            }

            xNodes = xDoc.GetElementsByTagName(DeaSchedule3ElementName);
            if (xNodes.Count > 0)
            {
                this.DeaSchedule3 = xNodes[0].InnerText == "Y";
            }

            xNodes = xDoc.GetElementsByTagName(DeaSchedule4ElementName);
            if (xNodes.Count > 0)
            {
                this.DeaSchedule4 = xNodes[0].InnerText == "Y";
            }

            xNodes = xDoc.GetElementsByTagName(DeaSchedule5ElementName);
            if (xNodes.Count > 0)
            {
                this.DeaSchedule5 = xNodes[0].InnerText == "Y";
            }

            xNodes = xDoc.GetElementsByTagName(AdminRightsElementName);
            if (xNodes.Count > 0)
            {
                this.AdminRights = xNodes[0].InnerText == "Y";
            }

            xNodes = xDoc.GetElementsByTagName(ProviderRightsElementName);
            if (xNodes.Count > 0)
            {
                this.ProviderRights = xNodes[0].InnerText == "Y";
            }

            // Mapping example: prescribe-on-behalf-rights set to Y sets
            // PrescribeOnBehalfSomeReview, not PrescribeOnBehalfNoReview.
            xNodes = xDoc.GetElementsByTagName(PobRightsElementName);
            if (xNodes.Count > 0)
            {
                this.PrescribeOnBehalfSomeReview = xNodes[0].InnerText == "Y";
            }

            xNodes = xDoc.GetElementsByTagName(PobRightsLimitedElementName);
            if (xNodes.Count > 0)
            {
                this.PrescribeOnBehalfAllReview = xNodes[0].InnerText == "Y";
            }

            xNodes = xDoc.GetElementsByTagName(PobRightsSuperElementName);
            if (xNodes.Count > 0)
            {
                this.PrescribeOnBehalfNoReview = xNodes[0].InnerText == "Y";
            }

            xNodes = xDoc.GetElementsByTagName(PhysicianAssistantElementName);
            if (xNodes.Count > 0)
            {
                this.PhysicianAssistant = xNodes[0].InnerText == "Y";
            }

            xNodes = xDoc.GetElementsByTagName(PhysicianAssistantSupervisedElementName);
            if (xNodes.Count > 0)
            {
                this.PhysicianAssistantSupervised = xNodes[0].InnerText == "Y";
            }

            // Runs after every flag is read, and the first true flag in priority order wins.
            // Example: physicianassistant Y together with prescribe-on-behalf-super-rights Y gives
            // MidLevelNoSupervision, and no flag at Y gives Staff.
            SetProviderType();
        }

        #endregion // Constructors

        #region Methods

        /// <summary>
        /// Profile form: an XML declaration, a user-profile root, and the physicianassistant and
        /// physicianassistantsupervised element names.
        /// </summary>
        public string GetWebServiceXml(string password)
        {
            return GetXml(false, password);
        }

        /// <summary>
        /// Registration form: a user-registration-request root with no declaration, the longer
        /// physician-assistant element names, and the password when it is not blank.
        /// </summary>
        public string GetRegistrationRequestXml(string password)
        {
            return GetXml(true, password);
        }

        /// <summary>
        /// Elements come out in a fixed order. Calling this also overwrites the six private rights
        /// flags from ProviderType, which changes the object's state.
        /// </summary>
        private string GetXml(bool registrationRequest, string password)
        {
            XmlDocument xDoc = new XmlDocument();
            XmlElement xRoot;
            XmlElement xChild;

            if (registrationRequest)
            {
                xRoot = xDoc.CreateElement(UserRegistrationRequestElementName);
            }
            else
            {
                XmlNode docNode = xDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                xDoc.AppendChild(docNode);
                xRoot = xDoc.CreateElement(UserProfileElementName);
            }
                
            // AppendChild returns the root, so xNode is the root element that every child below is
            // added to.
            XmlNode xNode = xDoc.AppendChild(xRoot);

            // Add partner ID
            if (this.PartnerId != Guid.Empty)
            {
                xChild = xDoc.CreateElement(PartnerIdElementName);
                xChild.InnerText = this.PartnerId.ToString();
                xNode.AppendChild(xChild);
            }

            if (this.LicenseId != Guid.Empty)
            {
                xChild = xDoc.CreateElement(LicenseIdElementName);
                xChild.InnerText = this.LicenseId.ToString();
                xNode.AppendChild(xChild);
            }

            if (this.eRxUserGuid != Guid.Empty)
            {
                xChild = xDoc.CreateElement(UserGuidElementName);
                xChild.InnerText = this.eRxUserGuid.ToString();
                xNode.AppendChild(xChild);
            }

            // Each string is written only when it is neither null nor empty. A value made only of
            // whitespace is still written.
            if ((this.eRxUserName != "") && (this.eRxUserName != null))
            {
                xChild = xDoc.CreateElement(UserNameElementName);
                xChild.InnerText = this.eRxUserName;
                xNode.AppendChild(xChild);
            }

            if ((this.Title != "") && (this.Title != null))
            {
                xChild = xDoc.CreateElement(TitleElementName);
                xChild.InnerText = this.Title;
                xNode.AppendChild(xChild);
            }

            if ((this.FirstName != "") && (this.FirstName != null))
            {
                xChild = xDoc.CreateElement(FirstNameElementName);
                xChild.InnerText = this.FirstName;
                xNode.AppendChild(xChild);
            }

            if ((this.LastName != "") && (this.LastName != null))
            {
                xChild = xDoc.CreateElement(LastNameElementName);
                xChild.InnerText = this.LastName;
                xNode.AppendChild(xChild);
            }

            if ((this.MiddleInitial != "") && (this.MiddleInitial != null))
            {
                xChild = xDoc.CreateElement(MiddleInitialElementName);
                xChild.InnerText = this.MiddleInitial;
                xNode.AppendChild(xChild);
            }

            if ((this.Suffix != "") && (this.Suffix != null))
            {
                xChild = xDoc.CreateElement(SuffixElementName);
                xChild.InnerText = this.Suffix;
                xNode.AppendChild(xChild);
            }

            if ((this.SpecialtyCd != "") && (this.SpecialtyCd != null))
            {
                xChild = xDoc.CreateElement(SpecialtyCodeElementName);
                xChild.InnerText = this.SpecialtyCd;
                xNode.AppendChild(xChild);
            }

            if ((this.Email != "") && (this.Email != null))
            {
                xChild = xDoc.CreateElement(EmailElementName);
                xChild.InnerText = this.Email;
                xNode.AppendChild(xChild);
            }

            if ((this.Npi != "") && (this.Npi != null))
            {
                xChild = xDoc.CreateElement(NpiElementName);
                xChild.InnerText = this.Npi;
                xNode.AppendChild(xChild);
            }

            if ((this.Dea != "") && (this.Dea != null))
            {
                xChild = xDoc.CreateElement(DeaElementName);
                xChild.InnerText = this.Dea;
                xNode.AppendChild(xChild);
            }

            // A date at DateTime.MinValue counts as not set, and its element is left out.
            if (this.DeaExpireDate != DateTime.MinValue)
            {
                xChild = xDoc.CreateElement(DeaExpirationElementName);
                xChild.InnerText = this.DeaExpireDate.ToString(User.AllscriptsDateFormat);
                xNode.AppendChild(xChild);
            }

            if ((this.StateLicenseNumber != "") && (this.StateLicenseNumber != null))
            {
                xChild = xDoc.CreateElement(StateLicenseNumberElementName);
                xChild.InnerText = this.StateLicenseNumber;
                xNode.AppendChild(xChild);
            }

            if ((this.IssuingState != "") && (this.IssuingState != null))
            {
                xChild = xDoc.CreateElement(StateLicenseStateElementName);
                xChild.InnerText = this.IssuingState;
                xNode.AppendChild(xChild);
            }

            if (this.StateLicenseExpireDate != DateTime.MinValue)
            {
                xChild = xDoc.CreateElement(StateLicenseExpirationElementName);
                xChild.InnerText = this.StateLicenseExpireDate.ToString(User.AllscriptsDateFormat);
                xNode.AppendChild(xChild);
            }

            xChild = xDoc.CreateElement(DeaSchedule2ElementName);
            xChild.InnerText = this.DeaSchedule2 ? "Y" : "N";
            xNode.AppendChild(xChild);

            xChild = xDoc.CreateElement(DeaSchedule3ElementName);
            xChild.InnerText = this.DeaSchedule3 ? "Y" : "N";
            xNode.AppendChild(xChild);

            xChild = xDoc.CreateElement(DeaSchedule4ElementName);
            xChild.InnerText = this.DeaSchedule4 ? "Y" : "N";
            xNode.AppendChild(xChild);

            xChild = xDoc.CreateElement(DeaSchedule5ElementName);
            xChild.InnerText = this.DeaSchedule5 ? "Y" : "N";
            xNode.AppendChild(xChild);

            xChild = xDoc.CreateElement(AdminRightsElementName);
            xChild.InnerText = this.AdminRights ? "Y" : "N";
            xNode.AppendChild(xChild);

            // Must run before the rights elements are written. Example: parsed XML with
            // provider-rights Y and prescribe-on-behalf-rights Y gives ProviderType Doctor, so
            // this writes provider-rights Y and prescribe-on-behalf-rights N.
            SetRightsBooleans();

            xChild = xDoc.CreateElement(ProviderRightsElementName);
            xChild.InnerText = this.ProviderRights ? "Y" : "N";
            xNode.AppendChild(xChild);

            xChild = xDoc.CreateElement(PobRightsElementName);
            xChild.InnerText = this.PrescribeOnBehalfSomeReview ? "Y" : "N";
            xNode.AppendChild(xChild);

            xChild = xDoc.CreateElement(PobRightsLimitedElementName);
            xChild.InnerText = this.PrescribeOnBehalfAllReview ? "Y" : "N";
            xNode.AppendChild(xChild);

            xChild = xDoc.CreateElement(PobRightsSuperElementName);
            xChild.InnerText = this.PrescribeOnBehalfNoReview ? "Y" : "N";
            xNode.AppendChild(xChild);

            // Same flag value in both forms; only the element name differs between registration
            // and profile output.
            if (registrationRequest)
            {
                xChild = xDoc.CreateElement(User.PhysicianAssistantRegElementName);
            }
            else
            {
                xChild = xDoc.CreateElement(User.PhysicianAssistantElementName);
            }
                
            xChild.InnerText = this.PhysicianAssistant ? "Y" : "N";
            xNode.AppendChild(xChild);

            if (registrationRequest)
            {
                xChild = xDoc.CreateElement(User.PhysicianAssistantSupervisedRegElementName);
            }
            else
            {
                xChild = xDoc.CreateElement(User.PhysicianAssistantSupervisedElementName);
            }
                
            xChild.InnerText = this.PhysicianAssistantSupervised ? "Y" : "N";
            xNode.AppendChild(xChild);

            // The password is included only for registration, and only when the password argument
            // is non-blank; the written value is that argument.
            if (registrationRequest && !string.IsNullOrWhiteSpace(password))
            {
                xChild = xDoc.CreateElement(PasswordElementName);
                xChild.InnerText = password;
                xNode.AppendChild(xChild);
            }

            // Returns the whole document as one string; the profile form begins with the XML
            // declaration.
            return xDoc.InnerXml;
        }

        /// <summary>
        /// The format gets FirstName, MiddleInitial, LastName and Title as arguments 0 to 3, and
        /// nulls format as empty text. With the default format, parts A, null, C and null give "C ,
        /// A ".
        /// </summary>
        public string FullName => String.Format(fullNameFormat, FirstName, MiddleInitial, LastName, Title);

        /// <summary>
        /// Applies only to this instance. A null format, or one that refers to an argument above 3,
        /// makes reading FullName throw.
        /// </summary>
        public void SetFullNameFormat(string newFormat)
        {
            fullNameFormat = newFormat;
        }

        /// <summary>
        /// Overwrites each copied field, including with null or MinValue values from the provider.
        /// A null provider throws NullReferenceException. ProviderType, DeaSchedule1 and the user
        /// ids are not touched.
        /// </summary>
        public void AddProviderData(Provider provider)
        {
            this.LocalProviderId1 = provider.LocalProviderId1;
            this.LocalProviderId2 = provider.LocalProviderId2;
            this.Dea = provider.Dea;
            this.DeaExpireDate = provider.DeaExpireDate;
            this.DeaSchedule2 = provider.DeaSchedule2;
            this.DeaSchedule3 = provider.DeaSchedule3;
            this.DeaSchedule4 = provider.DeaSchedule4;
            this.DeaSchedule5 = provider.DeaSchedule5;
            this.Email = provider.Email;
            this.FirstName = provider.FirstName;
            this.IssuingState = provider.IssuingState;
            this.LastName = provider.LastName;
            this.Npi = provider.Npi;
            this.SpecialtyCd = provider.SpecialtyCd;
            this.StateLicenseExpireDate = provider.StateLicenseExpireDate;
            this.StateLicenseNumber = provider.StateLicenseNumber;
            this.Suffix = provider.Suffix;
            this.Title = provider.Title;
            this.ProviderDisplayId = provider.DisplayId;
        }

        /// <summary>
        /// Only the first user id and the two name parts are copied; the other fields stay as they
        /// were.
        /// </summary>
        public void AddLogonUserData(LogonUser logonUser)
        {
            this.LocalUserId1 = logonUser.LogonUserId;
            this.FirstName = logonUser.FirstName;
            this.LastName = logonUser.LastName;
        }

        /// <summary>
        /// True while eRxUserGuid is Guid.Empty, which is the case until a user-guid element is
        /// parsed or the property is set.
        /// </summary>
        public bool IsNew
        {
            get
            {
                if (eRxUserGuid == null || eRxUserGuid == Guid.Empty)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion
        #region PrivateMethods
        /// <summary>
        /// Clears all six flags, then sets at most one of them. Unknown, Staff, Other and every
        /// value above PrescribeOnBehalfAllReview leave all six false. PrescribeOnBehalf_NoReview
        /// shares its value with PrescribeOnBehalfNoReview, so it takes that case.
        /// </summary>
        private void SetRightsBooleans()
        {
            this.ProviderRights = false;
            this.PhysicianAssistant = false;
            this.PhysicianAssistantSupervised = false;
            this.PrescribeOnBehalfNoReview = false;
            this.PrescribeOnBehalfSomeReview = false;
            this.PrescribeOnBehalfAllReview = false;

            switch (this.ProviderType)
            {
                case BRIVINO.ePrescribe.Data.Common.ProviderType.Doctor:
                    this.ProviderRights = true;
                    break;
                case BRIVINO.ePrescribe.Data.Common.ProviderType.MidLevelNoSupervision:
                    this.PhysicianAssistant = true;
                    break;
                case BRIVINO.ePrescribe.Data.Common.ProviderType.MidLevelSupervision:
                    this.PhysicianAssistantSupervised = true;
                    break;
                case BRIVINO.ePrescribe.Data.Common.ProviderType.PrescribeOnBehalfNoReview:
                    this.PrescribeOnBehalfNoReview = true;
                    break;
                case BRIVINO.ePrescribe.Data.Common.ProviderType.PrescribeOnBehalfSomeReview:
                    this.PrescribeOnBehalfSomeReview = true;
                    break;
                case BRIVINO.ePrescribe.Data.Common.ProviderType.PrescribeOnBehalfAllReview:
                    this.PrescribeOnBehalfAllReview = true;
                    break;
                case BRIVINO.ePrescribe.Data.Common.ProviderType.Staff:
                default:
                    break;
            }
        }

        /// <summary>
        /// Checks the flags in a fixed priority (Doctor, mid-level unsupervised, mid-level
        /// supervised, then the no-review, some-review and all-review on-behalf rights) and falls
        /// back to Staff. Only Staff or the six matching types can result from this, never Unknown.
        /// </summary>
        private void SetProviderType()
        {
            if (this.ProviderRights)
            {
                this.ProviderType = BRIVINO.ePrescribe.Data.Common.ProviderType.Doctor;
            }
            else if (this.PhysicianAssistant)
            {
                this.ProviderType = BRIVINO.ePrescribe.Data.Common.ProviderType.MidLevelNoSupervision;
            }
            else if (this.PhysicianAssistantSupervised)
            {
                this.ProviderType = BRIVINO.ePrescribe.Data.Common.ProviderType.MidLevelSupervision;
            }
            else if (this.PrescribeOnBehalfNoReview)
            {
                this.ProviderType = BRIVINO.ePrescribe.Data.Common.ProviderType.PrescribeOnBehalfNoReview;
            }
            else if (this.PrescribeOnBehalfSomeReview)
            {
                this.ProviderType = BRIVINO.ePrescribe.Data.Common.ProviderType.PrescribeOnBehalfSomeReview;
            }
            else if (this.PrescribeOnBehalfAllReview)
            {
                this.ProviderType = BRIVINO.ePrescribe.Data.Common.ProviderType.PrescribeOnBehalfAllReview;
            }
            else
            {
                this.ProviderType = BRIVINO.ePrescribe.Data.Common.ProviderType.Staff;
            }
        }

        #endregion // PrivateMethods

        /// <summary>
        /// Default per-instance format: the last name and title, a comma, then the first name and
        /// middle initial.
        /// </summary>
        string fullNameFormat = "{2} {3}, {0} {1}";
    }
}
