using System.Collections;
using Rallato.Common.Mouth;

namespace Rallato.Chart.Engine3D
{
	/// <summary>
	/// The tooth state of a mesh: whether the tooth shows, what kind of part it is
	/// (crown, root, bridge, implant) and the treatments painted on it. Every MeshObject is one,
	/// so the scene graph's meshes are read "as tooth".
	/// </summary>
	public class tooth
	{
		private readonly ArrayList m_treatments = new ArrayList();
		private bool m_textureSet;

		/// <summary>The tooth is not drawn at all.</summary>
		public bool Hide { get; set; }

		/// <summary>The tooth was removed (extracted or missing): only its outer enamel still draws.</summary>
		public bool ToothRemoved { get; set; }

		/// <summary>The tooth has not erupted yet.</summary>
		public bool Unerupted { get; set; }

		/// <summary>Which part of a tooth this mesh is.</summary>
		public Etooth_Adornments Type { get; set; } = Etooth_Adornments.NOT_TOOTH_TYPE;

		/// <summary>How the painted surfaces are filled.</summary>
		public TreatmentFillType FillType { get; set; } = TreatmentFillType.Solid;

		/// <summary>False while the tooth's texture must be built again from its treatments.</summary>
		public bool TextureSet
		{
			get { return m_textureSet; }
			set { m_textureSet = value; }
		}

		/// <summary>The paint records on this tooth, in the order they were added (Paint3dRecord).</summary>
		public ArrayList ToothTreatments
		{
			get { return m_treatments; }
		}

		/// <summary>The texture is built again for the tooth's new dentition (its number picks the texture).</summary>
		public void SetDentition(EDentitionState dentition)
		{
			m_textureSet = false;
		}

		public void AddToothTreatment(Paint3dRecord treatment)
		{
			m_treatments.Add(treatment);
			m_textureSet = false;
		}

		public void ClearToothTreatments()
		{
			m_treatments.Clear();
			m_textureSet = false;
		}
	}
}
