using BitFactory.Logging;

namespace Automator.RALLATOStudioConnector
{
	/// <summary>
	/// The connector's shared log, which the OPP web API client writes to. The IConnector
	/// implementation that 091's ConnectorManager would load is not in the tree.
	/// </summary>
	public static class Connector
	{
		public static readonly CompositeLogger Logger = new CompositeLogger();
	}
}
