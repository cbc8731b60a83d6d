using System.Drawing;
using Rallato.Shared;
using Rallato.Shared.Nondb;

namespace Rallato.Chart.Engine2D
{
	#region Helper Classes

	/// <summary>
	/// Enumerates the different types of treatments we will
	/// be dealing with.  With each type having a particular
	/// drawing function.
	/// </summary>
	internal enum ToothTreatmentType
	{
		/// <summary>
		/// The values rely on default ordering starting at 0.
		/// </summary>
		TP ,
		Complete ,
		Existing ,
		ExistO ,
		Condition,
	}

	//Interface for tooth treatments
	public interface ITreatment
	{
		void Draw(Graphics WinGraphics);
	}

	#endregion
}
