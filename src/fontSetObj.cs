/*
 * Wraps a native font set, exposing its file name and font count read-only and its fonts table
 * read-write; each access goes through mapscriptPINVOKE, and queued native exceptions are
 * rethrown. The public constructor owns its record; Dispose frees an owned record once and zeroes
 * the handle.
 */
using System;
using System.Runtime.InteropServices;

public class fontSetObj : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal fontSetObj(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(fontSetObj obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~fontSetObj() {
    Dispose();
  }

  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      mapscriptPINVOKE.delete_fontSetObj(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Only a getter exists, so the file name cannot be set from .NET through this wrapper.
  /// </summary>
  public string filename {
    get {
      string ret = mapscriptPINVOKE.fontSetObj_filename_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Read-only as well; it can change only through native code.
  /// </summary>
  public int numfonts {
    get {
      int ret = mapscriptPINVOKE.fontSetObj_numfonts_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Reads wrap the table without ownership; writes pass the table's pointer, or a zero pointer for
  /// null.
  /// </summary>
  public hashTableObj fonts {
    set {
      mapscriptPINVOKE.fontSetObj_fonts_set(swigCPtr, hashTableObj.getCPtr(value));
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      IntPtr cPtr = mapscriptPINVOKE.fontSetObj_fonts_get(swigCPtr);
      hashTableObj ret = (cPtr == IntPtr.Zero) ? null : new hashTableObj(cPtr, false);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public fontSetObj() : this(mapscriptPINVOKE.new_fontSetObj(), true) {
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
  }

}
