/*
 * Creates one shared 2D teeth chart engine on first request, then returns that same instance on
 * every later call.
 */
using Rallato.Chart.Engine2D;
using Rallato.Shared;

namespace RptTreatmentCase
{
   internal class TxCaseUtilities
   {
      #region Public methods

	  public static IChartEngine Get2DChartEngine()
	  {
		  if (m_engine == null)
			  m_engine = new Rallato2DTeethControl();
		  return m_engine;
	  }     
       #endregion //Public methods

      #region Private Variables
	  private static IChartEngine  m_engine;
      #endregion //Private Variables
   }
}
