using System;

namespace Rallato.Common.Mouth
{
	/// <summary>
	/// The surfaces of a 2D paint record (PaintX.SurfacesBitMask): the five surface bits and class
	/// five combine; a restored surface's drawing is stored under its own code.
	/// </summary>
	[Flags]
	public enum EPaint2DSurfMaskFlags : short
	{
		NoSurfaceMask = 0,
		MesialMask = 0x01,
		OcculsalMask = 0x02,
		DistalMask = 0x04,
		LingualMask = 0x08,
		BuccalMask = 0x10,
		ClassFiveMask = 0x20,

		LabialSurface = 0x100,
		LingualSurface = 0x101,
		DistalSurface = 0x102,
		MesialSurface = 0x103,
		OcclusalSurface = 0x104,
		DistoLingualSurface = 0x105,
		MesiaLingualSurface = 0x106,
		DistoLabialSurface = 0x107,
		MesioLabialSurface = 0x108,
		FacialSurface = 0x109,
		// The 3D chart engine's (270) inlay bit of a five-surface restoration.
		INLAY = 0x40,
	}

	/// <summary>
	/// The paint categories of 2D paint records (PaintX.PaintCategoryId) that several paint types
	/// share; every other paint type is its own category.
	/// </summary>
	public enum EPaint2DPaintTypeFlags : short
	{
		FilledSurface = 100,
		PolygonSurface = 101,
		ShadedMask = 102,
		OutlineMask = 103,
		ClassFive = 104,
		ConditionPaint = 105,
	}
}
