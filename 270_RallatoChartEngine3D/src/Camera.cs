/*
 * Keeps a Direct3D camera as an eye position, a target and an up vector, from which View and
 * Projection build left-handed matrices on each read. Two ways of moving share that state.
 * Move_Camera and Rotate_View slide and turn the eye in the XZ plane. Rotate and Zoom keep orbit
 * angles and a Radius, then call UpdatePosition to put the eye on a sphere around the target.
 * SetupCamera resets to the default pose and writes both matrices into a device's transform.
 */
using System;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;

namespace Rallato.Chart.Engine3D
{
    public class Camera
    {
        /// <summary>
        /// Distance along -Z of the default eye from the origin target; Radius starts at the same
        /// 36.5, so orbiting begins at the default distance.
        /// </summary>
        private const float CAMERA_Z = -36.5f;
        private readonly float m_behindLookAt = 36.5f;

        private Matrix m_projMatrix;
        public Matrix m_viewMatrix;
        public Matrix m_rotateEyeAxis;
        public Matrix m_rotateRightAxis;
        public Matrix m_rotateUpAxis;

        private Microsoft.DirectX.Vector3 m_vectorRight = new Vector3(1.0f, 0.0f, 0.0f);
        private Microsoft.DirectX.Vector3 m_vectorEyePos = new Vector3(0.0f, 0.0f, CAMERA_Z);
        private Microsoft.DirectX.Vector3 m_LookAtVector = new Vector3();
        private Microsoft.DirectX.Vector3 m_upVector = new Vector3(0.0f, 1.0f, 0.0f);

        public int Width { set; get;}
        public int Height { set; get; }

        public float CameraZ => CAMERA_Z;
        public float BehindLookat => m_behindLookAt;
        public float Radius { get; private set; } =36.5f;

        /// <summary>
        /// Orbit angles in radians: horizontal around the Y axis, and vertical above or below the
        /// XZ plane; UpdatePosition wraps each into 0 to 2π.
        /// </summary>
        private float m_hRotation = 0;
        private float m_vRotation = 0;

        public float FieldofView { get; set; } = (float)Math.PI / 4;
        public float FarPlane  { get; set; } = 1000.0f;
        private float m_NearPlane = 1.0f;

        public Matrix m_combinedRotate;

        public Vector3 Position => m_vectorEyePos;

        public Matrix World => Matrix.Identity;

        /// <summary>
        /// Recomputed on every read from the current eye, target and up vector, unlike ViewMatrix,
        /// which only returns what was last assigned to it.
        /// </summary>
        public Matrix View => Matrix.LookAtLH(m_vectorEyePos, m_LookAtVector, m_upVector);

        public Matrix Projection => Matrix.PerspectiveFovLH(FieldofView, AspectRatio, m_NearPlane, FarPlane);

        private Attitude m_Attitude;


        /// <summary>
        /// AspectRatio stays 0 here until it is set directly or through SetupCamera.
        /// </summary>
        public Camera()
        {
            m_vectorEyePos = new Vector3(0, 0, CAMERA_Z);
            m_LookAtVector = new Vector3(0, 0, 0);
            m_upVector = new Vector3(0, 1, 0);
            m_vectorRight = new Vector3(1, 0, 0);
        }

        public Camera(int width, int height)
        {
            Width = width;
            Height = height;
            // Example: 800 by 600 gives 1.333; a height of 0 gives an infinite or NaN ratio, since
            // this is float division.
            AspectRatio = ((float)width) / ((float)height);
            m_vectorEyePos = new Vector3(0, 0, CAMERA_Z);
            m_LookAtVector = new Vector3(0, 0, 0);
            m_upVector = new Vector3(0, 1, 0);
            m_vectorRight = new Vector3(1, 0, 0);
        }

        public float Heading
        {
            // Converts the stored heading from radians to degrees, so π/2 reads as 90.
            get { return (float)(m_Attitude.Heading *180 / (Math.PI)); }
        }

        public float Pitch
        {
            get { return (float)(m_Attitude.Pitch * 180 / (Math.PI)); }
        }

        public float AspectRatio { get; set; }

        public float NearPlane
        {
            get => m_NearPlane;
            set => m_NearPlane = value;
        }

        public float CameraPos
        {
            get { return m_vectorEyePos.Z; }
            // Only the Z of the eye changes; the target stays where it is.
            set { m_vectorEyePos.Z = value; }
        }

        public Matrix ProjectionMatrix
        {
            get { return m_projMatrix; }
            set { m_projMatrix = value; }
        }
        public Vector3 CameraPosition
        {
            get { return m_vectorEyePos; }
            set { m_vectorEyePos = value; }
        }
        public Vector3 LookAtVect
        {
            get { return m_LookAtVector; }
            set { m_LookAtVector = value; }
        }
        public Vector3 UpVect
        {
            get { return m_upVector; }
            set { m_upVector = value; }
        }

        public Vector3 RightVect
        {
            get { return m_vectorRight; }
            set { m_vectorRight = value; }
        }
        public Matrix ViewMatrix
        {
            get { return m_viewMatrix; }
            set { m_viewMatrix = value; }
        }
        public void changeHeading(float increment)
        {

            m_Attitude.Heading += increment;
            
        }
        /// <summary>
        /// Orbit angles, Radius and the near and far planes are left as they are, so a later Rotate
        /// or Zoom moves the eye back onto its orbit.
        /// </summary>
        public void SetCameraDefault()
        {
            m_vectorEyePos.X = 0;
            m_vectorEyePos.Y = 0;
            m_vectorEyePos.Z = CAMERA_Z;
            m_vectorRight = new Vector3(1, 0, 0);
            m_LookAtVector = new Vector3(0, 0, 0);
            m_upVector = new Vector3(0, 1, 0);
            FieldofView = (float)Math.PI / 4;

        }

        /// <summary>
        /// Moves eye and target together along the view direction, in X and Z only, so height is
        /// kept. The step is speed times the full eye-to-target offset, not a unit vector: from the
        /// default pose, speed 0.1 moves both 3.65 forward in Z.
        /// </summary>
        public void Move_Camera(float speed)
        {
            Vector3 tempVector = m_LookAtVector - m_vectorEyePos;
            m_vectorEyePos.X += (tempVector.X * speed);
            m_vectorEyePos.Z += (tempVector.Z * speed);
            m_LookAtVector.X += (tempVector.X * speed);
            m_LookAtVector.Z += (tempVector.Z * speed);
        }

        /// <summary>
        /// Turns the target around the eye in the XZ plane by speed radians, keeping their
        /// distance. Both new coordinates come from the offset saved before either is written.
        /// Example: offset (0,0,36.5) and speed π/2 put the target 36.5 along -X from the eye, at
        /// the eye's Z.
        /// </summary>
        public void Rotate_View(float speed)
        {
            Vector3 tempVector = m_LookAtVector - m_vectorEyePos;


            m_LookAtVector.Z = (float)(m_vectorEyePos.Z + Math.Sin((double)speed) * tempVector.X + Math.Cos((double)speed) * tempVector.Z);
            m_LookAtVector.X = (float)(m_vectorEyePos.X + Math.Cos((double)speed) * tempVector.X - Math.Sin((double)speed) * tempVector.Z);
        }

        /// <summary>
        /// The device gets the projection first, then the view built from the reset pose.
        /// </summary>
        public void SetupCamera(ref Device device, float aspectRatio)
        {
            SetCameraDefault();
            this.AspectRatio = aspectRatio;
            device.Transform.Projection = Matrix.PerspectiveFovLH(FieldofView, AspectRatio, m_NearPlane, FarPlane);

            device.Transform.View = Matrix.LookAtLH(m_vectorEyePos, m_LookAtVector, m_upVector);
        }

        public void Rotate(float h, float v)
        {
            m_hRotation += h;
            m_vRotation += v;

            UpdatePosition();
        }

        public void Zoom(float dist)
        {
            // Radius is floored at 0.01 so the eye never reaches the target, where LookAtLH would
            // have no view direction.
            Radius += dist;

            if (Radius < .01f) { Radius = .01f;  }

            UpdatePosition();
        }

        /// <summary>
        /// Only the target moves; the eye keeps its old place until UpdatePosition runs.
        /// </summary>
        public void SetTarget(Vector3 newTarget)
        {
            m_LookAtVector = newTarget;
        }

        /// <summary>
        /// Unlike Zoom, no floor is applied, and the eye does not move until the next
        /// UpdatePosition.
        /// </summary>
        public void SetRadius(float newRadius)
        {
            Radius = newRadius;
        }

        public void UpdatePosition()
        {
            // Spherical coordinates relative to the target, using the angles before wrapping; sine
            // and cosine are periodic, so wrapping afterwards changes nothing. Example: Radius
            // 36.5 with h = 3π/2 and v = 0 gives (0, 0, -36.5), the default offset; h = 0 gives
            // (36.5, 0, 0).
            m_vectorEyePos.X = (float)(Radius * Math.Cos(m_vRotation) * Math.Cos(m_hRotation));
            m_vectorEyePos.Y = (float)(Radius * Math.Sin(m_vRotation)) ;
            m_vectorEyePos.Z = (float)(Radius * Math.Cos(m_vRotation) * Math.Sin(m_hRotation)) ;


            //lock h between 0-2Pi
            m_hRotation = (m_hRotation > (float)(Math.PI * 2)) ? m_hRotation - (float)(Math.PI * 2) : m_hRotation;
            // Only one 2π is added or removed per call, which keeps the angle in range while each
            // step is smaller than 2π.
            m_hRotation = (m_hRotation < 0) ? m_hRotation + (float)(Math.PI * 2) : m_hRotation;

            //lock v between 0-2Pi
            m_vRotation = (m_vRotation > (float)(Math.PI * 2)) ? m_vRotation - (float)(Math.PI * 2) : m_vRotation;
            m_vRotation = (m_vRotation < 0) ? m_vRotation + (float)(Math.PI * 2) : m_vRotation;

            //Flip the up vector while the camera is past either pole.
            m_upVector = (m_vRotation > Math.PI / 2 && m_vRotation < (3 * Math.PI / 2.0)) ? new Vector3(0.0f, -1.0f, 0.0f) : new Vector3(0.0f, 1.0f, 0.0f);

            //Position Camera.
            m_vectorEyePos = m_vectorEyePos + m_LookAtVector;
        }
    }
}
