using System;

using System.Runtime.InteropServices;

namespace Evtedor {
  /// <summary>
  /// This class is user defined actions that we need to inform the outside world of.
  /// </summary>
  [ClassInterface(ClassInterfaceType.AutoDual)]
  public class SpedDisplayEventArgs : EventArgs {
    /// <summary>
    /// Display is "" rather than null when the parameterless constructor is used.
    /// </summary>
    private string display = "";
    
    public SpedDisplayEventArgs(string display) {
      this.display = display;
    }
    public SpedDisplayEventArgs() {
    }
    
    public string Display {
      get {
	return display;
      }
    }
  }
  
  internal class PospadEventArgs : EventArgs {
    
    /// <summary>
    /// Data is "" rather than null when the parameterless constructor is used.
    /// </summary>
    private string data = "";
    
    public PospadEventArgs(string data) {
      this.data = data;
    }
    public PospadEventArgs() {
    }
    
    public string Data {
      get {
	return data;
      }
    }
  }
}
