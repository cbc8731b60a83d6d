/*
 * Loads and saves QuickBill account settings kept in three stores: credentials in type 2
 * esUserInfoRecord rows keyed by API_Token, per-account display and payment options as JSON in the
 * options table keyed by QuickBill section and account id, and read-only server and report values
 * from INI files and app settings. Load reads the user-info rows, fills each account from its
 * options JSON, sorts them and adds the INI values. Save writes the user-info rows before the
 * options records. Remove deletes the options record before the user-info row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.Common;
using Rallato.Common.Helpers;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Misc;
using Rallato.Shared.Nondb;
using Brivino.Core.Entities;
using Brivino.Logging;
using Newtonsoft.Json;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
	public class QuickBillAccountSettingsDao : IQuickBillAccountSettingsDao
	{
		private const string SERVER_SECTION = "SERVER";
		private const string REPORT_SECTION = "REPORT";
		private const string GENERAL_SECTION = "General";
		private const string QB_SERVER_KEY = "QBServer";
		private const string DEFAULT_SERVER_KEY = "DefaultServer";
		private const string QB_PROTOCOL_KEY = "QBProtocol";
		private const string SEND_TO_DOC_CENTER_KEY = "SendToDocCenter";
		private const string VERIFY_STATEMENTS_KEY = "VerifyStatements";
		private const string NO_INS_FLAG_KEY = "NoInsFlag";
		private const string DEF_ADA_IN_PROC_CODE_DESC_KEY = "def_AdaInprocCodeDesc";
		private const string DEF_PROV_IN_PROC_CODE_DESC_KEY = "def_ProvInProcCodeDesc";
		/// <summary>
		/// Cached full path of QuickBill.txt, filled by OptionsPath on first use and shared by all
		/// instances.
		/// </summary>
		private static string path;
		private readonly ILog log = Logging.MakeLogger(typeof(QuickBillAccountSettingsDao));

		/// <summary>
		/// Shape of the JSON held in an options record value; the int members store 1 for true and
		/// read back any other value as false, while IsDefault stays a bool.
		/// </summary>
		public class AccountData
		{
			public int EnableEStatementsPayments { get; set; }
			public string Color { get; set; }
			public string CreditCard { get; set; }
			public string RegistrationCode { get; set; }
			public int MailedStatementsEnabled { get; set; }
			public int EstatementsEnabled { get; set; }
			public bool IsDefault { get; set; }
			public int TextConsentGiven { get; set; }
			public int TextStatementsEnabled { get; set; }
		}
		
		public QuickBillSettings Load()
		{
			log.Info("Loading QuickBill settings.");
			return BuildQuickBillSettings();
		}

		public void Save(QuickBillSettings quickBillSettings)
		{
			// A failure in either step is logged with its cause and replaced by
			// WriteQuickBillSettingsException, so callers never see the underlying exception.
			try
			{
				SaveUserInfoRecords(quickBillSettings.QuickBillAccounts);
				SaveAccountDataToOptionsRecord(quickBillSettings.QuickBillAccounts);
			}
			catch (Exception e)
			{
				log.Error("QuickBill Settings Exception encountered.", e);
				throw new WriteQuickBillSettingsException();
			}
		}

		public void Remove(IDataId dataId)
		{
			
			// Ids of any other type are ignored without error. One connection serves both
			// deletions, and the options deletion logs and swallows its own failure, so the
			// user-info row is still removed.
			if (dataId is QuickBillDataId identifier)
			{
				using (var con = Manager.GetNewConnection())
				{
					con.Open();
					var rallatoDao = new BasicRallatoDao(con);
					RemoveQuickBillAccountOptionsRecord(identifier.AccountId, rallatoDao);
					RemoveEsUserInfoRecord(identifier.AccountId, con);
					con.Close();
				}
			}
		}

		/// <summary>
		/// Deletes only the first matching record, compared ordinally and so case-sensitively; any
		/// later duplicates remain.
		/// </summary>
		private static void RemoveEsUserInfoRecord(string accountId, Connection con)
		{
			var entities = esUserInfoRecord.LoadUserInfoByType(con, (short) 2);
			foreach (var userInfo in entities)
			{
				if (string.CompareOrdinal(userInfo.API_Token, accountId) == 0)
				{
					con.DeleteEntity(userInfo);
					return;
				}
			}
		}

		/// <summary>
		/// Writes each account on one shared connection with no transaction, so if SaveAccountData
		/// throws for one account, the accounts before it stay written and the rest are skipped.
		/// </summary>
		private void SaveAccountDataToOptionsRecord(List<QuickBillAccount> quickBillAccounts)
		{
			using (var con = Manager.GetNewConnection())
			{
				con.Open();
				var rallatoDao = new BasicRallatoDao(con);
				foreach (var account in quickBillAccounts)
				{
					SaveAccountData(account, rallatoDao);
				}
				con.Close();
			}
		}

		/// <summary>
		/// LoadOptionsRecord throws when no record exists, so a missing record is logged here
		/// rather than raised.
		/// </summary>
		private void RemoveQuickBillAccountOptionsRecord(string settingsId, BasicRallatoDao rallatoDao)
		{
			try
			{
				var o = LoadOptionsRecord(settingsId, rallatoDao);
				rallatoDao.Delete(o);
			}
			catch
			{
				log.Error("Could not remove account id " + settingsId + " from options table.");
			}
			
		}

		/// <summary>
		/// Update-then-insert: a missing record (LoadOptionsRecord throws) or an Update returning
		/// false falls through to inserting a fresh record, and only a failed insert raises an
		/// exception.
		/// </summary>
		private void SaveAccountData(QuickBillAccount account, BasicRallatoDao rallatoDao)
		{
			var data = BuildJsonForOptionsRecord(account);
			bool updateSuccessful;
			
			try
			{
				OptionsRecord options = LoadOptionsRecord(account.AccountId, rallatoDao);
				options.Optionvalue = data;
				updateSuccessful = rallatoDao.Update(options);
			}
			catch
			{
				updateSuccessful = false;
			}
			if (!updateSuccessful)
			{
				updateSuccessful = rallatoDao.Insert(BuildOptionsRecord(account.AccountId, data));
			}

			if (!updateSuccessful)
			{
				throw new Exception("QuickBill settings failed to save for settings id: " + account.AccountId + ".");
			}
		}

		private OptionsRecord BuildOptionsRecord(string settingsId, string data)
		{
			return new OptionsRecord()
			{
				Optionsection = OptionSection.QuickBill.ToString(),
				Optionkey = settingsId,
				Optionvalue = data
			};
		}

		/// <summary>
		/// Opens its own connection for each call and closes it in finally on both paths. Any
		/// failure, including JSON that cannot be parsed, yields a new AccountData whose strings
		/// are null and whose flags are 0.
		/// </summary>
		private AccountData LoadAccountData(string settingsId)
		{
			var con = Manager.GetNewConnection();
			con.Open();
			try
			{
				var rallatoDao = new BasicRallatoDao(con);
				log.Info("Loading Worldpay Settings from Options Table.");
				return JsonHelper.FromString<AccountData>(LoadOptionsRecord(settingsId, rallatoDao).Optionvalue);
			}
			catch
			{
				// in case our options record doesn't exist yet
				log.Info("Loading QuickBill Settings from XML because settings id not found: " + settingsId + ".");
				return new AccountData();
			}
			finally
			{
				con.Close();
			}
		}
		
		/// <summary>
		/// The primary key is the pair of the QuickBill section name and settingsId. A bare
		/// Exception signals a missing record, and callers catch it to choose their fallback.
		/// </summary>
		private static OptionsRecord LoadOptionsRecord(string settingsId, BasicRallatoDao rallatoDao)
		{
			OptionsRecord o;
			var pKey = new object[]
			{
				OptionSection.QuickBill.ToString(), settingsId
			};

			if (!rallatoDao.Load(pKey, out o))
			{
				throw new Exception();
			}

			return o;
		}

		/// <summary>
		/// Booleans become 1 or 0 to match AccountData's int fields, and the card flags are packed
		/// into a letter string by BuildCreditCardChoice.
		/// </summary>
		private string BuildJsonForOptionsRecord(QuickBillAccount quickBillAccount)
		{
			return JsonConvert.SerializeObject(new AccountData
			{
				Color = quickBillAccount.Color,
				EnableEStatementsPayments = quickBillAccount.EnableEStatementsPayments ? 1 : 0,
				RegistrationCode = quickBillAccount.RegistrationCode,
				CreditCard = BuildCreditCardChoice(quickBillAccount),
				EstatementsEnabled = quickBillAccount.EstatementsEnabled ? 1 : 0,
				MailedStatementsEnabled = quickBillAccount.MailedStatementsEnabled ? 1 : 0,
				TextStatementsEnabled = quickBillAccount.TextStatementsEnabled ? 1 : 0,
				TextConsentGiven = quickBillAccount.TextConsentGiven ? 1 : 0,
				IsDefault = quickBillAccount.Default
			});
		}

		private QuickBillSettings BuildQuickBillSettings()
		{
			var loadQuickBillAccounts = esUserInfoRecord.LoadUserInfoByType(null, (short) 2);

			List<QuickBillAccount> quickBillAccounts = ConvertToQuickBillAccount(loadQuickBillAccounts);
			try
			{
				// int.Parse gives numeric order, so ids 10, 2 and 33 sort as 2, 10, 33 rather than
				// in string order. If any id is not an integer, Parse throws and the list keeps
				// its load order.
				quickBillAccounts = quickBillAccounts.OrderBy(x => int.Parse(x.AccountId)).ToList();
			}
			catch
			{
				//fail quietly - never want this to be a real problem. fine to have unordered accounts if it fails
			}
			return new QuickBillSettings()
			{
				QuickBillAccounts = quickBillAccounts,
				AdaInProcCodeDescription = GetAdaInProcCodeDescription(),
				InsuranceFlag = GetInsuranceFlag(),
				IsVerifyStatementsSelected = IsVerifyStatementsSelected(),
				Protocol = GetProtocol(),
				ProviderIdInProcCodeDescription = GetProviderIdInProcCodeDescription(),
				SendToDocumentCenter = SendToDocumentCenter(),
				Server = GetServer(),
				DefaultServer = GetDefaultServer()
			};
		}

		/// <summary>
		/// A row that fails to convert is logged and left out of the result instead of stopping the
		/// load.
		/// </summary>
		private List<QuickBillAccount> ConvertToQuickBillAccount(EntityCollection<esUserInfoRecord> loadQuickBillAccounts)
		{
			List<QuickBillAccount> accounts = new List<QuickBillAccount>(loadQuickBillAccounts.Count);
			bool defaultAccountSet = false;

			foreach (var esUserInfoRecord in loadQuickBillAccounts)
			{
				try
				{
					var account = new QuickBillAccount
						{Name = esUserInfoRecord.UserName, Password = esUserInfoRecord.Password, AccountId = esUserInfoRecord.API_Token};

					GetData(account);

					if (account.Default)
					{
						defaultAccountSet = true;
					}

					accounts.Add(account);
				}
				catch (Exception e)
				{
					log.Error("Could not load QuickBill Account Settings", e);
				}
			}

			// If no account is marked default, the first one becomes default and every account's
			// options record is rewritten, so Load can write to the database; a failure in that
			// write is not caught here.
			if (!defaultAccountSet && accounts.Count > 0)
			{
				// Make sure the first one has default set if it's not set
				accounts[0].Default = true;
				SaveAccountDataToOptionsRecord(accounts);
			}
			return accounts;
		}

		/// <summary>
		/// Card flags are decoded by letter presence, so "MVA" sets Mastercard, Visa and Amex and
		/// leaves Discover false; the "NC" stored when no card is chosen contains none of the four
		/// letters, so all four read back false.
		/// </summary>
		private void GetData(QuickBillAccount quickBillAccount)
		{
			var loadAccountData = LoadAccountData(quickBillAccount.AccountId);

			quickBillAccount.Color = ConvertColors(loadAccountData.Color);
			quickBillAccount.Amex = loadAccountData.CreditCard.IndexOf("A", StringComparison.InvariantCultureIgnoreCase) >= 0;
			quickBillAccount.Discover = loadAccountData.CreditCard.IndexOf("D", StringComparison.InvariantCultureIgnoreCase) >= 0;
			quickBillAccount.Visa = loadAccountData.CreditCard.IndexOf("V", StringComparison.InvariantCultureIgnoreCase) >= 0;
			quickBillAccount.Mastercard = loadAccountData.CreditCard.IndexOf("M", StringComparison.InvariantCultureIgnoreCase) >= 0;
			quickBillAccount.RegistrationCode = loadAccountData.RegistrationCode;
			quickBillAccount.EnableEStatementsPayments = loadAccountData.EnableEStatementsPayments == 1;
			quickBillAccount.MailedStatementsEnabled = loadAccountData.MailedStatementsEnabled == 1;
			quickBillAccount.TextStatementsEnabled = loadAccountData.TextStatementsEnabled == 1;
			quickBillAccount.TextConsentGiven = loadAccountData.TextConsentGiven == 1;
			quickBillAccount.EstatementsEnabled = loadAccountData.EstatementsEnabled == 1;
			quickBillAccount.Default = loadAccountData.IsDefault;
		}

		/// <summary>
		/// Only the stored value "full", in any case, is renamed to "Pink". Save writes Color back
		/// unchanged, so a loaded "full" is stored as "Pink" on the next save.
		/// </summary>
		private string ConvertColors(string color)
		{
			return color.Equals("full", StringComparison.CurrentCultureIgnoreCase) ? "Pink" : color;
		}

		/// <summary>
		/// All matches and inserts run in one transaction. On any error the transaction is rolled
		/// back and the exception is rethrown, so Save stops before writing the options records.
		/// </summary>
		private void SaveUserInfoRecords(List<QuickBillAccount> quickBillAccounts)
		{
			Connection con = Manager.GetNewConnection();
			con.Open();
			con.BeginTransaction();

			try
			{
				// Matching below uses API_Token alone, with no check of UserType;
				// BuildUserInfoRecord then sets type 2 on the matched row.
				List<esUserInfoRecord> loadUserInfoByType = con.GetEntities<esUserInfoRecord>();

				foreach (QuickBillAccount account in quickBillAccounts)
				{
					// Stays 0 when no row matches or when UpdateEntity returns 0; either case
					// inserts a new record for the account.
					int writes = 0;
					foreach (var userInfoRecord in loadUserInfoByType)
					{
						if (userInfoRecord.API_Token != account.AccountId)
						{
							continue;
						}
						BuildUserInfoRecord(userInfoRecord, account);
						writes = con.UpdateEntity(userInfoRecord);
						break;
					}


					if (writes == 0)
					{
						esUserInfoRecord userInfoRecord = new esUserInfoRecord();
						BuildUserInfoRecord(userInfoRecord, account);
						con.InsertEntity(userInfoRecord);
					}
				}
				con.Commit();
			}
			catch (Exception e)
			{
				log.Error("Error committing SQL transaction. Rolling back.", e);
				con.Rollback();
				con.Close();
				throw;
			}

			con.Close();
		}

		/// <summary>
		/// Sets the user type to 2, which is the type the load and remove paths query for.
		/// </summary>
		private void BuildUserInfoRecord(esUserInfoRecord userInfoRecord, QuickBillAccount quickBillAccount)
		{
			userInfoRecord.UserName = quickBillAccount.Name;
			userInfoRecord.API_Token = quickBillAccount.AccountId;
			userInfoRecord.Password = quickBillAccount.Password;
			userInfoRecord.UserType = (short) 2;
		}

		/// <summary>
		/// Letters are appended in the fixed order M, V, D, A, so Visa plus Amex gives "VA"; with
		/// no card chosen the value is "NC" rather than an empty string.
		/// </summary>
		private static string BuildCreditCardChoice(QuickBillAccount u)
		{
			if (!u.Mastercard && !u.Visa && !u.Discover && !u.Amex)
			{
				return "NC";
			}

			var ccString = string.Empty;

			if (u.Mastercard) ccString += "M";
			if (u.Visa) ccString += "V";
			if (u.Discover) ccString += "D";
			if (u.Amex) ccString += "A";
			return ccString;
		}

		private static string OptionsPath
		{
			get
			{
				return string.IsNullOrWhiteSpace(path) ? path = Path.Combine(RegFuncs.GetPelneroExePath(), "QuickBill.txt") : path;
			}
		}

		/// <summary>
		/// The three server settings come from QuickBill.txt beside the executable, and each falls
		/// back to a fixed value when its key is absent.
		/// </summary>
		private string GetServer()
		{
			return (RegFuncs.GetIniString(SERVER_SECTION, QB_SERVER_KEY, "statements.primary-host.example", OptionsPath));
		}

		private string GetDefaultServer()
		{
			return (RegFuncs.GetIniString(SERVER_SECTION, DEFAULT_SERVER_KEY, "statements.default-host.example", OptionsPath));
		}

		private string GetProtocol()
		{
			return (RegFuncs.GetIniString(SERVER_SECTION, QB_PROTOCOL_KEY, "https", OptionsPath));
		}

		/// <summary>
		/// Only the value 1 counts as true; a missing key reads as 0 and gives false.
		/// </summary>
		private bool SendToDocumentCenter()
		{
			return 1 == RegFuncs.ReadInfInt(REPORT_SECTION, SEND_TO_DOC_CENTER_KEY, 0);
		}

		private bool IsVerifyStatementsSelected()
		{
			return 1 == RegFuncs.ReadInfInt(REPORT_SECTION, VERIFY_STATEMENTS_KEY, 0);
		}

		/// <summary>
		/// Inverted: the result is true when NoInsFlag is 0 or absent, and false for any other
		/// value such as 1.
		/// </summary>
		private bool GetInsuranceFlag()
		{
			return RegFuncs.ReadInfInt(REPORT_SECTION, NO_INS_FLAG_KEY, 0) == 0;
		}

		private bool GetAdaInProcCodeDescription()
		{
			return RegFuncs.GetAppSettingsInt(GENERAL_SECTION, DEF_ADA_IN_PROC_CODE_DESC_KEY, 0u) == 1;
		}

		private bool GetProviderIdInProcCodeDescription()
		{
			return RegFuncs.GetAppSettingsInt(GENERAL_SECTION, DEF_PROV_IN_PROC_CODE_DESC_KEY, 0u) == 1;
		}
	}
}
