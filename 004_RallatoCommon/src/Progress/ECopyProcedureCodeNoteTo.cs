/*
 * Choices for copying a procedure code's note, stored as a short.
 */
namespace Rallato.Common.Progress
{
	public enum ECopyProcedureCodeNoteTo : short
	{
		DoNotCopy,
		CopyToProcedureNote,
		CopyToClinicalNote
	}
}
