/*
 * Turns billing statements into JSON for a data column and back. JSON over the column limit is
 * handed to EBillDocumentManager for zipping, and the string it returns is stored instead;
 * deserializing tells the two apart by a leading '{'.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.POAssist.Documents;
using Newtonsoft.Json;
using System.Text;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
	public class SerializeStatementDao : ISerializeStatementDao
	{
		private const int DATA_COLUMN_LENGTH = 8190;

		public BillingStatement DeserializeStatement(string data)
		{
			if (!isJson(data))
			{
				data = new EBillDocumentManager().GetContentsFromZip(data);
			}
			return JsonConvert.DeserializeObject<BillingStatement>(data);
		}

		public string SerializeStatement(BillingStatement billingStatement)
		{
			var json = Serialize(billingStatement);
			// The limit counts UTF-8 bytes, not characters, so 5000 two-byte characters (10000
			// bytes) already take the zip path.
			if (Encoding.UTF8.GetBytes(json).Length > DATA_COLUMN_LENGTH)
				return ZipAndReturnFileName(json);

			return json;
		}

		private static bool isJson(string data)
		{
			// data must be non-empty, since its first character is read directly.
			return data[0] == '{';
		}

		private static string Serialize(BillingStatement billingStatement)
		{
			return JsonConvert.SerializeObject(billingStatement,
				new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
		}

		private static string ZipAndReturnFileName(string json)
		{
			return new EBillDocumentManager().WriteContentsToZip(json);
		}
	}
}
