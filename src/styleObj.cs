/*
 * Owns a native style when built by the public constructor or passed in with ownership, deleting
 * it once on Dispose or finalization; a borrowed style is only forgotten.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Wraps a native style. insertStyle copies it into a class; removeStyle hands one back owned.
/// </summary>
public class styleObj : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal styleObj(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(styleObj obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~styleObj() {
    Dispose();
  }

  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      mapscriptPINVOKE.delete_styleObj(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// One styleObj can be inserted several times, because each insert stores a separate native copy;
  /// disposing this wrapper then leaves the class's styles in place.
  /// </summary>
  public styleObj() : this(mapscriptPINVOKE.new_styleObj(), true) {
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
  }

}
