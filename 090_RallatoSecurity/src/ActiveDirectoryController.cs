/*
 * Entry point for Active Directory login, setup and disabling. Each public method builds a fresh
 * use case through a factory method and hands the work to it. Every factory method creates its own
 * ActiveDirectoryDao over a new ConnectionDao, so calls share no data-access state. The static
 * Factory lets callers replace the controller that Make returns.
 */
using System.Security.Principal;
using System.Text;
using Pelnero.DataAccess.Faircom;
using Rallato.Security.ActiveDirectory;
using Rallato.Shared.Nondb;

namespace Rallato.Security
{
	public class ActiveDirectoryController : IActiveDirectoryController
	{
		public static IActiveDirectoryControllerFactory Factory { get; set; }

		public static IActiveDirectoryController Make()
		{
			if (Factory != null)
			{
				return Factory.Make();
			}

			return new ActiveDirectoryController();
		}

		/// <summary>
		/// The buffer carries the current user name in and, on success, the ProviderId from Login
		/// out. An empty result leaves the buffer untouched and returns false. The int arguments
		/// are cast straight to the enums without any range check.
		/// </summary>
		public bool ShowLogin(int loginType, int securityRight, StringBuilder userNameBuffer)
		{
			string userName = this.Login(userNameBuffer.ToString(), (Common.Security.EPermission)securityRight, (Common.Security.ELoginType)loginType);
			if (string.IsNullOrEmpty(userName))
			{
				return false;
			}

			userNameBuffer.Clear().Append(userName);
			return true;
		}

		public void Manage()
		{
			this.MakeUseCase().Execute();
		}

		public bool Disable(bool clearFlag)
		{
			return this.MakeUseCase().Disable(clearFlag);
		}

		protected virtual ActiveDirectoryManageUseCase MakeUseCase()
		{
			ActiveDirectoryDao dao = new ActiveDirectoryDao(new ConnectionDao());
			return new ActiveDirectoryManageUseCase(new UI.ActiveDirectoryManageForm(), dao, new UI.CaptchaPresenterForm(), new ActiveDirectoryParser(), new PassPhrasePresenter(), new ActiveDirectoryFeatureFlipper(), new Common.Forms.MessageProvider());
		}

		public string Login(string currentUser, Common.Security.EPermission ePermission, Common.Security.ELoginType loginType)
		{
			return this.MakeLoginUseCase().ExecuteLogin(currentUser, ePermission, loginType);
		}

		/// <summary>
		/// Checks the credentials against the domain without showing any dialog.
		/// </summary>
		public string AuthOnlyLogin(string adUserName, string password)
		{
			return this.MakeLoginUseCase().ValidateCredentials(adUserName, password);
		}

		protected virtual ActiveDirectoryLoginUseCase MakeLoginUseCase()
		{
			ActiveDirectoryDao dao = new ActiveDirectoryDao(new ConnectionDao());
			return new ActiveDirectoryLoginUseCase(new UI.ActiveDirectoryCredentialDialog(), dao);
		}

		public void DisableUtility()
		{
			this.MakeUtilityUseCase().Execute();
		}

		private ActiveDirectoryUtilityUseCase MakeUtilityUseCase()
		{
			ActiveDirectoryDao dao = new ActiveDirectoryDao(new ConnectionDao());
			return new ActiveDirectoryUtilityUseCase(new Common.Forms.MessageProvider(), new PassPhrasePresenter(), dao);
		}
	}
}
