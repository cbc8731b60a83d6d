/*
 * Data access contract supplying server time and the procedure code list.
 */
namespace Rallato.Report.ProcCodeList {
	public interface ISettingsViewModelDao {
		System.DateTime GetServerTime();
		System.Collections.Generic.List<ProcCodeComboBoxModel> GetProcedureCodes();
	}
}
