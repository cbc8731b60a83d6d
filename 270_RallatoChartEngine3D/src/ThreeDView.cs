/*
 * Draws the teeth and, when gums are on, the gums held in the inherited scene graph, either
 * statically or animated by a rotation about an axis. Entry 0 must be a toothGroup of MeshGroups,
 * and entry 1, if present, must be the gum MeshGroup.
 */
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;


namespace Rallato.Chart.Engine3D
{		
	public class ThreeDView : View
	{
		private const int DEFAULT_SOFTISSUE_INTENSITY = 120;

		private Material m_mouthMaterial;
		
		public ThreeDView(Device dv)
		:
		base(dv)
		{
			m_mouthMaterial = new Material();
			m_mouthMaterial.AmbientColor = new ColorValue(DEFAULT_SOFTISSUE_INTENSITY, DEFAULT_SOFTISSUE_INTENSITY, DEFAULT_SOFTISSUE_INTENSITY);
			m_mouthMaterial.DiffuseColor = new ColorValue(DEFAULT_SOFTISSUE_INTENSITY, DEFAULT_SOFTISSUE_INTENSITY, DEFAULT_SOFTISSUE_INTENSITY);
		}

		public override void Render(int Width, int Height)
		{
			// When MeshObject.MMF is set, a grey material, no texture and Gouraud shading are put
			// on the device before any drawing, so all the geometry that follows uses them.
			if (MeshObject.MMF == true)
			{
				device.Material = m_mouthMaterial;
				device.SetTexture(0, null);
				device.RenderState.ShadeMode = ShadeMode.Gouraud;
			}

			int index = 0;
			foreach(MeshGroup t in m_sceneGraph[0] as toothGroup)
			{
				t.Render();
				index++;
			}

			if(m_gumsOn)
				if(m_sceneGraph.Count > 1)
					((MeshGroup)m_sceneGraph[1]).RenderTissues();
		}

		public override void Render(Vector3 axis, float rotation, float transparency)
		{
			if (MeshObject.MMF == true)
			{
				device.Material = m_mouthMaterial;
				device.SetTexture(0, null);
				device.RenderState.ShadeMode = ShadeMode.Gouraud;
			}

			int index = 0;
			// The running index tells AnimateTeeth which position in the group each MeshGroup
			// holds.
			foreach(MeshGroup t in m_sceneGraph[0] as toothGroup)
			{
				t.AnimateTeeth(axis, rotation, index++);
			}

			// As in the static Render, gums are animated only when a second scene-graph entry
			// exists.
			if(m_gumsOn)
				if(m_sceneGraph.Count > 1 && ((MeshGroup)m_sceneGraph[1]).m_group.Count > 0)
					((MeshGroup)m_sceneGraph[1]).AnimateSoftTissue(axis, rotation, transparency);
		}

		/// <summary>
		/// Picking is accepted here but has no effect in this view.
		/// </summary>
		public override void Select(Ray r)
		{
			
		}
	}
}
