/*
 * A plain holder for the nine ISpecificDateOrRangeData values, used as a snapshot of the range
 * control for XML persistence. Serialize and FromXML wrap the XMLisfier conversion and turn any
 * exception into a console warning and a null result. Callers therefore check for null or blank
 * results instead of catching exceptions.
 */
using System;
using Rallato.Common.Helpers;
using Rallato.Common.RecurringTasks;

namespace Rallato.Controls.Core.Range {
	public class SerializeControlData : ISpecificDateOrRangeData {

		public SerializeControlData() { }

		/// <summary>
		/// Copies all nine values, including both absolute dates, and keeps no link to the source.
		/// </summary>
		public SerializeControlData(ISpecificDateOrRangeData data) {
			this.UseAbsoluteRange = data.UseAbsoluteRange;
			this.FromAbsoluteDate = data.FromAbsoluteDate;
			this.ToAbsoluteDate = data.ToAbsoluteDate;
			this.ToDateOption = data.ToDateOption;
			this.ToRelativeDateOffset = data.ToRelativeDateOffset;
			this.ToUnitValue = data.ToUnitValue;
			this.FromDateOption = data.FromDateOption;
			this.FromRelativeDateOffset = data.FromRelativeDateOffset;
			this.FromUnitValue = data.FromUnitValue;
		}

		/// <summary>
		/// Returns null on failure; GetSaveSettings then stores nothing.
		/// </summary>
		public string Serialize() {
			try {
				return XMLisfier.ToXML(this);
			}
			catch(Exception ex) {
				Console.WriteLine("[W]Unable to serialize settings for RelativeOrAbsoluteDateRangeControl: " + ex.Message);
			}
			return null;
		}

		/// <summary>
		/// Malformed or incompatible XML yields null rather than an exception.
		/// </summary>
		public static SerializeControlData FromXML(string xml) {
			try {
				return xml.FromXML<SerializeControlData>();
			}
			catch(Exception ex) {
				Console.WriteLine("[W]Unable to deserialize settings for RelativeOrAbsoluteDateRangeControl: " + ex.Message);
			}
			return null;
		}

		#region ISpecificDateOrRangeData Impl
		public bool UseAbsoluteRange { get; set; }
		public int ToUnitValue { get; set; }
		public EDateOption ToDateOption { get; set; }
		public ERelativeDateOffset ToRelativeDateOffset { get; set; }
		public int FromUnitValue { get; set; }
		public EDateOption FromDateOption { get; set; }
		public ERelativeDateOffset FromRelativeDateOffset { get; set; }
		public DateTime ToAbsoluteDate { get; set; }
		public DateTime FromAbsoluteDate { get; set; }
		#endregion
    }
}
