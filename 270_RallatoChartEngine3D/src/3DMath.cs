/*
 * Provides 4×4 determinant and adjugate-based inversion over jagged float arrays, a wrapper for
 * rectangular arrays, and a point transform for DirectX matrices. Inversion writes the input's
 * adjugate into the output, then divides each output entry by the input's determinant. The
 * determinant is expanded by cofactors through the 3×3 and 2×2 helpers.
 */
using System;
using Microsoft.DirectX;

namespace Rallato.Chart.Engine3D
{
	/// <summary>
	/// Stores rows as element[row][column]; the constructor allocates sixteen zeroed cells.
	/// </summary>
	internal class matrix4
	{
		public float[][] element;

		private matrix4()
		{
			element = new float[4][];
			for(int i=0;i<4;i++)
			{
				element[i] = new float[4];
			}
		}
	}
	public class matrix
	{
		private readonly int m_columns;

		internal float[][] Array { get; }

		internal int Width { get { return m_columns; } }

		internal int Height { get; }

		/// <summary>
		/// Leaves Array null and both dimensions zero.
		/// </summary>
		public matrix() {}

		/// <summary>
		/// The column count comes from the first row, so a null or empty data throws before the
		/// check runs; a ragged row raises ArgumentException. data is kept by reference, not
		/// copied.
		/// </summary>
		public matrix(float[][] data)
		{
			Height = data.Length;
			m_columns = data[0].Length;
			for (int k = 0 ; k < Height ; k++)
			{
				if(data[k].Length != m_columns) 
				{
					throw new System.ArgumentException();
				}
			}
			this.Array = data;
		}
		/// <summary>
		/// inMat and outMat must be different instances, because the determinant is read from inMat
		/// after adjoint has overwritten outMat. A zero determinant gives infinities or NaN, not an
		/// exception.
		/// </summary>
		void inverse( matrix4 inMat, matrix4 outMat)
		{
			adjoint(inMat,outMat);
			int i,j;
			
			float det = detFourXFour(inMat);
			for(i=0;i<4;i++)
			{
				for(j=0;j<4;j++)
				{
					outMat.element[i][j] = outMat.element[i][j]/det;
				}
			}
		}
		/// <summary>
		/// outMat[i][j] receives the cofactor of inMat[j][i], the transposed cofactor matrix, with
		/// sign (-1)^(i+j). All sixteen inputs are copied to locals before any write. Locals are
		/// named by column letter and row number, and each det3x3 call passes its three columns in
		/// order.
		/// </summary>
		void adjoint( matrix4 inMat, matrix4 outMat)
		{
			float ColARow1 = inMat.element[0][0];
			float ColBRow1 = inMat.element[0][1];
			float ColCRow1 = inMat.element[0][2];
			float ColDRow1 = inMat.element[0][3];

			float ColARow2 = inMat.element[1][0];
			float ColBRow2 = inMat.element[1][1];
			float ColCRow2 = inMat.element[1][2];
			float ColDRow2 = inMat.element[1][3];

			float ColARow3 = inMat.element[2][0];
			float ColBRow3 = inMat.element[2][1];
			float ColCRow3 = inMat.element[2][2];
			float ColDRow3 = inMat.element[2][3];

			float ColARow4 = inMat.element[3][0];
			float ColBRow4 = inMat.element[3][1];
			float ColCRow4 = inMat.element[3][2];
			float ColDRow4 = inMat.element[3][3];

			outMat.element[0][0] = det3x3(ColBRow2, ColBRow3, ColBRow4, 
				ColCRow2, ColCRow3, ColCRow4, 
				ColDRow2, ColDRow3, ColDRow4);

			outMat.element[1][0] = -det3x3(ColARow2, ColARow3, ColARow4, 
				ColCRow2, ColCRow3, ColCRow4, 
				ColDRow2, ColDRow3, ColDRow4);

			outMat.element[2][0] = det3x3(ColARow2, ColARow3, ColARow4, 
				ColBRow2, ColBRow3, ColBRow4, 
				ColDRow2, ColDRow3, ColDRow4);

			outMat.element[3][0] = -det3x3(ColARow2, ColARow3, ColARow4, 
				ColBRow2, ColBRow3, ColBRow4, 
				ColCRow2, ColCRow3, ColCRow4); 

			outMat.element[0][1] = -det3x3(ColBRow1, ColBRow3, ColBRow4, 
				ColCRow1, ColCRow3, ColCRow4, 
				ColDRow1, ColDRow3, ColDRow4);

			outMat.element[1][1] = det3x3(ColARow1, ColARow3, ColARow4, 
				ColCRow1, ColCRow3, ColCRow4, 
				ColDRow1, ColDRow3, ColDRow4);

			outMat.element[2][1] = -det3x3(ColARow1, ColARow3, ColARow4, 
				ColBRow1, ColBRow3, ColBRow4, 
				ColDRow1, ColDRow3, ColDRow4);

			outMat.element[3][1] = det3x3(ColARow1, ColARow3, ColARow4, 
				ColBRow1, ColBRow3, ColBRow4, 
				ColCRow1, ColCRow3, ColCRow4);        	

			outMat.element[0][2] = det3x3(ColBRow1, ColBRow2, ColBRow4, 
				ColCRow1, ColCRow2, ColCRow4, 
				ColDRow1, ColDRow2, ColDRow4);

			outMat.element[1][2] = -det3x3(ColARow1, ColARow2, ColARow4, 
				ColCRow1, ColCRow2, ColCRow4, 
				ColDRow1, ColDRow2, ColDRow4);

			outMat.element[2][2] = det3x3(ColARow1, ColARow2, ColARow4, 
				ColBRow1, ColBRow2, ColBRow4, 
				ColDRow1, ColDRow2, ColDRow4);

			outMat.element[3][2] = -det3x3(ColARow1, ColARow2, ColARow4, 
				ColBRow1, ColBRow2, ColBRow4, 
				ColCRow1, ColCRow2, ColCRow4); 

			outMat.element[0][3] = -det3x3(ColBRow1, ColBRow2, ColBRow3, 
				ColCRow1, ColCRow2, ColCRow3, 
				ColDRow1, ColDRow2, ColDRow3);

			outMat.element[1][3] = det3x3(ColARow1, ColARow2, ColARow3, 
				ColCRow1, ColCRow2, ColCRow3, 
				ColDRow1, ColDRow2, ColDRow3);

			outMat.element[2][3] = -det3x3(ColARow1, ColARow2, ColARow3, 
				ColBRow1, ColBRow2, ColBRow3, 
				ColDRow1, ColDRow2, ColDRow3);

			outMat.element[3][3] = det3x3(ColARow1, ColARow2, ColARow3, 
				ColBRow1, ColBRow2, ColBRow3, 
				ColCRow1, ColCRow2, ColCRow3); 
		}
		/// <summary>
		/// Expands along the first row with signs +,−,+,−, each entry times the minor of the other
		/// three columns over rows 2–4. For the identity only the first term is nonzero, giving 1.
		/// </summary>
		float detFourXFour(matrix4 m)
		{
			float ColARow1 = m.element[0][0];
			float ColBRow1 = m.element[0][1];
			float ColCRow1 = m.element[0][2];
			float ColDRow1 = m.element[0][3];

			float ColARow2 = m.element[1][0];
			float ColBRow2 = m.element[1][1];
			float ColCRow2 = m.element[1][2];
			float ColDRow2 = m.element[1][3];

			float ColARow3 = m.element[2][0];
			float ColBRow3 = m.element[2][1];
			float ColCRow3 = m.element[2][2];
			float ColDRow3 = m.element[2][3];

			float ColARow4 = m.element[3][0];
			float ColBRow4 = m.element[3][1];
			float ColCRow4 = m.element[3][2];
			float ColDRow4 = m.element[3][3];

			return ColARow1 * det3x3(ColBRow2, ColBRow3, ColBRow4, 
				ColCRow2, ColCRow3, ColCRow4, 
				ColDRow2, ColDRow3, ColDRow4) 
				- ColBRow1 *  det3x3(ColARow2, ColARow3, ColARow4, 
				ColCRow2, ColCRow3, ColCRow4, 
				ColDRow2, ColDRow3, ColDRow4) 
				+ ColCRow1 *  det3x3(ColARow2, ColARow3, ColARow4, 
				ColBRow2, ColBRow3, ColBRow4, 
				ColDRow2, ColDRow3, ColDRow4) 
				- ColDRow1 *  det3x3(ColARow2, ColARow3, ColARow4, 
				ColBRow2, ColBRow3, ColBRow4, 
				ColCRow2, ColCRow3, ColCRow4);
		}
		/// <summary>
		/// Parameters are grouped by column and expanded along row 1. Columns
		/// (1,0,0),(0,2,0),(0,0,3) give 1×det2x2(2,0,0,3) = 6, and the other terms vanish.
		/// </summary>
		float det3x3(float ColARow1, float ColARow2, float ColARow3, 
			float ColBRow1 , float ColBRow2, float ColBRow3, 
			float ColCRow1, float ColCRow2, float ColCRow3) 
		{

			return ColARow1 * det2x2(ColBRow2, ColBRow3, ColCRow2,ColCRow3) 
				- ColBRow1 *  det2x2(ColARow2, ColARow3, ColCRow2,ColCRow3) 
				+ ColCRow1 *  det2x2(ColARow2,ColARow3,ColBRow2,ColBRow3);
		}
		/// <summary>
		/// For example, (1,2,3,4) gives 4 − 6 = −2.
		/// </summary>
		float det2x2( float a,  float b,  float c, float d)
		{

			return a*d - b*c;

		}

		/// <summary>
		/// Treats v3 as the row vector (X,Y,Z,1), so translation comes from M41–M43, and W is not
		/// divided out. With the identity plus M41 = 10, (1,2,3) maps to (11,2,3,1).
		/// </summary>
		public static Vector4 vecMatMult(Vector3 v3, Microsoft.DirectX.Matrix m)
		{
			Vector4 res = new Vector4();
			res.X = v3.X*m.M11+v3.Y*m.M21+v3.Z*m.M31+1.0f*m.M41;
			res.Y = v3.X*m.M12+v3.Y*m.M22+v3.Z*m.M32+1.0f*m.M42;
			res.Z = v3.X*m.M13+v3.Y*m.M23+v3.Z*m.M33+1.0f*m.M43;
			res.W = v3.X*m.M14+v3.Y*m.M24+v3.Z*m.M34+1.0f*m.M44;
			return res;
		}
	}
}
