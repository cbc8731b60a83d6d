/*
 * Pairs a date qualifier with a date kept as unparsed text; the parameterless constructor, used
 * when deserializing, starts both empty.
 */
using Newtonsoft.Json;

using ERA.Interfaces;

namespace ERA.Models
{
	public class DateTypeModel : IDateTypeModel
	{
		public DateTypeModel()
		{
			DateQualifier = "";
			Date = "";
		}

		public DateTypeModel(string _qualifier, string _date)
		{
			DateQualifier = _qualifier;
			this.Date = _date;
		}

		[JsonProperty("dateQualifier")]
		public string DateQualifier { get; set; }

		[JsonProperty("date")]
		public string Date { get; set; }
	}
}
