using System.Drawing;
using Rallato.Common.PartnerComponents;

namespace Rallato.Common.RecurringTasks
{
	/// <summary>
	/// What a recurring task registers under: its title and GUID, icon, description, category and version.
	/// </summary>
	public interface IRecurringTaskRegisterable : IBasicPartnerId
	{
		Bitmap IconImage { get; }
		string Description { get; }
		string Category { get; }
		decimal Version { get; }
	}
}
