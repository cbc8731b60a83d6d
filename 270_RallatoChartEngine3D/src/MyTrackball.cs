/*
 * Turns mouse input on a Windows Forms control into a rotation quaternion and an accumulated
 * translation matrix. The constructor attaches to the control's mouse events. A right-button drag
 * maps the cursor onto a unit sphere and rotates relative to the orientation captured at
 * button-down. A left-button drag multiplies translation steps into TranslationMatrix. SetWindow
 * must run before mouse input, since the handlers divide by the width, height and radius it sets.
 * CalcRotation is separate from the events and uses the constructor's radius.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;

namespace Rallato.Chart.Engine3D
{
	public class MyTrackball
	{
		Vector3 m_axis;
		float m_angle;
		Vector3 point1, point2;
        Quaternion m_quat;
        readonly float m_TballRadius;
		readonly int m_winWidth;
		readonly int m_winHeight;

		int internalWidth, internalHeight;
		float internalradius;
		/// <summary>
		/// Fixed at 1, so a drag across the full width yields a delta of 1 before the factor of 10.
		/// </summary>
		readonly float internalradiusTranslation;
		Quaternion internaldownQuat, internalnowQuat;
		public Matrix internaltranslationMatrix;
		Matrix internaltranslationDelta;
		bool internaldragging;
		Vector3 internalvectorDown;

		int saveMouseX, saveMouseY;
		readonly Control m_parent;
		const float SQ_ROOT2 = (float)1.4142135;
		const float SQ_ROOT2_DIV2 = (float)0.70710677;

        public Matrix TranslationMatrix {
			get { return internaltranslationMatrix; }
		}

        public bool TurnOnMoveZ { get; set; } = false;

        //Contructor: create the initial trackball
        public MyTrackball(float radius, int width, int height, Control cntrl)
		{
			m_axis = new Vector3((float)0.0, (float)0.0, (float)0.0);
			m_angle = (float)0.0;
			point1 = new Vector3((float)0.0, (float)0.0, (float)0.0);
			point2 = new Vector3((float)0.0, (float)0.0, (float)0.0);
			m_quat = new Quaternion((float)0, (float)0, (float)0, (float)1);
			m_TballRadius = radius;
			m_winWidth = width;
			m_winHeight = height;
			internalnowQuat = Quaternion.Identity;
			internaltranslationMatrix = Matrix.Identity;
			internaltranslationDelta = Matrix.Identity;
			internaldragging = false;
			internalradiusTranslation = 1;
			m_parent = cntrl;
            cntrl.MouseDown += OnContainerMouseDown;
            cntrl.MouseUp += OnContainerMouseUp;
            cntrl.MouseMove += OnContainerMouseMove;
		}
	
		public void SetWindow(int width, int height, float radius)
		{
			internalWidth  = width;	
			internalHeight = height;
			internalradius = radius;
		}

		/// <summary>
		/// X is negated. Example with width 200, height 100, radius 1 and pixel (150,50): x = −0.5,
		/// y = 0, z = √0.75 ≈ 0.866. Points outside the unit circle are pulled onto its rim with z
		/// = 0.
		/// </summary>
		private Vector3 ScreenToVector(int xpos, int ypos)
		{
			float x =  - (xpos - internalWidth/2) / (internalradius*internalWidth/2);
			float y =  (ypos - internalHeight/2) / (internalradius*internalHeight/2);
			float z = 0.0f;
			float mag = x * x + y * y;


			if (mag > 1.0f)
			{
				float scale = 1.0f / (float)Math.Sqrt(mag);
				x *= scale;
				y *= scale;
			}
			else
				z = (float)Math.Sqrt(1.0f - mag);

			return new Vector3(x,y,z);
		}

        /// <summary>
        /// The position is saved for every button so the first translation delta starts at the
        /// press point.
        /// </summary>
        private void OnContainerMouseDown(object sender, MouseEventArgs e)
        {
            saveMouseX = e.X;
            saveMouseY = e.Y;

            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                internaldragging = true;
                internalvectorDown = ScreenToVector(e.X, e.Y);
                internaldownQuat = internalnowQuat;
            }
        }

		private void OnContainerMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
			{
				internaldragging = false;
			}
		}

        private void OnContainerMouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				if (internaldragging)
				{
					// Rotation is rebuilt from the button-down snapshot on each move, not chained
					// per event.
					Vector3 vectorNow = ScreenToVector(e.X, e.Y);
                    Quaternion quat = GraphicsUtility.D3DXQuaternionAxisToAxis(internalvectorDown, vectorNow);
                    internalnowQuat = internaldownQuat;
                    internalnowQuat = Quaternion.Multiply(internalnowQuat, quat);
                }
                // Set even when no drag was active, so later right-button moves rotate against the
                // last stored down vector.
                internaldragging = true;

			}
            
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle)
            {
                // These are the cursor step since the last left or middle event, normalized by
                // window size. Moving from x 100 to 120 at width 400 gives −0.05, so X moves +0.5.
                // The middle button only refreshes the saved position.
                float deltaX = (saveMouseX - e.X) * internalradiusTranslation / internalWidth;
                float deltaY = (saveMouseY - e.Y) * internalradiusTranslation / internalHeight;
                if (TurnOnMoveZ && e.Button == MouseButtons.Left)
                {
                   // A negative e.Y means the cursor is above the control; the Z sign flips there.
                   if (e.Y < 0)
                   {
                       internaltranslationDelta = Matrix.Translation(0.0f, 0.0f, 10 * -deltaY);
                       internaltranslationMatrix = Matrix.Multiply(internaltranslationMatrix, internaltranslationDelta);

                   }
                   else
                   {
                       internaltranslationDelta = Matrix.Translation(0.0f, 0.0f, 10*deltaY);
                       internaltranslationMatrix = Matrix.Multiply(internaltranslationMatrix, internaltranslationDelta);
                                              
                   }

                }
                else if (e.Button == MouseButtons.Left)
                {
                    internaltranslationDelta = Matrix.Translation(-10 * deltaX, 10 * deltaY, 0.0f);
                    internaltranslationMatrix = Matrix.Multiply(internaltranslationMatrix, internaltranslationDelta);
                }
                saveMouseX = e.X;
                saveMouseY = e.Y;
            }

        }
    
		/// <summary>
		/// Points are relative to the trackball centre at the origin. The angle is
		/// 2·asin(chord/2r), so r = 1 and chord = 1 give ≈1.047 rad. The axis is the cross product
		/// of the two sphere points.
		/// </summary>
		public void CalcRotation(Point p1, Point p2, ref Quaternion q)
		{
			float zDepth = 0;
					
			point1.X = p1.X;
			point1.Y = p1.Y;
		
			CalcZonSphere(p1, ref zDepth);
			point1.Z = zDepth;

			point2.X = p2.X;
			point2.Y = p2.Y;
		
			CalcZonSphere(p2, ref zDepth);
			point2.Z = zDepth;
		
			Vector3 t = point1 - point2;

			/**
			* We have the 2 points in 3D, use this information
			* to calculate the axis of rotation, the orthogonal
			* vector off at a right angle from these 2 points
			*/
		
			m_angle = (float)Math.Sqrt(t.X*t.X + t.Y*t.Y + t.Z*t.Z);
			float tt = m_angle / (2.0f * m_TballRadius);
		
			if (tt > 1.0)
				tt = 1.0f;
			else if (tt < -1.0)
				tt = -1.0f;
		
			m_angle = 2.0f * (float)Math.Asin(tt);

			m_axis = Vector3.Cross(point1, point2);
		
			q = Quaternion.RotationAxis(m_axis, m_angle);
		}
	
		/// <summary>
		/// Uses a sphere inside r/√2 and the hyperbola r²/(2d) beyond it, which meet at r/√2. With
		/// r = 2 and d = 1, z = √3 ≈ 1.732 before negation.
		/// </summary>
		private void CalcZonSphere(Point p, ref float z)
		{
			//Find the distance to the center of the trackball
			float d = (float)Math.Sqrt(p.X * p.X + p.Y * p.Y);

			if (d < m_TballRadius * SQ_ROOT2_DIV2)
			{
				//z is within the sphere
				z = (float)Math.Sqrt(m_TballRadius * m_TballRadius - d * d);
			}
			else
			{
				float t = m_TballRadius/SQ_ROOT2;
				z = t * t / d;				
			}
			z = -z;
		}
	}	
}
