using System;


namespace Evtedor {
  /// <summary>
  /// This is the exception that is thrown when the transaction is cancelled.
  /// </summary>
  public class CancelException : Exception {
    
    /// <summary>
    /// Only the message is passed to Exception, and no inner exception is kept.
    /// </summary>
    public CancelException(string msg) : base(msg) {
    }
  }
}
