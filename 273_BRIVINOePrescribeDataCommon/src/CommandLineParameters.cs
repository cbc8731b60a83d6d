/*
 * Turns a command-line argument array into a product, an operation and a set of user, patient,
 * location and launch identifiers, then checks that the combination is usable. The constructor
 * parses the arguments first and then rewrites the operation for products that lack all-sites
 * administration, so IsValid always sees the redirected operation. Flags are matched without
 * regard to case, and value flags take the next argument as their value. IsValid logs each failed
 * rule through TraceLog and reports whether none failed.
 */
using System;
using BRIVINO.ePrescribe.Common;

namespace BRIVINO.ePrescribe.Data.Common
{
    public class CommandLineParameters
    {
        /// <summary>
        /// Set by the last product flag in the arguments; if none is given it keeps the enum's
        /// default value.
        /// </summary>
        public ProductType Product;

        /// <summary>
        /// Set by the last operation flag; for Pelnero and EasyDental an AdministerAll request is
        /// replaced by AdministerSite during construction.
        /// </summary>
        public CommandType Operation;

        /// <summary>
        /// Turned on by -C, which takes no value; no flag turns it off again.
        /// </summary>
        public bool CentralAdministrator = false;

        public string CallingAppVer;

        /// <summary>
        /// Required for every operation; IsValid fails when it is null, empty or whitespace.
        /// </summary>
        public string Database;

        /// <summary>
        /// Required unless the operation is UpdateDatabase.
        /// </summary>
        public string UserId1;

        public string UserId2;

        /// <summary>
        /// Required by IsValid only for PrescribeLockdown.
        /// </summary>
        public string PatientId1;

        public string PatientId2;

        /// <summary>
        /// Required by IsValid only for AdministerSite under Specialty or DorroNia.
        /// </summary>
        public string LocationId1;

        public string LocationId2;

        /// <summary>
        /// Required by IsValid only for AdministerUser.
        /// </summary>
        public string LaunchUserId1;

        public string LaunchUserId2;

        public string LaunchClinicId1;

        public string LaunchClinicId2;



        /// <summary>
        /// Each argument is upper-cased before it is compared with these flag strings, so the flags
        /// must stay upper case to match; "-sp" and "-SP" both select Specialty.
        /// </summary>
        private const string productSpecialtyParameter = "-SP";

        private const string productDorroNiaParameter = "-DE";

        private const string productPelneroParameter = "-DX";

        private const string productEasyDentalParameter = "-ED";

        private const string operationAdministerAllParameter = "-AD";

        private const string operationAdministerSiteParameter = "-AS";

        private const string operationAdministerUserParameter = "-AU";

        private const string operationPrescribeLockdownParameter = "-PR";

        private const string operationTasks = "-TA";

        private const string operationUpdateDatabaseParamter = "-UD";

        /// <summary>
        /// This and the value flags after it read the next argument as their value, unlike the
        /// product, operation and -C flags, which stand alone.
        /// </summary>
        private const string callingAppVerParameter = "-V";

        private const string databaseParameter = "-D";

        private const string userParameter1 = "-U1";

        private const string userParameter2 = "-U2";

        private const string patientParameter1 = "-P1";

        private const string patientParameter2 = "-P2";

        private const string locationParameter1 = "-L1";

        private const string locationParameter2 = "-L2";

        private const string securityParameter = "-S";

        private const string centralAdminParameter = "-C";

        private const string launchUserParameter1 = "-LU1";

        private const string launchUserParameter2 = "-LU2";

        private const string launchClinicParameter1 = "-LC1";

        private const string launchClinicParameter2 = "-LC2";



        /// <summary>
        /// Parsing must run before RedirectOperation, which reads the parsed Product and Operation;
        /// in the other order nothing would be redirected.
        /// </summary>
        public CommandLineParameters(string[] args)
        {
            ParseParameters(args);
            RedirectOperation();
        }



        /// <summary>
        /// Checks every rule instead of stopping at the first failure, so one read logs all
        /// problems at once, and each further read logs them again. For example, -SP -AS -D db -U1
        /// u without -L1 fails only the site rule and returns false.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Starts true and is only ever cleared, so any single failed rule makes the result
                // false.
                bool valid = true;

                // Validate product

                if (Product == ProductType.Unknown)
                {
                    TraceLog.LogError("CommandLineParameters.IsValid: [FAIL] Invalid product type");
                    valid = false;
                }

                // Validate operations

                if (string.IsNullOrWhiteSpace(UserId1) && Operation != CommandType.UpdateDatabase)
                {
                    // UpdateDatabase is the one operation that may run without a user id; every
                    // other operation, including Unknown, fails here when UserId1 is blank.
                    TraceLog.LogError("CommandLineParameters.IsValid: [FAIL] User Id is required");
                    valid = false;
                }

                if (string.IsNullOrWhiteSpace(Database))
                {
                    TraceLog.LogError("CommandLineParameters.IsValid: [FAIL] Database is required");
                    valid = false;
                }

                // Tasks and UpdateDatabase have no case here, so they need only the common
                // product, user and database checks above.
                switch (Operation)
                {
                    case CommandType.AdministerAll:
                        // Only Specialty and DorroNia need the central administrator
                        // flag. For Pelnero and EasyDental, AdministerAll has already been turned
                        // into AdministerSite by RedirectOperation, so this case never applies to
                        // them.
                        if (Product == ProductType.Specialty || Product == ProductType.DorroNia)
                        {
                            if (!CentralAdministrator) 
                            {
                                TraceLog.LogError("CommandLineParameters.IsValid: [FAIL] Must be central administrator to administer all");
                                valid = false;
                            }
                        }
                        break;

                    case CommandType.AdministerSite:
                        // A site is required only for Specialty and DorroNia; other
                        // products pass site administration without a location.
                        if (Product == ProductType.Specialty || Product == ProductType.DorroNia)
                        {
                            if (string.IsNullOrWhiteSpace(LocationId1))
                            {
                                TraceLog.LogError("CommandLineParameters.IsValid: [FAIL]  Site is required for site administration");
                                valid = false;
                            }
                        }
                        break;

                    case CommandType.AdministerUser:
                        // Only the first launch user id is checked; LaunchUserId2 and the launch
                        // clinic ids are never required here.
                        if (string.IsNullOrWhiteSpace(LaunchUserId1))
                        {
                            TraceLog.LogError("CommandLineParameters.IsValid: [FAIL] Launch user is required for user administration");
                            valid = false;
                        }
                        break;

                    case CommandType.PrescribeLockdown:
                        // Only PatientId1 is checked; PatientId2 may stay null.
                        if (string.IsNullOrWhiteSpace(PatientId1))
                        {
                            TraceLog.LogError("CommandLineParameters.IsValid: [FAIL] Patient is required for prescribing");
                            valid = false;
                        }
                        break;

                    case CommandType.Unknown:
                        // If UserId1 is also blank, an Unknown operation fails the user rule above
                        // as well, so two errors are logged.
                        TraceLog.LogError("CommandLineParameters.IsValid: [FAIL] Invalid operation");
                        valid = false;
                        break;
                }

                return valid;
            }
        }



        /// <summary>
        /// Walks the arguments once. Unknown arguments are ignored, and a repeated flag overwrites
        /// the earlier value.
        /// </summary>
        private void ParseParameters(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                // Only the flag is upper-cased; a value read after a flag keeps its original case.
                switch (args[i].ToUpper())
                {
                    case productSpecialtyParameter:
                        Product = ProductType.Specialty;
                        break;

                    case productDorroNiaParameter:
                        Product = ProductType.DorroNia;
                        break;

                    case productPelneroParameter:
                        Product = ProductType.Pelnero;
                        break;

                    case productEasyDentalParameter:
                        Product = ProductType.EasyDental;
                        break;

                    case operationAdministerAllParameter:
                        Operation = CommandType.AdministerAll;
                        break;

                    case operationAdministerSiteParameter:
                        Operation = CommandType.AdministerSite;
                        break;

                    case operationAdministerUserParameter:
                        Operation = CommandType.AdministerUser;
                        break;

                    case operationPrescribeLockdownParameter:
                        Operation = CommandType.PrescribeLockdown;
                        break;

                    case operationTasks:
                        Operation = CommandType.Tasks;
                        break;

                    case operationUpdateDatabaseParamter:
                        Operation = CommandType.UpdateDatabase;
                        break;

                    case callingAppVerParameter:
                        // The bounds check skips a value flag given as the last argument and
                        // leaves its field unchanged. The next argument is taken as the value even
                        // if it looks like a flag, so -D -U1 x sets Database to "-U1", and x is
                        // then read as an unknown argument and ignored.
                        if (i + 1 < args.Length)
                        {
                            // Advancing i here makes the for loop step past the consumed value.
                            ++i;
                            CallingAppVer = args[i];
                        }
                        break;

                    case databaseParameter:
                        if (i + 1 < args.Length)
                        {
                            ++i;
                            Database = args[i];
                        }
                        break;

                    case userParameter1:
                        if (i + 1 < args.Length)
                        {
                            ++i;
                            UserId1 = args[i];
                        }
                        break;

                    case userParameter2:
                        if (i + 1 < args.Length)
                        {
                            ++i;
                            UserId2 = args[i];
                        }
                        break;

                    case patientParameter1:
                        if (i + 1 < args.Length)
                        {
                            ++i;
                            PatientId1 = args[i];
                        }
                        break;

                    case patientParameter2:
                        if (i + 1 < args.Length)
                        {
                            ++i;
                            PatientId2 = args[i];
                        }
                        break;

                    case locationParameter1:
                        if (i + 1 < args.Length)
                        {
                            ++i;
                            LocationId1 = args[i];
                        }
                        break;

                    case locationParameter2:
                        if (i + 1 < args.Length)
                        {
                            ++i;
                            LocationId2 = args[i];
                        }
                        break;

                    case centralAdminParameter:
                        CentralAdministrator = true;
                        break;

                    case launchUserParameter1:
                        if (i + 1 < args.Length)
                        {
                            ++i;
                            LaunchUserId1 = args[i];
                        }
                        break;

                    case launchUserParameter2:
                        if (i + 1 < args.Length)
                        {
                            ++i;
                            LaunchUserId2 = args[i];
                        }
                        break;

                    case launchClinicParameter1:
                        if (i + 1 < args.Length)
                        {
                            ++i;
                            LaunchClinicId1 = args[i];
                        }
                        break;

                    case launchClinicParameter2:
                        if (i + 1 < args.Length)
                        {
                            ++i;
                            LaunchClinicId2 = args[i];
                        }
                        break;
                }
            }
        }



        /// <summary>
        /// Pelnero and EasyDental have no all-sites administration, so AdministerAll becomes
        /// AdministerSite for them.
        /// </summary>
        private void RedirectOperation()
        {
            // Only AdministerAll is changed; every other operation, and every other product,
            // passes through as parsed.
            switch (Product)
            {
                // Both products fall through to the same body, so the redirect works the same for
                // Pelnero and EasyDental.
                case ProductType.Pelnero:
                case ProductType.EasyDental:
                    if (Operation == CommandType.AdministerAll)
                    {
                        Operation = CommandType.AdministerSite;
                    }
                    break;
            }
        }
    }
}
