using Microsoft.DirectX.Direct3D;

namespace Rallato.Chart.Engine3D
{
	/// <summary>
	/// The arches seen from above: the teeth (scene graph entry 0, a toothGroup) drawn with their
	/// painted crowns; the soft tissues (entry 1) only while the gums are on.
	/// </summary>
	public class ArchView : View
	{
		public ArchView(Device dv)
			: base(dv)
		{
		}

		public override void Render(int Width, int Height)
		{
			base.Render(Width, Height);
			if (m_sceneGraph.Count == 0)
				return;
			foreach (MeshGroup t in m_sceneGraph[0] as toothGroup)
			{
				t.Render();
			}
			if (m_gumsOn && m_sceneGraph.Count > 1)
				((MeshGroup)m_sceneGraph[1]).RenderTissues();
		}
	}
}
