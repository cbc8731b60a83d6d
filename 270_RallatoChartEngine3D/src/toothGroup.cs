/*
 * Wraps an ArrayList of MeshGroup entries and draws every MeshObject in them on the stored device
 * in one of three ways. Render uses Draw2, RenderCrowns uses DrawTops then DrawBacks, and
 * RenderArch first sets a grey material and then uses DrawTops2.
 */
using System.Collections;
using Microsoft.DirectX.Direct3D;
using Rallato.Shared.Settings;

namespace Rallato.Chart.Engine3D
{
	public class toothGroup:IEnumerable
	{
		private readonly Device m_device;

		private const int DEFAULT_MATERIAL_COLOR = 120;
		public MeshGroup this[int index]
		{
			get
			{
				// The cast throws if the slot holds something other than a MeshGroup.
				return (MeshGroup)m_tgroup[index];
			}
			set
			{
				m_tgroup[index] = value;
			}
		}
		/// <summary>
		/// Returns the live list, the same one the public m_tgroup field exposes, so changes made
		/// through it affect enumeration and rendering.
		/// </summary>
		public ArrayList getArray()
		{
			return m_tgroup;
		}
		public ArrayList m_tgroup = new ArrayList();
		
		public toothGroup(Device device)
		{
			this.m_device = device;
		}

		public toothGroup(Device device, int capacity)
		{
			this.m_device = device;
			m_tgroup = new ArrayList(capacity);
		}


		public void Add(MeshGroup mg)
		{
			m_tgroup.Add(mg);
		}
		public void Remove(MeshGroup mg)
		{
			m_tgroup.Remove(mg);
		}
		public void Clear()
		{
			m_tgroup.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return m_tgroup.GetEnumerator();
		}

		public void Render()
		{
			int count = m_tgroup.Count;

			foreach(MeshGroup mg in m_tgroup)
			{
				foreach(MeshObject mo in mg)
				{
					mo.Draw2(m_device);
				}
			}
		}

		public void RenderCrowns()
		{
			foreach(MeshGroup mg in this.m_tgroup)
			{
				foreach(MeshObject mo in mg)
				{
					mo.DrawTops(m_device);
					mo.DrawBacks(m_device);
				}
			}
		}
		
		public void RenderArch()
		{
			Material teethMaterial = new Material();
			teethMaterial.AmbientColor = new ColorValue(DEFAULT_MATERIAL_COLOR, DEFAULT_MATERIAL_COLOR, DEFAULT_MATERIAL_COLOR);
			teethMaterial.DiffuseColor = new ColorValue(DEFAULT_MATERIAL_COLOR, DEFAULT_MATERIAL_COLOR, DEFAULT_MATERIAL_COLOR);
			// The material stays on the device after this method returns, so later draws use it
			// until it is changed.
			m_device.Material = teethMaterial;
			
			foreach(MeshGroup mg in this.m_tgroup)
			{

				foreach(MeshObject mo in mg)
				{
					mo.DrawTops2(m_device);
				}
			}
		}
	}
}
