/*
 * Builds a picking ray from a pixel. Create turns the pixel into a view-space direction using the
 * camera's projection scale, then rotates it into world space with the inverted view matrix and
 * takes the camera position from that matrix as the origin. The pixel and viewport size used are
 * kept on the instance.
 */
using System.Drawing;
using Microsoft.DirectX;

namespace Rallato.Chart.Engine3D
{
	public class Ray
	{
		private Vector3		m_origin;
		private Vector3		m_direction;
		private Point		m_coords;

		public Vector3 Origin
		{
			get { return m_origin; }
			set { m_origin = value; }
		}

		public Vector3 Dir
		{
			get { return m_direction; }
			set { m_direction = value; }
		}

		public int Width
		{
			get; set;
		}

		public int Height
		{
			get; set;
		}

		public Point Coords
		{
			get { return m_coords; }
			set { m_coords = value; }
		}

		public Ray()
		{
			m_origin.X=0.0f;
			m_origin.Y=0.0f;
			m_origin.Z=0.0f;
	
			m_direction.X=0.0f;
			m_direction.Y=0.0f;
			m_direction.Z=0.0f;

			Width = 0;
			Height = 0;
		}
		
		public void Create(World world,int x,int y,int Width,int Height)
		{
			this.Width = Width;
			this.Height = Height;
			m_coords.X = x;
			m_coords.Y = y;
			
			// M11 and M22 of the projection are its horizontal and vertical scale factors, so
			// dividing by them undoes the projection for a point at depth 1.
			Matrix proj = world.m_camera.ProjectionMatrix;
			 
			float fa = proj.M11;
			float fb = proj.M22;
			
			float aspect = (float)Width / (float)Height;
			
			Vector3 vPickRayDir;
			// Maps the pixel to -1..1: with Width 800, x 400 gives 0 (straight ahead) and x 800
			// gives 1 before scaling. Y is negated because screen y grows downward.
			vPickRayDir.X =  ((( 2.0f * x) / Width ) - 1) / fa;
			vPickRayDir.Y = -((( 2.0f * y) / Height) - 1) / fb;
			vPickRayDir.Z =  1.0f;
			
			Matrix view = world.m_camera.ViewMatrix;
			view.Invert();

			Matrix m = view;
			
			// A row-vector multiply by the upper 3x3 of the inverse view applies only rotation,
			// and the direction is not normalized.
			m_direction.X  = vPickRayDir.X * m.M11 + vPickRayDir.Y * m.M21 + vPickRayDir.Z * m.M31;
			m_direction.Y  = vPickRayDir.X * m.M12 + vPickRayDir.Y * m.M22 + vPickRayDir.Z * m.M32;
			m_direction.Z  = vPickRayDir.X * m.M13 + vPickRayDir.Y * m.M23 + vPickRayDir.Z * m.M33;
			
			// The translation row of the inverse view is the camera position in world space.
			m_origin.X = m.M41;
			m_origin.Y = m.M42;
			m_origin.Z = m.M43;
		}
	}
}
