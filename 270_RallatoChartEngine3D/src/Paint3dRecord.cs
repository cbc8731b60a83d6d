using System.Collections.Generic;
using System.Drawing;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using ChartAppearance = Rallato.Shared.Settings.Chart.ChartAppearance;

namespace Rallato.Chart.Engine3D
{
	/// <summary>
	/// One paint code on a 3D tooth: the surfaces that a paint type covers, in the chart status's
	/// colour. The surfaces are regions of the tooth's texture (TEXTURE_SIZE square, the crown seen
	/// from above: occlusal in the middle, mesial left, distal right, lingual top, facial bottom,
	/// class five a strip along the facial edge). The tooth models' own surface groups are not in
	/// the tree, so the texture's layout stands for them.
	/// </summary>
	public class Paint3dRecord
	{
		public const int TEXTURE_SIZE = 128;
		private const int EDGE = 40;
		private const int CLASS5_EDGE = 112;
		// The restored surfaces' codes (EPaint2DSurfMaskFlags.LabialSurface ... FacialSurface) are
		// values from 0x100, not bits.
		private const short SURFACE_CODE = 0x100;

		private readonly List<Rectangle> m_regions = new List<Rectangle>();
		private readonly EChartStatus m_chartStatus;

		/// <param name="toothNumber">The tooth's number (1..32 permanent, 33..52 primary).</param>
		/// <param name="paintType">The paint type as the database stores it (EPaintType).</param>
		/// <param name="surfaceMask">The surfaces (EPaint2DSurfMaskFlags); 0 paints the whole crown.</param>
		/// <param name="baseSurfData">Surfaces painted as the restoration's base (the inlay of a five-surface restoration).</param>
		/// <param name="rootSurfData">Root surfaces (none of the callers paints roots this way).</param>
		/// <param name="chartStatus">The EChartStatus of the procedure.</param>
		public Paint3dRecord(short toothNumber, short paintType, short surfaceMask, short baseSurfData, short rootSurfData, short chartStatus)
		{
			m_chartStatus = (EChartStatus)chartStatus;
			if (toothNumber >= 1 && toothNumber <= 52 && paintType != 0)
			{
				if (surfaceMask >= SURFACE_CODE)
					AddSurfaceCode((EPaint2DSurfMaskFlags)surfaceMask);
				else if (surfaceMask == 0)
					m_regions.Add(new Rectangle(0, 0, TEXTURE_SIZE, TEXTURE_SIZE));
				else
					AddSurfaces((EPaint2DSurfMaskFlags)surfaceMask);
				if (baseSurfData != 0 && baseSurfData < SURFACE_CODE)
					AddSurfaces((EPaint2DSurfMaskFlags)baseSurfData);
			}
		}

		/// <summary>True when the record paints at least one region of the tooth.</summary>
		public bool Success
		{
			get { return m_regions.Count > 0; }
		}

		/// <summary>The texture regions that this record paints.</summary>
		public IList<Rectangle> Regions
		{
			get { return m_regions; }
		}

		/// <summary>The colour of the chart status, as the chart's appearance sets it.</summary>
		public Color PaintColor
		{
			get
			{
				switch (m_chartStatus)
				{
					case EChartStatus.Existing:
						return ChartAppearance.ExistingWorkColor;
					case EChartStatus.ExistingOther:
						return ChartAppearance.ExistingOtherWorkColor;
					case EChartStatus.TreatmentPlanA:
					case EChartStatus.TreatmentPlanB:
					case EChartStatus.TreatmentPlanC:
						return ChartAppearance.TreatmentPlanColor;
					case EChartStatus.Condition:
						return ChartAppearance.ConditionColor;
					default:
						return ChartAppearance.CompletedWorkColor;
				}
			}
		}

		private void AddSurfaces(EPaint2DSurfMaskFlags mask)
		{
			if ((mask & EPaint2DSurfMaskFlags.OcculsalMask) != 0)
				m_regions.Add(Rectangle.FromLTRB(EDGE, EDGE, TEXTURE_SIZE - EDGE, TEXTURE_SIZE - EDGE));
			if ((mask & EPaint2DSurfMaskFlags.MesialMask) != 0)
				m_regions.Add(Rectangle.FromLTRB(0, 0, EDGE, TEXTURE_SIZE));
			if ((mask & EPaint2DSurfMaskFlags.DistalMask) != 0)
				m_regions.Add(Rectangle.FromLTRB(TEXTURE_SIZE - EDGE, 0, TEXTURE_SIZE, TEXTURE_SIZE));
			if ((mask & EPaint2DSurfMaskFlags.LingualMask) != 0)
				m_regions.Add(Rectangle.FromLTRB(0, 0, TEXTURE_SIZE, EDGE));
			if ((mask & EPaint2DSurfMaskFlags.BuccalMask) != 0)
				m_regions.Add(Rectangle.FromLTRB(0, TEXTURE_SIZE - EDGE, TEXTURE_SIZE, TEXTURE_SIZE));
			if ((mask & EPaint2DSurfMaskFlags.ClassFiveMask) != 0)
				m_regions.Add(Rectangle.FromLTRB(0, CLASS5_EDGE, TEXTURE_SIZE, TEXTURE_SIZE));
			if ((mask & EPaint2DSurfMaskFlags.INLAY) != 0)
				m_regions.Add(Rectangle.FromLTRB(EDGE + 8, EDGE + 8, TEXTURE_SIZE - EDGE - 8, TEXTURE_SIZE - EDGE - 8));
		}

		private void AddSurfaceCode(EPaint2DSurfMaskFlags code)
		{
			switch (code)
			{
				case EPaint2DSurfMaskFlags.LabialSurface:
				case EPaint2DSurfMaskFlags.FacialSurface:
					AddSurfaces(EPaint2DSurfMaskFlags.BuccalMask);
					break;
				case EPaint2DSurfMaskFlags.LingualSurface:
					AddSurfaces(EPaint2DSurfMaskFlags.LingualMask);
					break;
				case EPaint2DSurfMaskFlags.DistalSurface:
					AddSurfaces(EPaint2DSurfMaskFlags.DistalMask);
					break;
				case EPaint2DSurfMaskFlags.MesialSurface:
					AddSurfaces(EPaint2DSurfMaskFlags.MesialMask);
					break;
				case EPaint2DSurfMaskFlags.OcclusalSurface:
					AddSurfaces(EPaint2DSurfMaskFlags.OcculsalMask);
					break;
				case EPaint2DSurfMaskFlags.DistoLingualSurface:
					m_regions.Add(Rectangle.FromLTRB(TEXTURE_SIZE - EDGE, 0, TEXTURE_SIZE, EDGE));
					break;
				case EPaint2DSurfMaskFlags.MesiaLingualSurface:
					m_regions.Add(Rectangle.FromLTRB(0, 0, EDGE, EDGE));
					break;
				case EPaint2DSurfMaskFlags.DistoLabialSurface:
					m_regions.Add(Rectangle.FromLTRB(TEXTURE_SIZE - EDGE, TEXTURE_SIZE - EDGE, TEXTURE_SIZE, TEXTURE_SIZE));
					break;
				case EPaint2DSurfMaskFlags.MesioLabialSurface:
					m_regions.Add(Rectangle.FromLTRB(0, TEXTURE_SIZE - EDGE, EDGE, TEXTURE_SIZE));
					break;
			}
		}
	}
}
