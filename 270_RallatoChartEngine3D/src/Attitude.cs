namespace Rallato.Chart.Engine3D
{
	/// <summary>The camera's turn about the up axis (Heading) and the side axis (Pitch), in radians.</summary>
	public struct Attitude
	{
		public float Heading;
		public float Pitch;
	}
}
