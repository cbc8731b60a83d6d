using System.Drawing.Drawing2D;

namespace Rallato.Imaging
{
	public class AspectRatio
{
	private int m_maxHeight;
	private int m_maxWidth;
	private int m_newHeight;
	private int m_newWidth;
	private int m_orgHeight;
	private int m_orgWidth;
	/// <summary>
	/// max aspect ratio
	/// </summary>
	private float m_maxAspect;
	/// <summary>
	/// original aspect ratio
	/// </summary>
	private float m_orgAspect;
	/// <summary>
	/// new/original ratio
	/// </summary>
	private float m_newRatio;
	/// <summary>
	/// if image does not fill the places, try to center the image vertically
	/// </summary>
	private bool m_centerVertically;
	
	public AspectRatio( int maxHeight, int maxWidth, int orgHeight, int orgWidth )
	{
		m_maxHeight     = maxHeight;
		m_maxWidth      = maxWidth;
		m_newHeight     = 0;
		m_newWidth      = 0;
		m_orgHeight     = orgHeight;
		m_orgWidth      = orgWidth;
		m_newRatio      = 1;
		m_centerVertically = false;
		FindMaxValues();
	}
	/// <summary>
	/// Calculates the new height and width of the image, to maintain
	/// aspect ratio.
	/// </summary>
	///
	private void FindMaxValues()
	{
		if ((m_maxHeight < 1) || (m_orgHeight < 1) || (m_maxWidth < 1) || (m_orgWidth < 1))
            return;
		
		m_maxAspect     = (float)m_maxWidth / (float)m_maxHeight;
		m_orgAspect     = (float)m_orgWidth / (float)m_orgHeight;
		
		if (m_maxAspect > m_orgAspect)//original is taller
		{
			m_newHeight = m_maxHeight;
			m_newWidth  = (int)(m_maxHeight * m_orgAspect );
			m_newRatio  = (float)m_newHeight / (float)m_orgHeight;
			m_centerVertically = false;
		}
		else if (m_maxAspect < m_orgAspect) //original image is wider
		{
			m_newWidth  = m_maxWidth;
			m_newHeight = (int)(m_maxWidth / m_orgAspect);
			m_newRatio  = (float)m_newHeight / (float)m_orgHeight;
			m_centerVertically = true;
		}
		else // aspect ratio of the two images are equal
		{
			m_newHeight = m_maxHeight;
			m_newWidth = m_maxWidth;
			m_newRatio  = (float)m_newHeight / (float)m_orgHeight;
			m_centerVertically = true;
		}
	}
	
	/// <summary>
	/// ratio of new image to original image
	/// </summary>
	public float NewRatio
	{
		get
		{
			return m_newRatio;
		}
	}
	
	public bool CenterVertically
	{
		get
		{
			return m_centerVertically;
		}
	}
	public int NewHeight
	{
		get
		{
			return m_newHeight;
		}
	}
	public int NewWidth
	{
		get
		{
			return m_newWidth;
		}
	}
}
}
