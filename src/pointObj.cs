using System;
using System.Runtime.InteropServices;

/// <summary>
/// A view of a native record held by another; it is only wrapped, never owned or freed here.
/// </summary>
public class pointObj {
  private HandleRef swigCPtr;

  internal pointObj(IntPtr cPtr, bool cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(pointObj obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

}
