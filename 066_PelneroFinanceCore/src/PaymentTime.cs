/*
 * Default clock that returns local DateTime.Now; PaymentModel creates one when no ITime is
 * injected.
 */
using System;


namespace Pelnero.Finance.Core
{
  public class PaymentTime : ITime
  {
    public DateTime GetCurrentTime()
    {
      return System.DateTime.Now;
    }
  }
}
