using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Rallato.Common.Data;
using Rallato.Common.Helpers;
using Rallato.Common.Progress;
using Rallato.Common.Security;
using Rallato.Persist.Common;
using Rallato.Shared.Nondb;

namespace Pelnero.DataAccess.Faircom
{
    public class ActiveDirectoryDao : IActiveDirectoryDao
    {
        /// <summary>
        /// Keys of the JSON object that GetExternalDetail writes into a staff record's ExternalId
        /// and ConvertProviderRecord reads back.
        /// </summary>
        private const string ExternalAdGuid = "ID";
        private const string ExternalAdName = "Name";
        /// <summary>
        /// Section and keys of the options records that Save writes and IsAutoLogonEnabled reads.
        /// </summary>
        private const string OptionSection = "Security";
        private const string DomainOptionKey = "Domain";
        private const string AutoLogonOptionKey = "AutoLogon";
        private const string LdapPrefix = "LDAP://";
        /// <summary>
        /// DefaultDomain and LocalDomain are the two domains ValidateInHouseCredentials tries, in
        /// that order.
        /// </summary>
        private const string DefaultDomain = "USCORP";

        //This can change based on the current domain we are on.
        private const string LocalDomain = "US.CORP.EXAMPLE";

        /// <summary>
        /// Connection factory; each Get call yields a new connection that the calling method
        /// disposes through using.
        /// </summary>
        private readonly IConnectionDao _connectionDao;


        /// <summary>
        /// Caches filled on first use by GetAllRightsInternal and GetVerifyRightsInternal; no shown
        /// method clears them, so later database changes are not seen by this instance.
        /// </summary>
        private List<Rallato.PORep.Practice.UserRightEntry> _allRights;
        private List<EPermission> _verifyRights;

        public ActiveDirectoryDao(IConnectionDao connectionDao)
        {
            _connectionDao = connectionDao;
        }

        /// <summary>
        /// Builds its own ConnectionDao, which creates a new connection on each Get.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public ActiveDirectoryDao()
        {
            _connectionDao = new ConnectionDao();
        }

        /// <summary>
        /// Loads the entity keyed "-PR-" on a short-lived connection, so every caller gets a fresh
        /// read rather than a cached copy.
        /// </summary>
        private Rallato.PORep.Practice.PracticeRecord GetPracticeRecord()
        {
            using (var connection = _connectionDao.Get())
            {
                return connection.GetEntity<Rallato.PORep.Practice.PracticeRecord>("-PR-");
            }

        }

        public string GetSerialNumber()
        {
            return GetPracticeRecord().SerialNumber;
        }

        /// <summary>
        /// The domain is kept in the practice record's ExternalId, which Save(domainName, ...)
        /// writes.
        /// </summary>
        public string GetCurrentDomain()
        {
            return GetPracticeRecord().ExternalId;
        }

        /// <summary>
        /// Converts every provider account-state record into a User within one connection opened
        /// with Open(true) and committed at the end. The first conversion also loads and caches the
        /// rights list on that same connection.
        /// </summary>
        public List<User> GetAllUsers()
        {
            var allUsers = new List<User>();
            using (var connection = _connectionDao.Get())
            {
                connection.Open(true);

                var providers = connection.GetEntities<Rallato.PORep.Practice.ProviderAccountStateRecord>();
                foreach (var record in providers)
                {
                    allUsers.Add(ConvertProviderRecord(connection, record));
                }
                connection.Commit();
            }
            return allUsers;
        }

        /// <summary>
        /// Reading Guid forces the DirectoryEntry to bind, so an unknown or unreachable domain
        /// throws and lands in the catch. On success the out parameter carries the domain's GUID
        /// string; on failure it carries the message. A null or blank name returns false with an
        /// empty string.
        /// </summary>
        public bool ValidateDomain(string domainName, out string domainError)
        {
            try
            {
                domainError = string.Empty;
                var hostString = LdapPrefix + domainName;
                if (!string.IsNullOrWhiteSpace(domainName))
                {
                    using (var directoryEntry = new DirectoryEntry(hostString))
                    {
                        domainError = directoryEntry.Guid.ToString();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                domainError = $"Domain Find Error: {ex.Message}";
                Console.WriteLine(domainError);
            }
            return false;
        }

        /// <summary>
        /// Resolves a user name to its directory GUID string by searching the given domain. Blank
        /// arguments or any exception give null; serverCommonName is set to the server's stripped
        /// name only when a user is found.
        /// </summary>
        public string GetObjectGuidFromName(string commonName, string ldapDomain, out string serverCommonName)
        {
            serverCommonName = string.Empty;
            var host = LdapPrefix + ldapDomain;

            try
            {
                if (!string.IsNullOrWhiteSpace(ldapDomain) && !string.IsNullOrWhiteSpace(commonName))
                {
                    using (var domainEntry = new DirectoryEntry(host))
                    {
                        return GetUserGuidInDomain(commonName, domainEntry, out serverCommonName);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to translate Active Directory CN[{commonName}] on DN[{ldapDomain}] to GUID: {ex.Message}");
            }

            return null;
        }

        /// <summary>
        /// Binds straight to the object by GUID, strips its name, then searches the domain for that
        /// name. It returns true only when the search resolves back to the same GUID, compared
        /// case-insensitively; commonName receives the name found by that search.
        /// </summary>
        public bool GetObjectNameFromGuid(string guid, string ldapDomain, out string commonName)
        {
            commonName = string.Empty;
            try
            {
                if (!string.IsNullOrWhiteSpace(guid) && !string.IsNullOrWhiteSpace(ldapDomain))
                {
                    using (var userEntry = new DirectoryEntry($"LDAP://<GUID={guid}>"))
                    {
                        var userName = StripActiveDirectoryInfoFromName(userEntry);
                        return string.Compare(GetObjectGuidFromName(userName, ldapDomain, out commonName), guid, true, CultureInfo.InvariantCulture) == 0;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to query user by GUID[{guid}]: {ex.Message}");
            }

            return false;
        }

        /// <summary>
        /// Writes the domain, each listed staff member's directory identity and the two security
        /// options as one unit: any failed update throws, rolls back and rethrows, and only a full
        /// pass commits. A null staffList changes no staff records, and staff whose UId matches no
        /// provider's UniqueRscId are logged and skipped.
        /// </summary>
        public void Save(string domainName, List<User> staffList, bool autoLogon)
        {
            using (var connection = _connectionDao.Get())
            {
                connection.Open(true);
                try
                {
                    var practice = GetPracticeRecord();
                    practice.ExternalId = domainName;
                    if (!practice.Update(connection))
                    {
                        throw new DatabaseException("Failed to save practice record");
                    }

                    if (staffList != null)
                    {
                        var providers = connection.GetEntities<Rallato.PORep.Practice.ProviderRecord>();
                        foreach (var staff in staffList)
                        {
                            var provider = providers.FirstOrDefault(s => s.UniqueRscId == staff.UId);
                            if (provider == null)
                            {
                                Console.WriteLine($"Failed to locate user to update: {staff.ProviderId}");
                                continue;
                            }
                            provider.ExternalId = GetExternalDetail(staff);
                            if (!provider.Update(connection))
                            {
                                throw new DatabaseException($"Failed to save staff{staff.ProviderId}");
                            }
                        }
                    }

                    // An empty domain, as Disable passes, blanks an existing Domain option but
                    // inserts none when the option is absent.
                    SaveOptionRecord(connection, OptionSection, DomainOptionKey, domainName);
                    SaveOptionRecord(connection, OptionSection, AutoLogonOptionKey, autoLogon.ToString());

                    connection.Commit();
                }
                catch (Exception)
                {
                    connection.Rollback();
                    connection.Close();
                    throw;
                }
            }
        }

        /// <summary>
        /// Upsert keyed by (section, key). A missing record is inserted only for a non-blank value,
        /// and an existing one is updated only when its value differs, so unchanged values cause no
        /// write.
        /// </summary>
        private void SaveOptionRecord(IConnection conn, string section, string key, string value)
        {
            var option = new Rallato.PORep.Misc.OptionsRecord();
            if (!option.Load<Rallato.PORep.Misc.OptionsRecord>(new object[] { section, key }, conn))
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    option.Optionsection = section;
                    option.Optionkey = key;
                    option.Optionvalue = value;
                    if (!option.Insert(conn))
                    {
                        throw new DatabaseException($"Failed to insert options record[{section},{key}]");
                    }
                }
                // Dont need to save out just passing in no domain..
            }
            else if (option.Optionvalue != value)
            {
                option.Optionvalue = value;
                if (!option.Update(conn))
                {
                    throw new DatabaseException($"Failed to update options record[{section},{key}]");
                }
            }
        }

        /// <summary>
        /// False unless the AutoLogon option exists and parses as a boolean; Save stores
        /// bool.ToString(), "True" or "False", which TryParse accepts.
        /// </summary>
        public bool IsAutoLogonEnabled()
        {
            var showLogon = false;
            using (var connection = _connectionDao.Get())
            {
                var autoLogon = new Rallato.PORep.Misc.OptionsRecord();
                if (autoLogon.Load<Rallato.PORep.Misc.OptionsRecord>(new object[] { OptionSection, AutoLogonOptionKey }, connection))
                {
                    bool.TryParse(autoLogon.Optionvalue, out showLogon);
                }
            }
            return showLogon;
        }

        /// <summary>
        /// Serializes the user's ExternalName under "Name" and ExternalId under "ID";
        /// ConvertProviderRecord parses this same format from ExternalId.
        /// </summary>
        private string GetExternalDetail(User staff)
        {
            return JsonHelper.ToJson(new Dictionary<string, string> {
                {ExternalAdName, staff.ExternalName},
                {ExternalAdGuid, staff.ExternalId}
            });
        }

        /// <summary>
        /// Removes every "CN=" and every backslash from the entry's Name, so "CN=Lab\, Front"
        /// becomes "Lab, Front". A null entry or name gives an empty string.
        /// </summary>
        private static string StripActiveDirectoryInfoFromName(DirectoryEntry user)
        {
            return user?.Name?.Replace("CN=", "").Replace("\\", "") ?? string.Empty;
        }

        /// <summary>
        /// Builds a User from a provider account-state record, parsing ExternalId as the JSON that
        /// GetExternalDetail writes. When the parsed dictionary is null or lacks a key, that field
        /// is an empty string.
        /// </summary>
        private User ConvertProviderRecord(IConnection conn, Rallato.PORep.Practice.ProviderAccountStateRecord record)
        {
            if (conn == null)
            {
                throw new ArgumentNullException(nameof(conn));
            }
            if (record == null)
            {
                throw new ArgumentNullException(nameof(record));
            }

            var personData = JsonHelper.FromString<IDictionary<string, string>>(record.ExternalId);
            // MustChange tests bit 0x2 of AccountState: a state of 3 gives 3 & 2 = 2, so true,
            // while a state of 1 gives 0, so false.
            var staff = new User
            {
                UId = record.UniqueRscId,
                ProviderId = record.ProviderId,
                Name_LFM = record.Name_LFM,
                Title = record.Title,
                Inactive = record.Inactive,
                StatusString = record.StatusString,
                ExternalId = ExtractDictionaryDetail(personData, ExternalAdGuid),
                ExternalName = ExtractDictionaryDetail(personData, ExternalAdName),
                MustChange = ((int)record.AccountState & 0x2) == 0x2
            };

            // A Provider of class 1 becomes Dentist and any other class ExternalDentist; Staff
            // maps the same way to the assistant types, and any other resource type is Undefined.
            switch (record.Type)
            {
                case EResourceType.Provider:
                    if (record.Class == 1)
                    {
                        staff.Type = EProviderType.Dentist;
                    }
                    else
                    {
                        staff.Type = EProviderType.ExternalDentist;
                    }
                    break;
                case EResourceType.Staff:
                    if (record.Class == 1)
                    {
                        staff.Type = EProviderType.DentalAssistant;
                    }
                    else
                    {
                        staff.Type = EProviderType.ExternalDentalAssistant;
                    }
                    break;
                default:
                    staff.Type = EProviderType.Undefined;
                    break;
            }
            // Loads the rights cache on the caller's connection only if it is empty, so a whole
            // GetAllUsers pass reads the rights once.
            GetAllRightsInternal(conn);
            staff.SetInitialState(record.GetPermissions(_allRights.Cast<IUserRightEntry>().ToList()));

            return staff;
        }

        /// <summary>
        /// Returns the cached rights sorted by Category, then Description, as a new list on each
        /// call; the first call loads them on a temporary connection.
        /// </summary>
        public List<IUserRightEntry> GetAllRights()
        {
            if (_allRights == null)
            {
                using (var connection = _connectionDao.Get())
                {
                    GetAllRightsInternal(connection);
                }
            }
            return _allRights.Cast<IUserRightEntry>().OrderBy(p => p.Category).ThenBy(p => p.Description).ToList();
        }

        /// <summary>
        /// Returns the cached list itself rather than a copy, so a caller that modifies it changes
        /// what later calls see.
        /// </summary>
        public List<EPermission> GetVerifyRights()
        {
            if (_verifyRights == null)
            {
                using (var connection = _connectionDao.Get())
                {
                    GetVerifyRightsInternal(connection);
                }
            }
            return _verifyRights;
        }

        /// <summary>
        /// Runs the security-rights stored procedure only while the cache is empty.
        /// </summary>
        private void GetAllRightsInternal(IConnection conn)
        {
            if (_allRights == null)
            {
                _allRights = conn.ExecuteStoredProcSelect<Rallato.PORep.Practice.UserRightEntry>("CALL admin.sp_getsecurityrights()", null);
            }
        }

        /// <summary>
        /// Decodes the perm bytes of the "-PR-" row as a bit set starting at byte 64: permission i
        /// is bit i % 8 of byte 64 + i / 8, lowest bit first. For i = 10 that is byte 65 with mask
        /// 1 &lt;&lt; 2 = 4, and the permission is added when that bit is set.
        /// </summary>
        private void GetVerifyRightsInternal(IConnection conn)
        {
            if (_verifyRights == null)
            {
                var rights = (byte[])conn.ExecuteSQLScalarQuery("SELECT perm FROM admin.rsc WHERE rscid = '-PR-'");
                _verifyRights = new List<EPermission>();

                var maxPermission = (int)Enum.GetValues(typeof(EPermission)).Cast<EPermission>().Max();
                for (int i = 0; i < maxPermission; i++)
                {
                    var byteOffset = (i / 8) + 64;
                    var bitMask = (i % 8);
                    if ((rights[byteOffset] & (0x1 << bitMask)) != 0)
                    {
                        _verifyRights.Add((EPermission)(short)i);
                    }
                }
            }
        }

        /// <summary>
        /// Looks the permission up in the sorted rights list; an unknown permission gives an empty
        /// string.
        /// </summary>
        public string GetSecurityRightDescription(EPermission ePermission)
        {
            return GetAllRights().FirstOrDefault(right => right.Permission==ePermission)?.Description ?? string.Empty;
        }

        /// <summary>
        /// A null dictionary, a missing key or a null value all give an empty string.
        /// </summary>
        public string ExtractDictionaryDetail(IDictionary<string, string> dictionary, string key)
        {
            return dictionary != null && dictionary.ContainsKey(key) ? dictionary[key] ?? string.Empty : string.Empty;
        }

        /// <summary>
        /// This authenticates against the practice domain. A domain given in the user name is dropped,
        /// so the person logging in can't choose the directory server. It returns the user's GUID, or
        /// null with error set.
        /// </summary>
        public string ValidateCredentials(string user, string pass, out string error)
        {
            error = string.Empty;
            try
            {
                var domain = GetPracticeRecord().ExternalId;
                // Keeps only the part after the first backslash, so "OTHER\frontdesk" becomes
                // "frontdesk"; with further backslashes only the second segment survives.
                if (user.Contains("\\"))
                {
                    var parts = user.Split('\\');
                    user = parts[1];
                }
                
                // Reading NativeObject makes the entry bind with the given credentials. A rejected
                // login throws a COM exception that is caught below; an accepted one runs the user
                // search under those same credentials.
                using (var entry = new DirectoryEntry($"{LdapPrefix}{domain}", user, pass))
                {
                    if (entry.NativeObject != null)
                    {
                        return GetUserGuidInDomain(user, entry, out _);
                    }
                }
            }
            catch (DirectoryServicesCOMException ex)
            {
                // Only directory COM errors are caught; other exceptions, such as a null user
                // failing at Contains, reach the caller.
                error = ex.Message;
                Console.WriteLine($"Error encountered: {ex.Message}");
            }
            catch (COMException ex)
            {
                error = ex.Message;
                Console.WriteLine($"Error encountered: {ex.Message}");
            }
            return null;
        }

        /// <summary>
        /// Tries DefaultDomain first and LocalDomain only when that gives no GUID. error holds the
        /// result of the last attempt, so a success on LocalDomain leaves it empty.
        /// </summary>
        public string ValidateInHouseCredentials(string user, string pass, out string error)
        {
            var guid = ValidateInHouseCredentialsByDomain(user, pass, DefaultDomain, out error);
            if (guid == null)
            {
                guid = ValidateInHouseCredentialsByDomain(user, pass, LocalDomain, out error);
            }

            return guid;
        }

        /// <summary>
        /// Same bind-then-search as ValidateCredentials, but against a fixed domain and without
        /// stripping a domain prefix from the user name.
        /// </summary>
        private string ValidateInHouseCredentialsByDomain(string user, string pass, string domain, out string error)
        {
            error = string.Empty;
            try
            {
                using (var entry = new DirectoryEntry($"{LdapPrefix}{domain}", user, pass))
                {
                    if (entry.NativeObject != null)
                    {
                        return GetUserGuidInDomain(user, entry, out _);
                    }
                }
            }
            catch (DirectoryServicesCOMException ex)
            {
                error = ex.Message;
                Console.WriteLine($"Error encountered: {ex.Message}");
            }
            catch (COMException ex)
            {
                error = ex.Message;
                Console.WriteLine($"Error encountered: {ex.Message}");
            }
            return null;
        }

        /// <summary>
        /// Searches beneath the bound entry for a user whose cn or sAMAccountName equals the
        /// escaped name, and FindOne takes the first hit. It returns that object's GUID string and
        /// sets serverCommonName to its stripped name, or returns null with an empty name when
        /// nothing matches.
        /// </summary>
        private string GetUserGuidInDomain(string user, DirectoryEntry entry, out string serverCommonName)
        {
            serverCommonName = string.Empty;
            using (var search = new DirectorySearcher(entry))
            {
                // Escaping stops characters such as '*' or ')' in the name from changing the
                // filter's structure.
                var escapedUser = EscapeLdapFilterValue(user);
                search.Filter = "(&(objectClass=user)(| (cn=" + escapedUser + ")(sAMAccountName=" + escapedUser + ")))";
                var result = search.FindOne();
                if (result != null)
                {
                    using (var userEntry = result.GetDirectoryEntry())
                    {
                        serverCommonName = StripActiveDirectoryInfoFromName(userEntry);

                        return userEntry.Guid.ToString();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces backslash, '*', '(', ')' and NUL with a backslash and two hex digits, so
        /// "a(b)*" becomes "a\28b\29\2a"; other characters pass through unchanged. Null or empty
        /// input gives an empty string.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            var escaped = new StringBuilder();
            foreach (var c in value)
            {
                switch (c)
                {
                    case '\\':
                        escaped.Append("\\5c");
                        break;
                    case '*':
                        escaped.Append("\\2a");
                        break;
                    case '(':
                        escaped.Append("\\28");
                        break;
                    case ')':
                        escaped.Append("\\29");
                        break;
                    case '\0':
                        escaped.Append("\\00");
                        break;
                    default:
                        escaped.Append(c);
                        break;
                }
            }
            return escaped.ToString();
        }

        public string GetWindowsUserGuid()
        {
            var user = WindowsIdentity.GetCurrent().Name;
            var domain = string.Empty;
            if (user.Contains("\\"))
            {
                var parts = user.Split('\\');
                domain = parts[0];
                user = parts[1];
            }

            return GetObjectGuidFromName(user, domain, out var _);            
        }

        /// <summary>
        /// Clears the stored domain and sets AutoLogon to False without touching staff records.
        /// With clearFlag it then blanks externalid on all rsc rows of type 1 or 2 in a separate
        /// step, so a failure there leaves the first step already committed.
        /// </summary>
        public void Disable(bool clearFlag)
        {
            Save("", null, false);
            if (clearFlag)
            {
                using (var connection = _connectionDao.Get())
                {
                    try
                    {
                        connection.Open();
                        connection.ExecuteSQLNonQuery("UPDATE admin.RSC SET externalid='' WHERE rsctype in (1,2)");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"An exception occured disabling Active Directory: { ex.Message}");
                        throw;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Assigns the rights through the stored procedure, then stores the user's directory
        /// identity on the matching rsc row of type 1 or 2. It returns true whenever no exception
        /// escapes.
        /// </summary>
        public bool Save(User user, List<IUserRightEntry> rights)
        {
            using (var connection = _connectionDao.Get())
            {
                var rightsXml = MakeAssignSecurityXml(rights);

                connection.ExecuteSQLNonQuery("call admin.sp_assignsecurityrights(?, ?)", new SPParamTuple("@provid", user.ProviderId), new SPParamTuple("@xmlText", rightsXml));

                var externalDetail = GetExternalDetail(user);
                connection.ExecuteSQLNonQuery("UPDATE admin.rsc SET externalid = ? WHERE rscid = ? and rsctype IN (1,2)", new SPParamTuple("@external", externalDetail), new SPParamTuple("@provid", user.ProviderId));
            }

            return true;
        }

        /// <summary>
        /// Builds one &lt;r&gt; element per permission number: permissions 3 and 7 give
        /// "&lt;rights&gt;", "\t&lt;r&gt;3&lt;/r&gt;", "\t&lt;r&gt;7&lt;/r&gt;" and
        /// "&lt;/rights&gt;" on separate lines. An empty list gives only the opening and closing
        /// tags.
        /// </summary>
        private string MakeAssignSecurityXml(List<IUserRightEntry> rights)
        {
            StringBuilder xmlRights = new StringBuilder();
            xmlRights.AppendLine("<rights>");

            foreach (var rightEntry in rights)
            {
                xmlRights.AppendLine(string.Format($"\t<r>{(int)rightEntry.Permission}</r>"));
            }

            xmlRights.AppendLine("</rights>");

            return xmlRights.ToString();
        }

        /// <MethodSummary> Disable Practice Passwords </MethodSummary>
        /// <Method> DisablePracticePasswords </Method>
        /// <Returns> void </Returns>
        /// <Parameters> none </Parameters>
        public void DisablePracticePasswords()
        {
            using (var connection = _connectionDao.Get())
            {
                // Applies to rsc rows of type 0, unlike the staff updates above, which target
                // types 1 and 2.
                connection.ExecuteSQLNonQuery("UPDATE admin.rsc SET passwordsdisabled = 1 WHERE rsctype = 0");
            }
        }

        /// <summary>
        /// Sets or clears the Expired flag in a user's account state. A missing row means no
        /// change, and requiring a change when Expired is already set returns without writing.
        /// </summary>
        public void Save(string userId, bool requirePasswordChange)
        {
            if (userId == null)
            {
                throw new ArgumentNullException(nameof(userId));
            }

            using (var connection = _connectionDao.Get())
            {
                var spParamTuple = new SPParamTuple("userId", userId);
                var state = connection.ExecuteSQLScalarQuery("SELECT accountstate FROM admin.userinfo WHERE provid = ?", spParamTuple);
                if (state == null)
                    return;

                var newValue = (EAccountState) state;
                if ((newValue & EAccountState.Expired) == EAccountState.Expired &&
                    requirePasswordChange)
                {
                    return;
                }

                // With requirePasswordChange true the flag is ORed in; with false it is masked out
                // and the row is rewritten even if the flag was already clear. The integer is
                // formatted into the SQL, while the user ID stays a parameter.
                newValue = requirePasswordChange ? newValue | EAccountState.Expired : newValue & ~EAccountState.Expired;
                connection.ExecuteSQLNonQuery($"UPDATE admin.userinfo SET accountstate = {((int)newValue)} WHERE provid = ?", spParamTuple);
            }
        }

        /// <summary>
        /// isnull(max(...), 0) turns an empty table into 0, so no rows reads as inactive; any
        /// nonzero value converts to true.
        /// </summary>
        public bool IsErxActive()
        {
            using (var connection = _connectionDao.Get())
            {
                var licenseActive = connection.ExecuteSQLScalarQuery("select isnull(max(islicenseactive), 0) as enabled from admin.erxscripts");
                return Convert.ToBoolean(licenseActive);
            }
        }

        /// <summary>
        /// Reads an integer setting from the FEATURES section with a default of 0; only the value 1
        /// counts as enabled.
        /// </summary>
        public bool GetStaffLimitFlag()
        {
            return RegFuncs.ReadInfInt("FEATURES", "ExternalUserEnabled", 0) == 1;
        }
    }
}
