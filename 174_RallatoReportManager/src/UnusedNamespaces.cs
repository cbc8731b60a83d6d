// ReportManagerDao names this namespace in a using directive but uses no type from it; no part defines it,
// so it stays empty here (as 161 and 175 do).
namespace Rallato.Left.Filer.Patient { }
