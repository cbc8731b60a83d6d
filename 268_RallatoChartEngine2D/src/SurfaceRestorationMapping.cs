/*
 * Pairs each surface restoration flag with the 2D paint surface mask flag of the same name, so
 * restoration data can be turned into the masks used for painting. The static constructor builds
 * the ten pairs once, before the class is first used, and GetMappings hands out that one shared
 * list.
 */
using System.Collections.Generic;

using Rallato.Common.Progress;
using Rallato.Common.Mouth;

namespace Rallato.Chart.Engine2D
{
	/// <summary>
	/// One pair in the table; the fields are public and writable, so a caller holding an element
	/// can change the shared mapping for everyone.
	/// </summary>
	internal class SurfaceRestorationMappingElement
	{
		public ESurfaceRestorationFlags _SRFlag;
		public EPaint2DSurfMaskFlags _PaintSurfMaskFlag;

		public SurfaceRestorationMappingElement(ESurfaceRestorationFlags SRFlag, EPaint2DSurfMaskFlags PaintSurfMaskFlag)
		{
			_SRFlag = SRFlag;
			_PaintSurfMaskFlag = PaintSurfMaskFlag;
		}
	}

	internal class SurfaceRestorationMapping
	{
		static List<SurfaceRestorationMappingElement> _Mappings;

		static SurfaceRestorationMapping()
		{
			_Mappings = new List<SurfaceRestorationMappingElement>();
			_Mappings.Add(new SurfaceRestorationMappingElement(ESurfaceRestorationFlags.LabialSurface, EPaint2DSurfMaskFlags.LabialSurface));
			_Mappings.Add(new SurfaceRestorationMappingElement(ESurfaceRestorationFlags.LingualSurface, EPaint2DSurfMaskFlags.LingualSurface));
			_Mappings.Add(new SurfaceRestorationMappingElement(ESurfaceRestorationFlags.DistalSurface, EPaint2DSurfMaskFlags.DistalSurface));
			_Mappings.Add(new SurfaceRestorationMappingElement(ESurfaceRestorationFlags.MesialSurface, EPaint2DSurfMaskFlags.MesialSurface));
			_Mappings.Add(new SurfaceRestorationMappingElement(ESurfaceRestorationFlags.OcclusalSurface, EPaint2DSurfMaskFlags.OcclusalSurface));
			_Mappings.Add(new SurfaceRestorationMappingElement(ESurfaceRestorationFlags.DistoLingualSurface, EPaint2DSurfMaskFlags.DistoLingualSurface));
			_Mappings.Add(new SurfaceRestorationMappingElement(ESurfaceRestorationFlags.MesiaLingualSurface, EPaint2DSurfMaskFlags.MesiaLingualSurface));
			_Mappings.Add(new SurfaceRestorationMappingElement(ESurfaceRestorationFlags.DistoLabialSurface, EPaint2DSurfMaskFlags.DistoLabialSurface));
			_Mappings.Add(new SurfaceRestorationMappingElement(ESurfaceRestorationFlags.MesioLabialSurface, EPaint2DSurfMaskFlags.MesioLabialSurface));
			_Mappings.Add(new SurfaceRestorationMappingElement(ESurfaceRestorationFlags.FacialSurface, EPaint2DSurfMaskFlags.FacialSurface));
		}

		/// <summary>
		/// Returns the list itself, not a copy, so adding, removing or reordering entries affects
		/// every later caller.
		/// </summary>
		public static List<SurfaceRestorationMappingElement> GetMappings()
		{
			return _Mappings;
		}
	}
}
