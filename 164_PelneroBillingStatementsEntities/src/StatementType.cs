/*
 * Statement formats: sixteen numbered DLSTM layouts valued 1 to 16, then EStatement as 17, with
 * Unknown as 0.
 */
namespace Pelnero.BillingStatements.Entities {
	public enum StatementType {
		Unknown,
		DLSTM1,
		DLSTM2,
		DLSTM3,
		DLSTM4,
		DLSTM5,
		DLSTM6,
		DLSTM7,
		DLSTM8,
		DLSTM9,
		DLSTM10,
		DLSTM11,
		DLSTM12,
		DLSTM13,
		DLSTM14,
		DLSTM15,
		DLSTM16,
		EStatement
	}
}
