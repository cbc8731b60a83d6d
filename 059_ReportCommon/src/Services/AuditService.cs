/*
 * Issues sequential audit numbers for generated reports. LogReportGenerated loads the stored
 * counter record for the report's definition type, decodes it, increments it, writes an audit log
 * entry carrying the new number, then saves the re-encoded number through the unit of work.
 * Numbers are stored as text in which each decimal digit is shifted by a configurable offset, so
 * EncodeAuditNumber and DecodeAuditNumber must use the same offset to round-trip.
 */
using System.Linq;
using System.Text;
using Rallato.Common;
using Rallato.Common.Repository;
using Rallato.Persist.Common;
using Report.Common.Data;

namespace Report.Common.Services
{
	public class AuditReportDefinition
	{
		/// <summary>
		/// The constructor is private, so instances can only be created inside this class as static
		/// fields like this one, each pairing a display name with a definition type.
		/// </summary>
		public static readonly AuditReportDefinition DailyProviderTransactions = new AuditReportDefinition("Daily Provider Transactions", EDefTypes.AuditNumDaySheet);

		private AuditReportDefinition(string reportName, EDefTypes defType)
		{
			ReportName = reportName;
			DefinitionType = defType;
		}

		public string ReportName { get; }

		public EDefTypes DefinitionType { get; }
	}

	public class AuditService : IAuditService
	{
		private const string ReportGeneratedAuditTemplate = "Generated {0}, Audit #: {1}";

		private readonly IConnection _connection;
		private readonly IUnitOfWork _unitOfWork;

		private readonly byte _encodeOffset;

		public AuditService(IConnection connection, IUnitOfWork unitOfWork) : this(connection, unitOfWork, 35)
		{
		}

		public AuditService(IConnection connection, IUnitOfWork unitOfWork, byte encodeOffset)
		{
			_connection = connection;
			_unitOfWork = unitOfWork;
			_encodeOffset = encodeOffset;
		}

		public int LogReportGenerated(AuditReportDefinition definition, string contentLine)
		{
			var repository = _unitOfWork.GetRepository<AuditNumber>();

			// When no record exists for the type, a fresh one with an empty description is used;
			// that decodes to 0, so the first number issued is 1.
			var current = repository.Load("ReportTypeFilter", definition.DefinitionType).FirstOrDefault() ?? NewAuditNumberFor(definition);
			var encodedNumber = DecodeAuditNumber(current.Description);

			encodedNumber++;

			// The log entry is written before the new number is saved, so a failed save below
			// throws after the entry is already logged.
			_connection.WriteAuditLog((byte) EAuditType.AuditTypeGenByDaySheet, string.Format(ReportGeneratedAuditTemplate, definition.ReportName, encodedNumber), contentLine, false);

			current.Description = EncodeAuditNumber(encodedNumber);
			// A record whose AutoModifiedTime is still default is treated as never stored and
			// added; otherwise it is updated.
			if (current.AutoModifiedTime != default ? !repository.Update(current) : !repository.Add(current))
			{
				throw new ReportOperationException(definition.ReportName, "Error on audit number update.");
			}

			return encodedNumber;
		}

		private string EncodeAuditNumber(int number)
		{
			var builder = new StringBuilder();
			var str = number.ToString();
			for(var n = 0; n < str.Length; n++)
			{
				var c = str[n];
				// Maps each digit to the char whose code is the digit value plus the offset; with
				// offset 35, the number 12 becomes chars 36 and 37.
				builder.Append((char)((byte)c - 48 + _encodeOffset));
			}
			return builder.ToString();
		}

		private int DecodeAuditNumber(string encodedNumber)
		{
			var builder = new StringBuilder("");
			// Reverses the encoding: each nonzero byte minus the offset becomes digit text, so
			// chars 36 and 37 with offset 35 give "12".
			foreach (var b in Encoding.ASCII.GetBytes(encodedNumber).Where(p => p > 0))
			{
				builder.Append((b - _encodeOffset).ToString());
			}
			var text = builder.ToString();
			if (!string.IsNullOrWhiteSpace(text))
			{
				return int.Parse(text);
			}
			return 0;
		}

		private AuditNumber NewAuditNumberFor(AuditReportDefinition definition)
		{
			return new AuditNumber
			{
				Type = (byte) definition.DefinitionType,
				DefId = 1,
				Description = string.Empty
			};
		}
	}
}
