/*
 * Note type codes stored as bytes; the archive writes PatientNote.
 */
namespace Pelnero.Family.Models
{
	public enum NoteType : byte
	{
		PatientNote = 3,
		GuarantorNote = 16
	}
}
