/*
 * Holds an ordered list of mesh objects tied to one Direct3D device and forwards draw calls to
 * each mesh in list order. Add registers a bounding box with the device before storing a mesh. The
 * render methods differ only in which MeshObject draw method they call. The animate methods negate
 * the rotation axis for meshes past an upper-teeth threshold, and AnimateSoftTissue expects gums
 * and tongue at fixed positions 0 to 2.
 */
using System.Collections;

using Microsoft.DirectX.Direct3D;

namespace Rallato.Chart.Engine3D
{
  /// <summary>
  /// Summary description for MeshGroup.
  /// </summary>
  public class MeshGroup : IEnumerable
  {
    /// <summary>
    /// Public and also returned by getArray, so callers can add meshes without going through Add
    /// and its bounding-box step.
    /// </summary>
    public ArrayList m_group = new ArrayList();
    // Device to draw w/
    readonly Device m_device;
    /// <summary>
    /// Compared with a strict less-than, so positions 0 to 15 count as upper.
    /// </summary>
    private const int LAST_PERM_UPPER = 16; //permanent teeth upper have number less equal 16
    private const int LAST_PRIMARY_UPPER = 10; //primary teeth upper have number less equal 10
    private const int DEFAULT_MATERIAL_COLOR = 120;

    public MeshObject this[int index]
    {
      get { return (MeshObject)m_group[index]; }
      set { m_group[index] = value; }
    }

    public ArrayList getArray(){
      return m_group;
    }

    public MeshGroup(Device device) {
      m_device = device;
    }

    public MeshGroup(Device device, int capacity) {
      m_device = device;
      m_group = new ArrayList(capacity);
    }

    /// <summary>
    /// The bounding box is built on this group's device before the mesh becomes visible to the
    /// render loops.
    /// </summary>
    public void Add(MeshObject mesh) {
      mesh.AddBBox(m_device);
      m_group.Add(mesh);
    }

    public void Remove(MeshObject mesh) {
      m_group.Remove(mesh);
    }

    public void Clear() {
      m_group.Clear();
    }

    #region IEnumerable Members

    public IEnumerator GetEnumerator() {
      return m_group.GetEnumerator();
    }

    #endregion

    public void Render() {
      int counter = 0;
      foreach (MeshObject m in m_group) {
        // A mesh is drawn only when not hidden, and then either when not removed or when it is
        // outer enamel.
        if (((m.Hide == false) && (m.ToothRemoved == false)) || ((m.ToothRemoved == true) &&(m.Hide == false)&&(m.type==EMeshType.mtOuterEnamel))) {
          m.Draw2(m_device);
        }
        counter++;
      }
    }

    public void RenderCrowns() {
      foreach (MeshObject m in m_group) {
        m.DrawTops(m_device);
        m.DrawBacks(m_device);
      }
    }

    public void RenderArch() {
      Material mtrl = new Material();
      mtrl.AmbientColor = new ColorValue(DEFAULT_MATERIAL_COLOR, DEFAULT_MATERIAL_COLOR, DEFAULT_MATERIAL_COLOR);
      mtrl.DiffuseColor = new ColorValue(DEFAULT_MATERIAL_COLOR, DEFAULT_MATERIAL_COLOR, DEFAULT_MATERIAL_COLOR);
      // The material is set once, before the loop, so every DrawTops2 call shares it.
      m_device.Material = mtrl;
      foreach(object o in m_group){
        ((MeshObject)o).DrawTops2(m_device);
      }
    }

    public void RenderTissues(){
      foreach(object o in m_group){
        ((MeshObject)o).DrawMesh(m_device);
      }
    }

    public void AnimateTeeth(Microsoft.DirectX.Vector3 axis, float rotation, int index)
    {
      foreach (MeshObject m in m_group)
      {
        // The index parameter is the same for every mesh, so the whole group turns one way. With
        // index 12 and a primary dentition, the axis is negated.
        if (index < LAST_PRIMARY_UPPER || (index < LAST_PERM_UPPER && (World.DentitionType == EToothView.Permanent || World.DentitionType == EToothView.Mixed)))
        {
          m.DrawRotatedTeeth(m_device, axis, rotation);
        }
        else
        {
          m.DrawRotatedTeeth(m_device, -axis, rotation);
        }
      }
    }

    public void AnimateTeeth(Microsoft.DirectX.Vector3 axis, float rotation) {
      int counter = 0;
      // Position in the list decides direction: with a permanent dentition, the 17th mesh (counter
      // 16) gets the negated axis.
      foreach (MeshObject m in m_group) {
        if (World.DentitionType == EToothView.Permanent || World.DentitionType == EToothView.Mixed)
        {
          if (counter < LAST_PERM_UPPER)
          {
            m.DrawRotatedTeeth(m_device, axis, rotation);
          }
          else {
            m.DrawRotatedTeeth(m_device, -axis, rotation);
          }
        }
        else
        {
          if (counter < LAST_PRIMARY_UPPER)
          {
            m.DrawRotatedTeeth(m_device, axis, rotation);
          }
          else {
            m.DrawRotatedTeeth(m_device, -axis, rotation);
          }
        }
        counter++;
      }
    }

    /// <summary>
    /// Needs at least three meshes; the lower gums and tongue rotate about the negated axis.
    /// </summary>
    public void AnimateSoftTissue(Microsoft.DirectX.Vector3 axis, float rotation, float transparency) {
      //upper gums
      this[0].DrawSoftTissuesUpper(m_device, axis, rotation, transparency);
      //lower gums
      this[1].DrawSoftTissuesLower(m_device, -axis, rotation, transparency);
      //tongue
      this[2].DrawSoftTissuesTongue(m_device, -axis, rotation, transparency);
    }
  }
}
