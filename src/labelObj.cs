using System;
using System.Runtime.InteropServices;

/// <summary>
/// A view of a native record held by another; it is only wrapped, never owned or freed here.
/// </summary>
public class labelObj {
  private HandleRef swigCPtr;

  internal labelObj(IntPtr cPtr, bool cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(labelObj obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

}
