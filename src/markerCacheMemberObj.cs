using System;
using System.Runtime.InteropServices;

/// <summary>
/// A view of a native record held by another; it is only wrapped, never owned or freed here.
/// </summary>
public class markerCacheMemberObj {
  private HandleRef swigCPtr;

  internal markerCacheMemberObj(IntPtr cPtr, bool cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(markerCacheMemberObj obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

}
