/*
 * Callback reporting a generated report's identifier and whether generation failed.
 */
using System;

namespace Rallato.Common.Reports
{
	public delegate void GenerationCompleteDelete(String generatedReportIdentifer, bool generationFailed);
}
