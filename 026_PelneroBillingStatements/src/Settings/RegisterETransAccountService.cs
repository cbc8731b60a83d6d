/*
 * Gets data services (eTrans) credentials for a QuickBill account, links the account to them and,
 * when payments are switched on, registers its Worldpay credentials. CreateAccount drives this:
 * GetETransCredentials reuses a stored user-info record or creates a remote account and a local
 * record, LinkQbAndETransCredentials sends the username, and RegisterForQbEmailPayments follows a
 * successful link. Each outcome is only logged, and exceptions are caught and logged too, so
 * callers learn nothing of the result. DataServicesLinkAccount runs the same flow for the stored
 * default account.
 */
#region

using System;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Entities.Responses;
using Pelnero.BillingStatements.Entities.Responses.QuickBillService;
using Pelnero.BillingStatements.Submission;
using Pelnero.Common.Entities.Worldpay;
using Rallato.Common;
using Rallato.PORep.Misc;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;
using Brivino.Logging;

#endregion

namespace Pelnero.BillingStatements.Settings
{
	public class RegisterETransAccountService : IRegisterETransAccountService
	{
		private readonly ILog log = Logging.MakeLogger(typeof(RegisterETransAccountService));
		private readonly IQuickBillService quickBillService;
		private readonly IRegisterWorldpayCredentialsService registerWorldpayCredentialsService;
		private readonly IPracticeSettingsDao practiceSettingsDao;
		private readonly IUserInfoDao userInfoDao;
		private readonly IOptionsProviderService optionsProviderService;
		private readonly IMessagePresenter messagePresenter;
		private readonly IQuickBillAccountSettingsDao quickBillAccountSettingsDao;
		
		public static IFactory<RegisterETransAccountService> Factory { get; set; }

		public RegisterETransAccountService(
			IQuickBillService quickBillService,
			IRegisterWorldpayCredentialsService registerWorldpayCredentialsService,
			IPracticeSettingsDao practiceSettingsDao,
			IUserInfoDao userInfoDao,
			IOptionsProviderService optionsProviderService,
			IMessagePresenter messagePresenter,
			IQuickBillAccountSettingsDao quickBillAccountSettingsDao)
		{
			this.quickBillService = quickBillService;
			this.registerWorldpayCredentialsService = registerWorldpayCredentialsService;
			this.practiceSettingsDao = practiceSettingsDao;
			this.userInfoDao = userInfoDao;
			this.optionsProviderService = optionsProviderService;
			this.messagePresenter = messagePresenter;
			this.quickBillAccountSettingsDao = quickBillAccountSettingsDao;
		}

		/// <summary>
		/// Returns nothing and swallows every exception, so success or failure shows only in the
		/// log.
		/// </summary>
		public void CreateAccount(QuickBillAccount quickBillAccount)
		{
			try
			{
				log.Info("Creating eTrans account for QuickBill accountId: " + quickBillAccount.AccountId);
				// A null from CreateETransCredentials makes the switch below throw
				// NullReferenceException, which the catch logs as a general creation error.
				RegisterETransResponse registerETransResponse = GetETransCredentials(quickBillAccount);

				switch (registerETransResponse.Result)
				{
					case RegisterETransResult.Success:
						LinkResponse linkResponse = LinkQbAndETransCredentials(quickBillAccount, registerETransResponse.Credentials);
						// Only "202" counts as linked; any other code, "200" included, is logged
						// as a link failure with the service's errors.
						if (linkResponse.statusCode == "202")
						{
							log.Info("Data services account linked.");
							// A result of Undefined, meaning payments are off or no Worldpay
							// account token is set, also takes the warning branch.
							if (RegisterForQbEmailPayments(quickBillAccount) == WorldpaySettingsResult.Success)
							{
								log.Info("Register for QuickBill Email Payments SUCCESS.");
							}
							else
							{
								log.Warn("Register for QuickBill Email Payments failed, missing credentials");
							}
						}
						else
						{
							log.Error(string.Format("Data services link failed. [{0}] {1}", linkResponse.statusCode,
								BuildDataServicesLinkErrors(linkResponse.errors)));
						}

						break;

					// The remote account already exists but no local record was made, so no link
					// is tried.
					case RegisterETransResult.IdAlreadyExists:
						log.Warn("Account already exists but was not linked.");
						break;

					default:
						log.Error(string.Format("Create account failed. [{0}]", registerETransResponse.Result));
						break;
				}
			}
			catch (Exception ex)
			{
				log.Error("Error creating new eTrans account", ex);
			}
		}

		/// <summary>
		/// Loads the stored settings on each call and does nothing when no account is marked
		/// Default.
		/// </summary>
		public void DataServicesLinkAccount()
		{
			QuickBillAccount quickBillAccount = quickBillAccountSettingsDao.Load().QuickBillAccounts.Find(q => q.Default);
			if (quickBillAccount != null)
			{
				CreateAccount(quickBillAccount);
			}
		}

		/// <summary>
		/// Builds a blank first line, then one numbered block per error: two errors give "ERROR
		/// ---- 1" with four field lines, then "ERROR ---- 2" with four more.
		/// </summary>
		private string BuildDataServicesLinkErrors(System.Collections.Generic.List<ServiceErrors> responseErrors)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

			int count = 0;
			stringBuilder.AppendLine();
			foreach (ServiceErrors responseError in responseErrors)
			{
				stringBuilder.AppendLine(string.Format("ERROR ---- {0}", ++count));
				stringBuilder.AppendLine("   Code: " + responseError.code);
				stringBuilder.AppendLine("  Title: " + responseError.title);
				stringBuilder.AppendLine(" Source: " + responseError.source);
				stringBuilder.AppendLine("   Desc: " + responseError.description);
			}

			return stringBuilder.ToString();
		}

		private RegisterETransResponse GetETransCredentials(QuickBillAccount quickBillAccount)
		{
			// A stored credential record wins, even when the state code or customer number is
			// blank; those two matter only when new credentials must be created.
			string stateCode = GetStateCode();
			string customerNumber = GetCustomerNumber();
			esUserInfoRecord eTransCredentials = FindETransCredentials();

			if (eTransCredentials != null)
			{
				return new RegisterETransResponse()
				{
					Credentials = eTransCredentials,
					Result = RegisterETransResult.Success
				};
			}

			if (string.IsNullOrWhiteSpace(stateCode) || string.IsNullOrWhiteSpace(customerNumber))
			{
				log.Error("Missing state code or customer number");
				return new RegisterETransResponse()
				{
					Result = RegisterETransResult.Failed
				};
			}

			log.Info("Creating eTrans credentials.");
			return CreateETransCredentials(quickBillAccount, customerNumber, stateCode);
		}

		private RegisterETransResponse CreateETransCredentials(QuickBillAccount quickBillAccount, string customerNumber, string stateCode)
		{
			CreateDataServicesAccountResponse response = quickBillService.CreateDataServicesAccount(quickBillAccount, customerNumber, stateCode);
			// A null response or a null status code returns null instead of a response, which
			// CreateAccount does not expect.
			if (response?.statusCode == null)
			{
				log.Error("Error creating eTrans credentials, response is null.");
				return null;
			}
			
			switch (response.statusCode)
			{
				// The returned username and password are saved through userInfoDao, and the record
				// it creates becomes the credentials used for linking.
				case "200":
					log.Info("Data services account created, creating database record.");
					return new RegisterETransResponse()
					{
						Credentials = userInfoDao.Create(response.data.username, response.data.password),
						Result = RegisterETransResult.Success
					};
				case "409":
					log.Error("Data services account already exists. Unable to create database record. [" + response.statusCode + "] " +
						BuildDataServicesLinkErrors(response.errors));
					return new RegisterETransResponse()
					{
						Result = RegisterETransResult.IdAlreadyExists
					};
				default:
					log.Error("Data services account creation failed. [" + response.statusCode + "] " + BuildDataServicesLinkErrors(response.errors));
					return new RegisterETransResponse()
					{
						Result = RegisterETransResult.Failed
					};
			}
		}

		public string GetETransUserName()
		{
			esUserInfoRecord eTransCredentials = FindETransCredentials();
			// Gives an empty string, not null, when no credential record is stored.
			return eTransCredentials?.UserName ?? string.Empty;
		}

		private esUserInfoRecord FindETransCredentials()
		{
			// Takes the first record of the requested type; no records gives null.
			Rallato.Persist.EntityCollection<esUserInfoRecord> userInfo = esUserInfoRecord.LoadUserInfoByType(null, (short)1);
			return userInfo.Count > 0 ? userInfo[0] : null;
		}

		private string GetCustomerNumber()
		{
			// A missing option yields an empty string, which makes GetETransCredentials fail when
			// it needs to create credentials.
			return optionsProviderService.GetOptionValue(OptionKey.DatabaseGUID, string.Empty);
		}

		private string GetStateCode()
		{
			PracticeSettings practiceSettings = practiceSettingsDao.Load(new DorroRixDataId());
			return practiceSettings.State;
		}

		private LinkResponse LinkQbAndETransCredentials(QuickBillAccount quickBillAccount, esUserInfoRecord eTransCredentials)
		{
			log.Info("Linking accounts.");
			// The link sends only the eTrans username, not the password.
			return quickBillService.LinkDataServicesAccount(quickBillAccount, eTransCredentials.UserName);
		}

		private WorldpaySettingsResult RegisterForQbEmailPayments(QuickBillAccount quickBillAccount)
		{
			// When payments are enabled, WorldpaySettings must not be null, because its
			// AccountToken is read.
			if (quickBillAccount.EnableEStatementsPayments &&
				!string.IsNullOrWhiteSpace(quickBillAccount.WorldpaySettings.AccountToken))
			{
				log.Info("Registering account for payments");
				var request = new RegisterWorldpayCredentialsRequest
				{
					DataId = new QuickBillDataId
					{
						AccountId = quickBillAccount.AccountId,
						Password = quickBillAccount.Password
					},
					WorldpaySettings = quickBillAccount.WorldpaySettings
				};

				return registerWorldpayCredentialsService.RegisterWorldpayCredentials(request);
			}

			// Undefined marks a skipped registration, not a failed one.
			return WorldpaySettingsResult.Undefined;
		}
	}
}
