/*
 * Builds one mesh group per permanent tooth for the arch or 3D view, holding its crown and root at
 * that view's position.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Rallato.Chart.Engine3D
{
	public partial class World
	{
		private void LoadPermanentTeethMMF() {
			Vector3[] positions;
			if (m_currentLevel == ELevel.ArchView) {
				positions = this.ArchPerms;
			}
			else if (m_currentLevel == ELevel.ThreeDView) {
				positions = this.ThreeDPerms;
			}
			else {
				// Other levels add no teeth.
				return;
			}

			for (int i = 0; i < NUM_PERM_TEETH; i++) {
				m_toothlist.Add(new Rallato.Chart.Engine3D.MeshGroup(this.device, 2));
				// Indexing by i assumes m_toothlist was empty on entry; crown and root share the
				// one-based number i + 1.
				m_toothlist[i].Add(new Rallato.Chart.Engine3D.MeshObject(i + 1, this.device, positions[i], this.newCrowns[i] as Microsoft.DirectX.Direct3D.Mesh));
				m_toothlist[i].Add(new Rallato.Chart.Engine3D.MeshObject(i + 1, this.device, positions[i], this.newRoots[i] as Microsoft.DirectX.Direct3D.Mesh));
			}
		}
	}
}
