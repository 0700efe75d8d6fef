/*
 * Gives a native map a managed owner that deletes it once, when disposed or finalized, if it was
 * created here or handed over owned.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Wraps a native map, which holds the output format its legend icons are made in.
/// </summary>
public class mapObj : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal mapObj(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(mapObj obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~mapObj() {
    Dispose();
  }

  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      mapscriptPINVOKE.delete_mapObj(swigCPtr);
    }
    // The handle is zeroed even for a borrowed map, so later calls pass a null pointer rather than
    // a stale one.
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public mapObj() : this(mapscriptPINVOKE.new_mapObj(), true) {
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
  }

}
