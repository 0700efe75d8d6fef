/*
 * Wraps a native error record holding a code, a routine name and a message, and lets callers walk
 * a chain of such records through next. Accessors forward to mapscriptPINVOKE and rethrow queued
 * native exceptions. Only wrappers made by the public constructor, or given ownership, free their
 * record.
 */
using System;
using System.Runtime.InteropServices;

public class errorObj : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// With cMemoryOwn false, as for results of next, Dispose leaves the record alone.
  /// </summary>
  internal errorObj(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(errorObj obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~errorObj() {
    Dispose();
  }

  /// <summary>
  /// Clears ownership before deleting so the record is freed at most once, then zeroes the handle.
  /// </summary>
  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      mapscriptPINVOKE.delete_errorObj(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public int code {
    set {
      mapscriptPINVOKE.errorObj_code_set(swigCPtr, value);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = mapscriptPINVOKE.errorObj_code_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public string routine {
    set {
      mapscriptPINVOKE.errorObj_routine_set(swigCPtr, value);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = mapscriptPINVOKE.errorObj_routine_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public string message {
    set {
      mapscriptPINVOKE.errorObj_message_set(swigCPtr, value);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = mapscriptPINVOKE.errorObj_message_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Owns the new record and frees it on Dispose or in the finalizer.
  /// </summary>
  public errorObj() : this(mapscriptPINVOKE.new_errorObj(), true) {
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The following record is wrapped without ownership, so disposing it frees nothing; a zero
  /// pointer returns null, which a loop over the chain can use as its stop.
  /// </summary>
  public errorObj next() {
    IntPtr cPtr = mapscriptPINVOKE.errorObj_next(swigCPtr);
    errorObj ret = (cPtr == IntPtr.Zero) ? null : new errorObj(cPtr, false);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
