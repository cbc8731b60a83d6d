/*
 * Keeps the parent's layout but prints the DEA and NPI numbers bare, without the "DEA # " and "NPI
 * # " prefixes the parent adds.
 */
using Rallato.PORep.Rx ;

namespace Rallato.Rx.PrintData
{
	public class NewJerseyStateForm2010PrintData : NewJerseyStateFormPrintData
	{
		public NewJerseyStateForm2010PrintData(RxRecord rec ) : base(rec)
		{
		}
		public override string HeaderProvDEA { get{ return _data.DEA  ;} }
		public override string HeaderProvNPI { get{ return _data.NPI  ;} }
	}
}
