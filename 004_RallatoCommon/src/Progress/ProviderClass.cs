namespace Rallato.Common.Progress
{
	/// <summary>
	/// A provider's class as the provider row stores it (ProvClass): 0 a primary provider, 1 a secondary one.
	/// </summary>
	public static class ProviderClass
	{
		public const byte Primary = 0;
		public const byte Secondary = 1;
	}
}
