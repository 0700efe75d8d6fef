/*
 * Pairs a native layer with a managed handle and frees the layer at most once, by Dispose or the
 * finalizer, and only when this wrapper owns it.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Wraps a native layer, which owns the classes created in it and frees them when deleted.
/// </summary>
public class layerObj : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal layerObj(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(layerObj obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~layerObj() {
    Dispose();
  }

  public virtual void Dispose() {
    // Clearing the flag before the delete makes a second Dispose, or the later finalizer, skip the
    // native call.
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      mapscriptPINVOKE.delete_layerObj(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Throws any error the native constructor reported.
  /// </summary>
  public layerObj() : this(mapscriptPINVOKE.new_layerObj(), true) {
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
  }

}
