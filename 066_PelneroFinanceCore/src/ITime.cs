/*
 * Gives payment logic a replaceable source for the current time, so time checks can use a
 * substitute clock.
 */
using System;


namespace Pelnero.Finance.Core
{
  public interface ITime
  {
    DateTime GetCurrentTime();
  }
}
