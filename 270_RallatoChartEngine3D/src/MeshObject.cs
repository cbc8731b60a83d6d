using System;
using System.Drawing;
using System.IO;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using Rallato.Shared.Nondb;
using ChartAppearance = Rallato.Shared.Settings.Chart.ChartAppearance;

namespace Rallato.Chart.Engine3D
{
	/// <summary>Which surface of a tooth a mesh draws.</summary>
	public enum EMeshType
	{
		mtSolid,
		mtOuterEnamel
	}

	/// <summary>
	/// One mesh of the chart (a tooth's crown or root, a bridge span, an implant, the gums or the
	/// tongue) with its place, its turn and its tooth state. The tooth models come from 022's
	/// memory maps (MMF) or from .x files beside the program; a model that neither holds is a
	/// plain box of the part's size (the models are not in the tree).
	/// </summary>
	public class MeshObject : tooth
	{
		/// <summary>The maps that the engine's MMF path reads (022's MMFactory3d writes them).</summary>
		private static readonly string[] s_maps =
		{
			"Pelnero.3D.GumsAndTongue", "Pelnero.3D.PriGumsAndTongue", "Pelnero.3D.MixedGumsAndTongue",
			"Pelnero.3D.NewRoots", "Pelnero.3D.NewCrowns", "Pelnero.3D.Bridges", "Pelnero.3D.Implants"
		};

		/// <summary>The models are read from the memory maps that 022 writes, not from .x files.</summary>
		public static bool MMF = MapsWritten();

		/// <summary>The tooth's number (1..32 permanent, 33..52 primary), -1 for no tooth.</summary>
		public int m_toothNumber = -1;

		public EMeshType type = EMeshType.mtSolid;

		private Mesh m_mesh;
		private Vector3 m_location;
		private Quaternion m_rotation = Quaternion.Identity;
		private Quaternion m_defaultRotation = Quaternion.Identity;
		private Vector3 m_scale = new Vector3(1f, 1f, 1f);
		private Vector3 m_bboxMin;
		private Vector3 m_bboxMax;
		private bool m_hasBBox;
		private Texture m_paintedTexture;
		private Bitmap m_paintedBitmap;

		#region Constructors

		public MeshObject(string file, Device device)
			: this(file, device, new Vector3(0f, 0f, 0f))
		{
		}

		public MeshObject(string file, Device device, Vector3 location)
			: this(file, device, location, new Vector3(0f, 1f, 0f), 0f, 1f, 1f, 1f)
		{
		}

		public MeshObject(string file, Device device, Vector3 location, Vector3 axis, float angle,
			float scaleX, float scaleY, float scaleZ)
		{
			m_mesh = LoadMesh(file, device);
			m_location = location;
			m_scale = new Vector3(scaleX, scaleY, scaleZ);
			SetDefaultRotation(axis, angle);
		}

		public MeshObject(Device device, Vector3 location, Vector3 axis, float angle, Vector3 scale, Mesh mesh)
		{
			m_mesh = mesh ?? PlaceholderMesh("", device);
			m_location = location;
			m_scale = scale;
			SetDefaultRotation(axis, angle);
		}

		public MeshObject(Mesh mesh)
		{
			m_mesh = mesh;
		}

		/// <summary>A copy that shares the other's model (a bridge span placed at another tooth).</summary>
		public MeshObject(MeshObject other)
		{
			m_mesh = other.m_mesh;
			m_location = other.m_location;
			m_rotation = other.m_rotation;
			m_defaultRotation = other.m_defaultRotation;
			m_scale = other.m_scale;
			m_toothNumber = other.m_toothNumber;
			type = other.type;
			Type = other.Type;
			Hide = other.Hide;
		}

		public MeshObject(int toothNumber, Device device, Vector3 location, Mesh mesh)
		{
			m_toothNumber = toothNumber;
			m_mesh = mesh ?? PlaceholderMesh("crown", device);
			m_location = location;
		}

		public MeshObject(int toothNumber, string file, Device device, Vector3 location)
		{
			m_toothNumber = toothNumber;
			m_mesh = LoadMesh(file, device);
			m_location = location;
		}

		#endregion

		#region Properties

		public int ToothNumber
		{
			get { return m_toothNumber; }
		}

		public Vector3 Location
		{
			get { return m_location; }
			set { m_location = value; }
		}

		public Quaternion Rotation
		{
			get { return m_rotation; }
			set { m_rotation = value; }
		}

		public bool Selected { get; set; }

		/// <summary>The chart status of a bridge span (its colour).</summary>
		public EChartStatus TP_or_Completed { get; set; }

		/// <summary>The texture painted from the tooth's treatments when it was last drawn; null when it has none.</summary>
		public Bitmap PaintedTexture
		{
			get { return m_paintedBitmap; }
		}

		/// <summary>Scale, then the tooth's turn, then its place.</summary>
		public Matrix WorldMatrix
		{
			get
			{
				return Matrix.Scaling(m_scale.X, m_scale.Y, m_scale.Z)
					* Matrix.RotationQuaternion(m_rotation)
					* Matrix.Translation(m_location);
			}
		}

		#endregion

		public void RestoreDefaultRotation()
		{
			m_rotation = m_defaultRotation;
		}

		/// <summary>Keeps the model's bounding box, for picking.</summary>
		public void AddBBox(Device device)
		{
			m_hasBBox = false;
			if (m_mesh == null)
				return;
			CustomVertex.PositionNormalTextured[] verts = (CustomVertex.PositionNormalTextured[])m_mesh.LockVertexBuffer(
				typeof(CustomVertex.PositionNormalTextured), LockFlags.ReadOnly, m_mesh.NumberVertices);
			m_mesh.UnlockVertexBuffer();
			if (verts.Length == 0)
				return;
			m_bboxMin = verts[0].Position;
			m_bboxMax = verts[0].Position;
			foreach (CustomVertex.PositionNormalTextured v in verts)
			{
				Vector3 q = v.Position;
				m_bboxMin = new Vector3(Math.Min(m_bboxMin.X, q.X), Math.Min(m_bboxMin.Y, q.Y), Math.Min(m_bboxMin.Z, q.Z));
				m_bboxMax = new Vector3(Math.Max(m_bboxMax.X, q.X), Math.Max(m_bboxMax.Y, q.Y), Math.Max(m_bboxMax.Z, q.Z));
			}
			m_hasBBox = true;
		}

		/// <summary>
		/// Whether a ray (in world space) hits this mesh; a hidden or removed tooth is not hit.
		/// hit.Dist is the distance along the ray in the model's units.
		/// </summary>
		public bool Pick(Vector3 rayOrigin, Vector3 rayDirection, out IntersectInformation hit)
		{
			hit = new IntersectInformation();
			if (m_mesh == null || Hide || ToothRemoved)
				return false;
			Matrix inverse = Matrix.Invert(WorldMatrix);
			Vector3 origin = Vector3.TransformCoordinate(rayOrigin, inverse);
			Vector3 direction = Vector3.TransformCoordinate(rayOrigin + rayDirection, inverse) - origin;
			if (m_hasBBox && !RayHitsBox(origin, direction))
				return false;
			return m_mesh.Intersect(origin, direction, out hit);
		}

		#region Drawing

		/// <summary>Draws the tooth with its texture (painted treatments, bridge or implant colours).</summary>
		public void Draw2(Device device)
		{
			DrawAt(device, WorldMatrix, true);
		}

		/// <summary>The crowns of the arch view.</summary>
		public void DrawTops(Device device)
		{
			if (Type == Etooth_Adornments.CROWN && !Hide)
				DrawAt(device, WorldMatrix, true);
		}

		/// <summary>What lies behind the crowns in the arch view (roots, bridges, implants).</summary>
		public void DrawBacks(Device device)
		{
			if (Type != Etooth_Adornments.CROWN && !Hide && !ToothRemoved)
				DrawAt(device, WorldMatrix, true);
		}

		/// <summary>The crowns in the material that the caller set, untextured.</summary>
		public void DrawTops2(Device device)
		{
			if (m_mesh == null || Hide || Type != Etooth_Adornments.CROWN)
				return;
			device.Transform.World = WorldMatrix;
			device.SetTexture(0, null);
			m_mesh.DrawSubset(0);
		}

		/// <summary>A soft tissue (gums, tongue) in the gingiva colour.</summary>
		public void DrawMesh(Device device)
		{
			if (m_mesh == null || Hide)
				return;
			device.Transform.World = WorldMatrix;
			device.Material = MaterialOf(ChartAppearance.GingivaColor, 1f);
			device.SetTexture(0, null);
			m_mesh.DrawSubset(0);
		}

		/// <summary>The tooth turned with its jaw about axis by rotation (the mouth opening).</summary>
		public void DrawRotatedTeeth(Device device, Vector3 axis, float rotation)
		{
			if (Hide || (ToothRemoved && type != EMeshType.mtOuterEnamel))
				return;
			DrawAt(device, WorldMatrix * Matrix.RotationAxis(axis, rotation), true);
		}

		public void DrawSoftTissuesUpper(Device device, Vector3 axis, float rotation, float transparency)
		{
			DrawSoftTissue(device, axis, rotation, transparency);
		}

		public void DrawSoftTissuesLower(Device device, Vector3 axis, float rotation, float transparency)
		{
			DrawSoftTissue(device, axis, rotation, transparency);
		}

		public void DrawSoftTissuesTongue(Device device, Vector3 axis, float rotation, float transparency)
		{
			DrawSoftTissue(device, axis, rotation, transparency);
		}

		private void DrawSoftTissue(Device device, Vector3 axis, float rotation, float transparency)
		{
			if (m_mesh == null || Hide)
				return;
			device.Transform.World = WorldMatrix * Matrix.RotationAxis(axis, rotation);
			device.RenderState.AlphaBlendEnable = transparency < 1f;
			device.RenderState.SourceBlend = Blend.SourceAlpha;
			device.RenderState.DestinationBlend = Blend.InvSourceAlpha;
			device.Material = MaterialOf(ChartAppearance.GingivaColor, transparency);
			device.SetTexture(0, null);
			m_mesh.DrawSubset(0);
			device.RenderState.AlphaBlendEnable = false;
		}

		private void DrawAt(Device device, Matrix world, bool textured)
		{
			if (m_mesh == null)
				return;
			device.Transform.World = world;
			device.Material = MaterialOf(Selected ? ChartAppearance.SelectionColor : Color.White, Unerupted ? 0.5f : 1f);
			device.SetTexture(0, textured ? CurrentTexture(device) : null);
			m_mesh.DrawSubset(0);
		}

		/// <summary>
		/// The texture the mesh draws with: a bridge span or implant its adornment's, a tooth with
		/// treatments its own painted texture (built again when TextureSet was cleared), else the
		/// tooth's plain texture.
		/// </summary>
		private Texture CurrentTexture(Device device)
		{
			switch (Type)
			{
				case Etooth_Adornments.BRIDGE:
					return View.m_adornmentTextureArray[(int)BridgeTextureSlot()];
				case Etooth_Adornments.IMPLANT_SCREW:
					return View.m_adornmentTextureArray[(int)eAdornmentTextureOrder.IMPLANT_SCREW];
				case Etooth_Adornments.IMPLANT_BLADE:
					return View.m_adornmentTextureArray[(int)eAdornmentTextureOrder.IMPLANT_BLADE];
			}
			if (ToothTreatments.Count > 0)
			{
				if (!TextureSet || m_paintedTexture == null)
				{
					PaintTexture();
					m_paintedTexture = Texture.FromBitmap(device, m_paintedBitmap, 0, Pool.Managed);
					TextureSet = true;
				}
				return m_paintedTexture;
			}
			m_paintedBitmap = null;
			TextureSet = true;
			if (m_toothNumber >= 1 && m_toothNumber <= 32)
				return View.m_textureArray[m_toothNumber - 1];
			if (m_toothNumber > 32 && m_toothNumber <= 52)
				return View.m_primaryTextureArray[m_toothNumber - 33];
			return null;
		}

		private eAdornmentTextureOrder BridgeTextureSlot()
		{
			switch (TP_or_Completed)
			{
				case EChartStatus.TreatmentPlanA:
				case EChartStatus.TreatmentPlanB:
				case EChartStatus.TreatmentPlanC:
					return eAdornmentTextureOrder.BRIDGE_TREATMENT_PLAN;
				case EChartStatus.Existing:
					return eAdornmentTextureOrder.BRIDGE_EXISTING;
				case EChartStatus.ExistingOther:
					return eAdornmentTextureOrder.BRIDGE_EXISTING_OTHER;
				default:
					return eAdornmentTextureOrder.BRIDGE_COMPLETED;
			}
		}

		/// <summary>Paints the tooth's treatments, in their order, over the tooth's colour.</summary>
		private void PaintTexture()
		{
			if (m_paintedBitmap != null)
				m_paintedBitmap.Dispose();
			m_paintedBitmap = new Bitmap(Paint3dRecord.TEXTURE_SIZE, Paint3dRecord.TEXTURE_SIZE);
			using (Graphics g = Graphics.FromImage(m_paintedBitmap))
			{
				g.Clear(ChartAppearance.InnerColor);
				foreach (Paint3dRecord record in ToothTreatments)
				{
					using (Brush brush = BrushOf(record.PaintColor))
					{
						foreach (Rectangle region in record.Regions)
						{
							if (FillType == TreatmentFillType.Outlined || FillType == TreatmentFillType.None)
							{
								using (Pen pen = new Pen(record.PaintColor, 3))
									g.DrawRectangle(pen, region.X + 1, region.Y + 1, region.Width - 3, region.Height - 3);
							}
							else
							{
								g.FillRectangle(brush, region);
							}
						}
					}
				}
			}
		}

		private Brush BrushOf(Color color)
		{
			switch (FillType)
			{
				case TreatmentFillType.Hatched:
				case TreatmentFillType.HatchedTexture:
					return new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal, color, ChartAppearance.InnerColor);
				case TreatmentFillType.Dotted:
				case TreatmentFillType.DottedTexture:
					return new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.DottedDiamond, color, ChartAppearance.InnerColor);
				case TreatmentFillType.SolidTranslucent:
					return new SolidBrush(Color.FromArgb(128, color));
				default:
					return new SolidBrush(color);
			}
		}

		#endregion

		#region Helpers

		private void SetDefaultRotation(Vector3 axis, float angle)
		{
			m_defaultRotation = angle == 0f ? Quaternion.Identity : Quaternion.RotationAxis(axis, angle);
			m_rotation = m_defaultRotation;
		}

		private static Material MaterialOf(Color color, float alpha)
		{
			Material material = new Material();
			material.DiffuseColor = new ColorValue(color.R / 255f, color.G / 255f, color.B / 255f, Math.Max(0f, Math.Min(1f, alpha)));
			material.AmbientColor = new ColorValue(color.R / 255f, color.G / 255f, color.B / 255f);
			return material;
		}

		private bool RayHitsBox(Vector3 origin, Vector3 direction)
		{
			float tMin = float.MinValue, tMax = float.MaxValue;
			float[] o = { origin.X, origin.Y, origin.Z };
			float[] d = { direction.X, direction.Y, direction.Z };
			float[] lo = { m_bboxMin.X, m_bboxMin.Y, m_bboxMin.Z };
			float[] hi = { m_bboxMax.X, m_bboxMax.Y, m_bboxMax.Z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
			}
			return tMax >= Math.Max(tMin, 0f);
		}

		/// <summary>The folder of the models and maps: the suite's folder (General\ExePath), else the program's.</summary>
		private static string ModelFolder
		{
			get
			{
				string folder = RegFuncs.GetPelneroExePath();
				return string.IsNullOrEmpty(folder) || !Directory.Exists(folder) ? AppDomain.CurrentDomain.BaseDirectory : folder;
			}
		}

		private static bool MapsWritten()
		{
			try
			{
				foreach (string map in s_maps)
				{
					if (!File.Exists(Path.Combine(ModelFolder, map + ".mmf")))
						return false;
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private static Mesh LoadMesh(string file, Device device)
		{
			string path = Path.Combine(ModelFolder, file);
			if (File.Exists(path))
			{
				ExtendedMaterial[] materials;
				return Mesh.FromFile(path, MeshFlags.Managed, device, out materials);
			}
			return PlaceholderMesh(file, device);
		}

		/// <summary>
		/// A box in the size of the part that the file name names (crown, root, gums, tongue, ...),
		/// its occlusal face textured as the tooth's surfaces are laid out (Paint3dRecord).
		/// </summary>
		private static Mesh PlaceholderMesh(string file, Device device)
		{
			// The chart looks at the arches along +z: a crown's occlusal face is its -z face.
			string name = file.ToLowerInvariant();
			Vector3 min, max;
			if (name.Contains("root"))
			{
				min = new Vector3(-0.6f, -0.6f, 0f); max = new Vector3(0.6f, 0.6f, 2.2f);
			}
			else if (name.Contains("gum"))
			{
				min = new Vector3(-20f, -14f, 1f); max = new Vector3(20f, 14f, 2f);
			}
			else if (name.Contains("tongue"))
			{
				min = new Vector3(-8f, -6f, 2f); max = new Vector3(8f, 6f, 3f);
			}
			else
			{
				min = new Vector3(-1f, -1f, -1.6f); max = new Vector3(1f, 1f, 0f);
			}
			return Box(device, min, max);
		}

		private static Mesh Box(Device device, Vector3 min, Vector3 max)
		{
			// Six faces of four corners each, so that every face has its own normal.
			Vector3[] normals =
			{
				new Vector3(0, 1, 0), new Vector3(0, -1, 0), new Vector3(1, 0, 0),
				new Vector3(-1, 0, 0), new Vector3(0, 0, 1), new Vector3(0, 0, -1)
			};
			CustomVertex.PositionNormalTextured[] verts = new CustomVertex.PositionNormalTextured[24];
			short[] indices = new short[36];
			for (int f = 0; f < 6; f++)
			{
				Vector3 n = normals[f];
				for (int c = 0; c < 4; c++)
				{
					float a = (c == 1 || c == 2) ? 1f : 0f;
					float b = (c >= 2) ? 1f : 0f;
					Vector3 p;
					if (n.Y != 0)
						p = new Vector3(Lerp(min.X, max.X, a), n.Y > 0 ? max.Y : min.Y, Lerp(min.Z, max.Z, n.Y > 0 ? b : 1 - b));
					else if (n.X != 0)
						p = new Vector3(n.X > 0 ? max.X : min.X, Lerp(min.Y, max.Y, b), Lerp(min.Z, max.Z, n.X > 0 ? a : 1 - a));
					else
						p = new Vector3(Lerp(min.X, max.X, n.Z > 0 ? 1 - a : a), Lerp(min.Y, max.Y, b), n.Z > 0 ? max.Z : min.Z);
					// The texture's layout lies on the occlusal face: u along x, v along y.
					verts[f * 4 + c] = new CustomVertex.PositionNormalTextured(p, n,
						(p.X - min.X) / (max.X - min.X), (max.Y - p.Y) / (max.Y - min.Y));
				}
				int[] quad = { 0, 1, 2, 0, 2, 3 };
				for (int k = 0; k < 6; k++)
					indices[f * 6 + k] = (short)(f * 4 + quad[k]);
			}
			Mesh mesh = new Mesh(12, 24, MeshFlags.Managed, CustomVertex.PositionNormalTextured.Format, device);
			mesh.SetVertexBufferData(verts, LockFlags.None);
			mesh.SetIndexBufferData(indices, LockFlags.None);
			return mesh;
		}

		private static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * t;
		}

		#endregion
	}
}
