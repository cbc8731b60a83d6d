using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Rallato.Shared;
using Rallato.Shared.Nondb;

namespace Rallato.Chart.Engine2D
{

	/// <summary>
	/// Enumeration for the pens that are available for use.
	/// </summary>
	public enum TreatmentPenType
	{
		Thick,
		Thin
	}

	/// <summary>
	/// Available fill types for brushes, used in tooth treatment.
	/// </summary>
	public enum TreatmentFillType
	{
		Solid = 0, 
		Hatched, 
		Dotted, 
		Outlined,
		SolidTranslucent,
		None
	}

	/// <summary>
	/// This object holds all the drawing brushes and pens.
	/// </summary>
	internal class TreatmentDrawingTools: IDisposable
	{
		/// <summary>
		/// There are five slots, one for each fill type except None, which has no brush.
		/// </summary>
		private readonly Brush[] m_Brushes = new Brush[5];
		/// <summary>
		/// The slots are indexed by the TreatmentPenType value.
		/// </summary>
		private readonly Pen[] m_Pens = new Pen[2];

		/// <summary>
		/// Constructs a TreatmentDrawingToolbox dependent on a treatment color.
		/// </summary>
		/// <param name="DrawColor">Color to use on the tools.</param>
		public TreatmentDrawingTools(Color DrawColor)
		{
			CreateBrushes(DrawColor);
			CreatePens(DrawColor);
		}

		private void CreateBrushes(Color DrawColor)
		{
			// The slots are indexed by the enum's integer value, so the enum order must match
			// these arrays.
			m_Brushes[((int)(TreatmentFillType.Hatched))] = new HatchBrush(HatchStyle.BackwardDiagonal, DrawColor, Color.White); //Hatched
			m_Brushes[((int)(TreatmentFillType.Dotted))] = new HatchBrush(HatchStyle.DottedDiamond, DrawColor, Color.White); //Dotted
			m_Brushes[((int)(TreatmentFillType.Solid))] = new SolidBrush(DrawColor);
			m_Brushes[((int)(TreatmentFillType.Outlined))] = new SolidBrush(Color.White);
			// The app setting is used as the alpha channel and defaults to 50. A value above 255
			// would make FromArgb throw.
			m_Brushes[((int)(TreatmentFillType.SolidTranslucent))] = new SolidBrush(Color.FromArgb((int)RegFuncs.GetAppSettingsInt("Chart", "TransparencyValue", 50u),DrawColor));
		}

		private void CreatePens(Color DrawColor)
		{
			m_Pens[((int)(TreatmentPenType.Thick))] = new Pen(DrawColor, 3f); //Thick
			// Inset keeps the 3-unit stroke inside the outline of closed shapes.
			m_Pens[((int)(TreatmentPenType.Thick))].Alignment = PenAlignment.Inset;
			m_Pens[((int)(TreatmentPenType.Thin))] = new Pen(DrawColor, 1f); //Thin
			m_Pens[((int)(TreatmentPenType.Thin))].Alignment =  PenAlignment.Inset;
		}

		/// <summary>
		/// Changes the hatched and dotted brushes and pens if the color has been changed, e.g. When a pucker has been
		///		cancelled.
		/// </summary>
		/// <param name="newColor">Newly selected color.</param>
		public void ChangeColor(Color newColor)
		{
			// The old brushes and pens are replaced without being disposed. Callers holding a
			// previous GetPen or GetBrush result still have the old objects.
			CreateBrushes(newColor);
			CreatePens(newColor);
		}

		/// <summary>
		/// The accessor method for getting brushes out of storage.
		/// </summary>
		/// <param name="BrushType">The requested BrushType as defined by the TreatmentBrushTypes enumeration.</param>
		/// <returns>Returns the appropriate brush.</returns>
		public Brush GetBrush(TreatmentFillType BrushType)
		{
			// None maps to no brush. Callers must handle null, and it must not be used as an array
			// index.
			if(BrushType == TreatmentFillType.None)
            {
				return null;
            }
			else
            {
				return m_Brushes[((int)(BrushType))];
            }
		}
	
		/// <summary>
		/// The accessor method for getting pens out of storage.
		/// </summary>
		/// <param name="PenType">The requested PenType as defined by the TreatmentPenType enumeration.</param>
		/// <returns>Returns the appropriate type.</returns>
		public Pen GetPen(TreatmentPenType PenType)
		{
			// Any value outside the two defined pen types throws IndexOutOfRangeException.
			return m_Pens[((int)(PenType))];
		}

		/// <summary>
		/// Destroys all brushes that we have stored.
		/// </summary>
		private void DestroyBrushes()
		{			
			// If called twice, the null slots from the first call make the cast and Dispose throw.
			for(int i = 0; i < m_Brushes.Length; i++)
			{
				((Brush)(m_Brushes[i])).Dispose();
				m_Brushes[i] = null;
			}
		}

		/// <summary>
		/// Destroys all pens that we have stored.
		/// </summary>
		private void DestroyPens()
		{
			for(int i = 0; i < m_Pens.Length; i++)
			{
				((Pen)(m_Pens[i])).Dispose();
				m_Pens[i] = null;
			}
		}

		/// <summary>
		/// Destroys any GDI objects that we have created.
		/// </summary>
		public void Dispose()
		{
			DestroyBrushes();
			DestroyPens();
		}

	}
}
