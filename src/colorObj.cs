/*
 * Wraps a native color record with red, green, blue and pen values; each read, write and
 * conversion goes to mapscriptPINVOKE, and any exception the native side queued is rethrown.
 * Instances from the public constructor own their record and free it once, on Dispose or in the
 * finalizer.
 */
using System;
using System.Runtime.InteropServices;

public class colorObj : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Cleared before delete_colorObj runs, so repeated Dispose calls free the record at most once.
  /// </summary>
  protected bool swigCMemOwn;

  internal colorObj(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Null maps to a zero handle, so native calls can be given a missing color.
  /// </summary>
  internal static HandleRef getCPtr(colorObj obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~colorObj() {
    Dispose();
  }

  /// <summary>
  /// Zeroes the handle even for a non-owned record, so later access sends a zero pointer.
  /// </summary>
  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      mapscriptPINVOKE.delete_colorObj(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public int pen {
    set {
      mapscriptPINVOKE.colorObj_pen_set(swigCPtr, value);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = mapscriptPINVOKE.colorObj_pen_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public int red {
    set {
      mapscriptPINVOKE.colorObj_red_set(swigCPtr, value);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = mapscriptPINVOKE.colorObj_red_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public int green {
    set {
      mapscriptPINVOKE.colorObj_green_set(swigCPtr, value);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = mapscriptPINVOKE.colorObj_green_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public int blue {
    set {
      mapscriptPINVOKE.colorObj_blue_set(swigCPtr, value);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = mapscriptPINVOKE.colorObj_blue_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// The public constructor always takes ownership, so the new record is freed when this wrapper is
  /// disposed.
  /// </summary>
  public colorObj(int red, int green, int blue, int pen) : this(mapscriptPINVOKE.new_colorObj(red, green, blue, pen), true) {
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
  }

  public int setRGB(int red, int green, int blue) {
    // The native status is returned rather than thrown; only a queued native exception throws.
    int ret = mapscriptPINVOKE.colorObj_setRGB(swigCPtr, red, green, blue);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int setHex(string psHexColor) {
    // The string is forwarded as given, with no check on the .NET side; the int is the native
    // status.
    int ret = mapscriptPINVOKE.colorObj_setHex(swigCPtr, psHexColor);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string toHex() {
    string ret = mapscriptPINVOKE.colorObj_toHex(swigCPtr);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
