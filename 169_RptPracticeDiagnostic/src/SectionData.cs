/*
 * Carries the header values of one report section as display strings: its name, active patient
 * base, month and year labels, and previous, current, next and year-to-date figures.
 */
namespace RptPracticeDiagnostic
{
	class SectionData
	{
		public int SectionKey;
		public string SectionName;
		public string ActivePatBase;
		public string MTDstring;
		public string YTDstring;

		public int SectionType; // the ESectionDataType enuimeration

		public string PrevActual;
		public string Actual;
		public string Benchmark;
		public string Variance;

		public string YTDActual;
		public string YTDBenchmark;
		public string YTDVariance;
		public string NextActual;

		/// <summary>
		/// Defaults leave every string empty and both integer fields zero.
		/// </summary>
		public SectionData()
		{
			SectionKey = 0;
			SectionName = string.Empty;
			ActivePatBase = string.Empty;
			MTDstring = string.Empty;
			YTDstring = string.Empty;

			SectionType = 0;

			PrevActual = string.Empty;
			Actual = string.Empty;
			Benchmark = string.Empty;
			Variance = string.Empty;

			YTDActual = string.Empty;
			YTDBenchmark = string.Empty;
			YTDVariance = string.Empty;
			NextActual = string.Empty;
		}
	}
}
