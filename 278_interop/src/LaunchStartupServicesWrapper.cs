	/// <summary>
	/// Initializes the IoC container, then builds and runs the startup services controller from its
	/// factory.
	/// </summary>
	public class LaunchStartupServicesWrapper 
	{	

		public void LaunchStartupServices()
		{
		    Pelnero.Common.Main.IocContainer.Initialize();
            NetPromoterScore.LaunchStartupServicesController.Factory.Make().Execute();
		}
	}
