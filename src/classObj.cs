/*
 * Exposes a native class record to .NET; each instance holds a pointer to native memory and a flag
 * saying whether this wrapper must free it. Every property and method passes its arguments to a
 * mapscriptPINVOKE entry point, then checks SWIGPendingException and rethrows anything the native
 * side queued, so errors reach callers as managed exceptions. Object-valued results are returned
 * as new wrapper instances, and their ownership flag decides whether disposing them frees native
 * memory. A zero pointer comes back as null. Dispose, called directly or from the finalizer,
 * releases owned memory at most once.
 */
using System;
using System.Runtime.InteropServices;

public class classObj : IDisposable {
  /// <summary>
  /// Wrapped in HandleRef so this wrapper stays reachable for the garbage collector until each
  /// native call that uses it returns; reset to a zero handle by Dispose.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper must delete the native object; Dispose clears it before deleting,
  /// so a second Dispose skips the delete.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps an existing pointer; with cMemoryOwn false, disposing this wrapper leaves the native
  /// object alone, as happens for results of getStyle and the label, metadata and layer getters.
  /// </summary>
  internal classObj(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets native calls take a null wrapper: null maps to a zero handle, so for example setting
  /// layer = null passes a null pointer rather than throwing.
  /// </summary>
  internal static HandleRef getCPtr(classObj obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only when Dispose was never called, because Dispose suppresses finalization.
  /// </summary>
  ~classObj() {
    Dispose();
  }

  /// <summary>
  /// Frees native memory only for a nonzero, owned pointer, but zeroes the handle in every case, so
  /// any later access on this wrapper sends a zero pointer to the native call.
  /// </summary>
  public virtual void Dispose() {
    if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
      swigCMemOwn = false;
      mapscriptPINVOKE.delete_classObj(swigCPtr);
    }
    swigCPtr = new HandleRef(null, IntPtr.Zero);
    GC.SuppressFinalize(this);
  }

  public int status {
    set {
      mapscriptPINVOKE.classObj_status_set(swigCPtr, value);
      // Native calls report failure by queuing an exception; this check turns it into a managed
      // throw, and the same check follows every native call in the class.
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = mapscriptPINVOKE.classObj_status_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public int numstyles {
    set {
      // Only the number is forwarded; this path does not go through insertStyle or removeStyle.
      mapscriptPINVOKE.classObj_numstyles_set(swigCPtr, value);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = mapscriptPINVOKE.classObj_numstyles_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public labelObj label {
    set {
      // Sends the native pointer of value, or a zero pointer when value is null; the passed
      // wrapper's own ownership flag is not changed.
      mapscriptPINVOKE.classObj_label_set(swigCPtr, labelObj.getCPtr(value));
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      IntPtr cPtr = mapscriptPINVOKE.classObj_label_get(swigCPtr);
      // The result does not own its memory, so disposing it leaves the native label in place; each
      // read builds a fresh wrapper, and it is built before the exception check, so a queued error
      // still throws.
      labelObj ret = (cPtr == IntPtr.Zero) ? null : new labelObj(cPtr, false);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public string name {
    set {
      mapscriptPINVOKE.classObj_name_set(swigCPtr, value);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = mapscriptPINVOKE.classObj_name_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public string title {
    set {
      mapscriptPINVOKE.classObj_title_set(swigCPtr, value);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = mapscriptPINVOKE.classObj_title_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public string template {
    set {
      mapscriptPINVOKE.classObj_template_set(swigCPtr, value);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = mapscriptPINVOKE.classObj_template_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public int type {
    set {
      mapscriptPINVOKE.classObj_type_set(swigCPtr, value);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = mapscriptPINVOKE.classObj_type_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public hashTableObj metadata {
    set {
      mapscriptPINVOKE.classObj_metadata_set(swigCPtr, hashTableObj.getCPtr(value));
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      IntPtr cPtr = mapscriptPINVOKE.classObj_metadata_get(swigCPtr);
      // Non-owning like the label getter, so disposing the returned table never frees it.
      hashTableObj ret = (cPtr == IntPtr.Zero) ? null : new hashTableObj(cPtr, false);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public double minscale {
    set {
      mapscriptPINVOKE.classObj_minscale_set(swigCPtr, value);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      double ret = mapscriptPINVOKE.classObj_minscale_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public double maxscale {
    set {
      mapscriptPINVOKE.classObj_maxscale_set(swigCPtr, value);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      double ret = mapscriptPINVOKE.classObj_maxscale_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public layerObj layer {
    set {
      mapscriptPINVOKE.classObj_layer_set(swigCPtr, layerObj.getCPtr(value));
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      IntPtr cPtr = mapscriptPINVOKE.classObj_layer_get(swigCPtr);
      // Non-owning result; a zero pointer returns null.
      layerObj ret = (cPtr == IntPtr.Zero) ? null : new layerObj(cPtr, false);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public int debug {
    set {
      mapscriptPINVOKE.classObj_debug_set(swigCPtr, value);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = mapscriptPINVOKE.classObj_debug_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public string keyimage {
    set {
      mapscriptPINVOKE.classObj_keyimage_set(swigCPtr, value);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = mapscriptPINVOKE.classObj_keyimage_get(swigCPtr);
      if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// The native object starts out owned, but ownership is dropped when a layer is given: new
  /// classObj(null) frees its memory on Dispose, while new classObj(someLayer) never does.
  /// </summary>
  public classObj(layerObj layer) : this(mapscriptPINVOKE.new_classObj(layerObj.getCPtr(layer)), true) {
    if (layer != null) swigCMemOwn = false;
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The copy is owned by the returned wrapper, so the caller must dispose it or leave it to the
  /// finalizer; a zero pointer yields null.
  /// </summary>
  public classObj clone() {
    IntPtr cPtr = mapscriptPINVOKE.classObj_clone(swigCPtr);
    classObj ret = (cPtr == IntPtr.Zero) ? null : new classObj(cPtr, true);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int setExpression(string expression) {
    // The int is the native status, returned unchanged; only a queued native exception makes this
    // throw.
    int ret = mapscriptPINVOKE.classObj_setExpression(swigCPtr, expression);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string getExpressionString() {
    string ret = mapscriptPINVOKE.classObj_getExpressionString(swigCPtr);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int setText(string text) {
    // Like setExpression, the native status is passed straight back.
    int ret = mapscriptPINVOKE.classObj_setText(swigCPtr, text);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string getTextString() {
    string ret = mapscriptPINVOKE.classObj_getTextString(swigCPtr);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Reads one entry by name; setMetaData writes through the same native record.
  /// </summary>
  public string getMetaData(string name) {
    string ret = mapscriptPINVOKE.classObj_getMetaData(swigCPtr, name);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int setMetaData(string name, string value) {
    int ret = mapscriptPINVOKE.classObj_setMetaData(swigCPtr, name, value);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Starts a key walk; pass each returned key to getNextMetaDataKey to get the key after it.
  /// </summary>
  public string getFirstMetaDataKey() {
    string ret = mapscriptPINVOKE.classObj_getFirstMetaDataKey(swigCPtr);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Takes the key from the previous step of the walk started by getFirstMetaDataKey.
  /// </summary>
  public string getNextMetaDataKey(string lastkey) {
    string ret = mapscriptPINVOKE.classObj_getNextMetaDataKey(swigCPtr, lastkey);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int drawLegendIcon(mapObj map, layerObj layer, int width, int height, imageObj dstImage, int dstX, int dstY) {
    // Unlike createLegendIcon, this allocates no image; dstImage and the dstX, dstY offsets are
    // forwarded, and null map, layer or image wrappers become zero pointers through getCPtr.
    int ret = mapscriptPINVOKE.classObj_drawLegendIcon(swigCPtr, mapObj.getCPtr(map), layerObj.getCPtr(layer), width, height, imageObj.getCPtr(dstImage), dstX, dstY);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
  public imageObj createLegendIcon(mapObj map, layerObj layer, int width, int height) {
    IntPtr cPtr = mapscriptPINVOKE.classObj_createLegendIcon(swigCPtr, mapObj.getCPtr(map), layerObj.getCPtr(layer), width, height);
    // The image is owned by the returned wrapper, so the caller must dispose it; a zero pointer
    // becomes null.
    imageObj ret = (cPtr == IntPtr.Zero) ? null : new imageObj(cPtr, true);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public styleObj getStyle(int i) {
    IntPtr cPtr = mapscriptPINVOKE.classObj_getStyle(swigCPtr, i);
    // Non-owning result: disposing it leaves the style in place inside this class; a zero pointer
    // becomes null.
    styleObj ret = (cPtr == IntPtr.Zero) ? null : new styleObj(cPtr, false);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int insertStyle(styleObj style, int index) {
    // Only the style's pointer and index are forwarded; the style wrapper keeps its own ownership
    // flag, and the int is the native status.
    int ret = mapscriptPINVOKE.classObj_insertStyle(swigCPtr, styleObj.getCPtr(style), index);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public styleObj removeStyle(int index) {
    IntPtr cPtr = mapscriptPINVOKE.classObj_removeStyle(swigCPtr, index);
    // Unlike getStyle, the result owns its native memory, so disposing it frees the removed style.
    styleObj ret = (cPtr == IntPtr.Zero) ? null : new styleObj(cPtr, true);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int moveStyleUp(int index) {
    // index is not range-checked here; the native call's status comes back unchanged.
    int ret = mapscriptPINVOKE.classObj_moveStyleUp(swigCPtr, index);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int moveStyleDown(int index) {
    int ret = mapscriptPINVOKE.classObj_moveStyleDown(swigCPtr, index);
    if (mapscriptPINVOKE.SWIGPendingException.Pending) throw mapscriptPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}
