/*
 * Declares the flat native functions behind the wrapper classes, each taking its record as a
 * HandleRef so the managed wrapper stays alive for the whole call. Errors travel out of band
 * through a per-thread slot that every wrapper checks after the call returns. Pointers to records
 * come back as IntPtr for the wrappers to wrap as owned or borrowed. Strings use the default
 * marshalling rules.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The entry points of the native library "mapscript". A native failure calls back into
/// ErrorCallback, which stores the message as the pending exception that the wrapper throws once
/// the call has returned.
/// </summary>
class mapscriptPINVOKE {
  /// <summary>
  /// The runtime maps this library name to the platform's file name for it.
  /// </summary>
  const string dll = "mapscript";

  /// <summary>
  /// Passed to imageObj_getBytes, which calls back with the image data as a pointer and a size
  /// instead of returning a buffer.
  /// </summary>
  public delegate void SWIGByteArrayDelegate(IntPtr data, int size);
  delegate void SWIGErrorDelegate(string message);

  public class SWIGPendingException {
    /// <summary>
    /// ThreadStatic gives each thread its own slot with no initializer, so every thread starts with
    /// nothing pending, and an error set during one thread's call is seen only by that thread's
    /// check.
    /// </summary>
    [ThreadStatic] static Exception pending;

    public static bool Pending {
      get { return pending != null; }
    }

    /// <summary>
    /// A second error before the check replaces the first, so only the latest message is thrown.
    /// </summary>
    public static void Set(Exception e) {
      pending = e;
    }

    /// <summary>
    /// Reading clears the slot, so the same error is not thrown twice and the next call starts
    /// clean.
    /// </summary>
    public static Exception Retrieve() {
      Exception e = pending;
      pending = null;
      return e;
    }
  }

  // Held in a static field so the delegate the native library calls is never collected.
  static SWIGErrorDelegate errorDelegate = ErrorCallback;

  /// <summary>
  /// The native message is kept unchanged; the tests compare these texts word for word.
  /// </summary>
  static void ErrorCallback(string message) {
    SWIGPendingException.Set(new ApplicationException(message));
  }

  [DllImport(dll)] static extern void SWIGRegisterErrorCallback(SWIGErrorDelegate callback);

  /// <summary>
  /// Static field initializers run before this body, so errorDelegate is set when registered; the
  /// static constructor also runs before any entry point of this class is first called.
  /// </summary>
  static mapscriptPINVOKE() {
    SWIGRegisterErrorCallback(errorDelegate);
  }

  /// <summary>
  /// As the record tests use them: set stores or replaces a value, returns 0 and rejects a null or
  /// empty key; get returns default_value for an absent key; remove returns 0, or 1 when the key is
  /// absent; nextKey(null) gives the first key, each key the next in the order keys were first set,
  /// and the last one null.
  /// </summary>
  [DllImport(dll)] public static extern IntPtr new_hashTableObj();
  [DllImport(dll)] public static extern void delete_hashTableObj(HandleRef self);
  [DllImport(dll)] public static extern int hashTableObj_numitems_get(HandleRef self);
  [DllImport(dll)] public static extern int hashTableObj_set(HandleRef self, string key, string value);
  [DllImport(dll)] public static extern string hashTableObj_get(HandleRef self, string key, string default_value);
  [DllImport(dll)] public static extern int hashTableObj_remove(HandleRef self, string key);
  [DllImport(dll)] public static extern void hashTableObj_clear(HandleRef self);
  [DllImport(dll)] public static extern string hashTableObj_nextKey(HandleRef self, string prevkey);

  /// <summary>
  /// setRGB fails unless red, green and blue each lie in 0..255; setHex needs '#' and six hex
  /// digits of either case; a failed call keeps the old colour. toHex writes lowercase, so
  /// "#A0b1C2" gives 160, 177, 194 and reads back "#a0b1c2".
  /// </summary>
  [DllImport(dll)] public static extern IntPtr new_colorObj(int red, int green, int blue, int pen);
  [DllImport(dll)] public static extern void delete_colorObj(HandleRef self);
  [DllImport(dll)] public static extern void colorObj_pen_set(HandleRef self, int value);
  [DllImport(dll)] public static extern int colorObj_pen_get(HandleRef self);
  [DllImport(dll)] public static extern void colorObj_red_set(HandleRef self, int value);
  [DllImport(dll)] public static extern int colorObj_red_get(HandleRef self);
  [DllImport(dll)] public static extern void colorObj_green_set(HandleRef self, int value);
  [DllImport(dll)] public static extern int colorObj_green_get(HandleRef self);
  [DllImport(dll)] public static extern void colorObj_blue_set(HandleRef self, int value);
  [DllImport(dll)] public static extern int colorObj_blue_get(HandleRef self);
  [DllImport(dll)] public static extern int colorObj_setRGB(HandleRef self, int red, int green, int blue);
  [DllImport(dll)] public static extern int colorObj_setHex(HandleRef self, string psHexColor);
  [DllImport(dll)] public static extern string colorObj_toHex(HandleRef self);

  /// <summary>
  /// A new record has code 0 and empty routine and message; next gives a null pointer for a lone
  /// record.
  /// </summary>
  [DllImport(dll)] public static extern IntPtr new_errorObj();
  [DllImport(dll)] public static extern void delete_errorObj(HandleRef self);
  [DllImport(dll)] public static extern void errorObj_code_set(HandleRef self, int value);
  [DllImport(dll)] public static extern int errorObj_code_get(HandleRef self);
  [DllImport(dll)] public static extern void errorObj_routine_set(HandleRef self, string value);
  [DllImport(dll)] public static extern string errorObj_routine_get(HandleRef self);
  [DllImport(dll)] public static extern void errorObj_message_set(HandleRef self, string value);
  [DllImport(dll)] public static extern string errorObj_message_get(HandleRef self);
  [DllImport(dll)] public static extern IntPtr errorObj_next(HandleRef self);

  [DllImport(dll)] public static extern IntPtr new_fontSetObj();
  [DllImport(dll)] public static extern void delete_fontSetObj(HandleRef self);
  [DllImport(dll)] public static extern string fontSetObj_filename_get(HandleRef self);
  [DllImport(dll)] public static extern int fontSetObj_numfonts_get(HandleRef self);
  /// <summary>
  /// Setting fonts copies the table, so later changes to the source are not seen, and each
  /// assignment replaces all earlier fonts.
  /// </summary>
  [DllImport(dll)] public static extern void fontSetObj_fonts_set(HandleRef self, HandleRef value);
  [DllImport(dll)] public static extern IntPtr fontSetObj_fonts_get(HandleRef self);

  /// <summary>
  /// The array starts zero-filled; frompointer over cast gives a view of the same ints, writes
  /// through either are seen by both, and disposing the view leaves the ints in place.
  /// </summary>
  [DllImport(dll)] public static extern IntPtr new_intarray(int nelements);
  [DllImport(dll)] public static extern void delete_intarray(HandleRef self);
  [DllImport(dll)] public static extern int intarray_getitem(HandleRef self, int index);
  [DllImport(dll)] public static extern void intarray_setitem(HandleRef self, int index, int value);
  [DllImport(dll)] public static extern IntPtr intarray_cast(HandleRef self);
  [DllImport(dll)] public static extern IntPtr intarray_frompointer(HandleRef t);

  /// <summary>
  /// A new cache has positive label and marker capacities; freeCache sets both counts back to 0.
  /// </summary>
  [DllImport(dll)] public static extern IntPtr new_labelCacheObj();
  [DllImport(dll)] public static extern void delete_labelCacheObj(HandleRef self);
  [DllImport(dll)] public static extern IntPtr labelCacheObj_labels_get(HandleRef self);
  [DllImport(dll)] public static extern int labelCacheObj_numlabels_get(HandleRef self);
  [DllImport(dll)] public static extern int labelCacheObj_cachesize_get(HandleRef self);
  [DllImport(dll)] public static extern IntPtr labelCacheObj_markers_get(HandleRef self);
  [DllImport(dll)] public static extern int labelCacheObj_nummarkers_get(HandleRef self);
  [DllImport(dll)] public static extern int labelCacheObj_markercachesize_get(HandleRef self);
  [DllImport(dll)] public static extern void labelCacheObj_freeCache(HandleRef self);

  /// <summary>
  /// A fresh member has null text, styles and labelpath, zero counts, and non-null label, point and
  /// poly.
  /// </summary>
  [DllImport(dll)] public static extern IntPtr new_labelCacheMemberObj();
  [DllImport(dll)] public static extern void delete_labelCacheMemberObj(HandleRef self);
  [DllImport(dll)] public static extern string labelCacheMemberObj_text_get(HandleRef self);
  [DllImport(dll)] public static extern double labelCacheMemberObj_featuresize_get(HandleRef self);
  [DllImport(dll)] public static extern IntPtr labelCacheMemberObj_styles_get(HandleRef self);
  [DllImport(dll)] public static extern int labelCacheMemberObj_numstyles_get(HandleRef self);
  [DllImport(dll)] public static extern IntPtr labelCacheMemberObj_label_get(HandleRef self);
  [DllImport(dll)] public static extern int labelCacheMemberObj_layerindex_get(HandleRef self);
  [DllImport(dll)] public static extern int labelCacheMemberObj_classindex_get(HandleRef self);
  [DllImport(dll)] public static extern int labelCacheMemberObj_tileindex_get(HandleRef self);
  [DllImport(dll)] public static extern int labelCacheMemberObj_shapeindex_get(HandleRef self);
  [DllImport(dll)] public static extern IntPtr labelCacheMemberObj_point_get(HandleRef self);
  [DllImport(dll)] public static extern IntPtr labelCacheMemberObj_poly_get(HandleRef self);
  [DllImport(dll)] public static extern int labelCacheMemberObj_status_get(HandleRef self);
  [DllImport(dll)] public static extern IntPtr labelCacheMemberObj_labelpath_get(HandleRef self);

  [DllImport(dll)] public static extern IntPtr new_styleObj();
  [DllImport(dll)] public static extern void delete_styleObj(HandleRef self);
  [DllImport(dll)] public static extern IntPtr new_layerObj();
  [DllImport(dll)] public static extern void delete_layerObj(HandleRef self);
  [DllImport(dll)] public static extern IntPtr new_mapObj();
  [DllImport(dll)] public static extern void delete_mapObj(HandleRef self);

  /// <summary>
  /// A class made with a layer stays readable after its managed wrapper is disposed; with a null
  /// layer it stands alone and layer reads back null.
  /// </summary>
  [DllImport(dll)] public static extern IntPtr new_classObj(HandleRef layer);
  [DllImport(dll)] public static extern void delete_classObj(HandleRef self);
  [DllImport(dll)] public static extern void classObj_status_set(HandleRef self, int value);
  [DllImport(dll)] public static extern int classObj_status_get(HandleRef self);
  [DllImport(dll)] public static extern void classObj_numstyles_set(HandleRef self, int value);
  [DllImport(dll)] public static extern int classObj_numstyles_get(HandleRef self);
  /// <summary>
  /// Assigning label stores a copy with its own handle.
  /// </summary>
  [DllImport(dll)] public static extern void classObj_label_set(HandleRef self, HandleRef value);
  [DllImport(dll)] public static extern IntPtr classObj_label_get(HandleRef self);
  [DllImport(dll)] public static extern void classObj_name_set(HandleRef self, string value);
  [DllImport(dll)] public static extern string classObj_name_get(HandleRef self);
  [DllImport(dll)] public static extern void classObj_title_set(HandleRef self, string value);
  [DllImport(dll)] public static extern string classObj_title_get(HandleRef self);
  [DllImport(dll)] public static extern void classObj_template_set(HandleRef self, string value);
  [DllImport(dll)] public static extern string classObj_template_get(HandleRef self);
  [DllImport(dll)] public static extern void classObj_type_set(HandleRef self, int value);
  [DllImport(dll)] public static extern int classObj_type_get(HandleRef self);
  /// <summary>
  /// Assigning metadata adds the table's entries and keeps keys already there, unlike a font set's
  /// fonts.
  /// </summary>
  [DllImport(dll)] public static extern void classObj_metadata_set(HandleRef self, HandleRef value);
  [DllImport(dll)] public static extern IntPtr classObj_metadata_get(HandleRef self);
  [DllImport(dll)] public static extern void classObj_minscale_set(HandleRef self, double value);
  [DllImport(dll)] public static extern double classObj_minscale_get(HandleRef self);
  [DllImport(dll)] public static extern void classObj_maxscale_set(HandleRef self, double value);
  [DllImport(dll)] public static extern double classObj_maxscale_get(HandleRef self);
  [DllImport(dll)] public static extern void classObj_layer_set(HandleRef self, HandleRef value);
  [DllImport(dll)] public static extern IntPtr classObj_layer_get(HandleRef self);
  [DllImport(dll)] public static extern void classObj_debug_set(HandleRef self, int value);
  [DllImport(dll)] public static extern int classObj_debug_get(HandleRef self);
  [DllImport(dll)] public static extern void classObj_keyimage_set(HandleRef self, string value);
  [DllImport(dll)] public static extern string classObj_keyimage_get(HandleRef self);
  /// <summary>
  /// clone is independent: changing name, metadata or styles on the copy leaves the source
  /// unchanged.
  /// </summary>
  [DllImport(dll)] public static extern IntPtr classObj_clone(HandleRef self);
  /// <summary>
  /// Both setters return 0 and keep the text as given; null clears it, after which the getter
  /// returns null.
  /// </summary>
  [DllImport(dll)] public static extern int classObj_setExpression(HandleRef self, string expression);
  [DllImport(dll)] public static extern string classObj_getExpressionString(HandleRef self);
  [DllImport(dll)] public static extern int classObj_setText(HandleRef self, string text);
  [DllImport(dll)] public static extern string classObj_getTextString(HandleRef self);
  /// <summary>
  /// An absent key gives null; the key walk follows first-set order and ends with null.
  /// </summary>
  [DllImport(dll)] public static extern string classObj_getMetaData(HandleRef self, string name);
  [DllImport(dll)] public static extern int classObj_setMetaData(HandleRef self, string name, string value);
  [DllImport(dll)] public static extern string classObj_getFirstMetaDataKey(HandleRef self);
  [DllImport(dll)] public static extern string classObj_getNextMetaDataKey(HandleRef self, string lastkey);
  /// <summary>
  /// Draws a width by height box with its top-left at (dstX, dstY) and returns 0; a box not wholly
  /// inside fails and draws nothing, as with 2x2 at (3, 0) in a 4x4 image, which reaches x = 4.
  /// </summary>
  [DllImport(dll)] public static extern int classObj_drawLegendIcon(HandleRef self, HandleRef map, HandleRef layer, int width, int height, HandleRef dstImage, int dstX, int dstY);
  /// <summary>
  /// A null map is an error; in the tests the icons come out black.
  /// </summary>
  [DllImport(dll)] public static extern IntPtr classObj_createLegendIcon(HandleRef self, HandleRef map, HandleRef layer, int width, int height);
  [DllImport(dll)] public static extern IntPtr classObj_getStyle(HandleRef self, int i);
  /// <summary>
  /// insertStyle stores a copy and returns its index, -1 appending; index 3 with two styles fails.
  /// The move calls swap a style with its neighbour and fail when that falls outside
  /// 0..numstyles-1. Failures change nothing.
  /// </summary>
  [DllImport(dll)] public static extern int classObj_insertStyle(HandleRef self, HandleRef style, int index);
  [DllImport(dll)] public static extern IntPtr classObj_removeStyle(HandleRef self, int index);
  [DllImport(dll)] public static extern int classObj_moveStyleUp(HandleRef self, int index);
  [DllImport(dll)] public static extern int classObj_moveStyleDown(HandleRef self, int index);

  /// <summary>
  /// With a file, the PPM there sets size and pixels, so width and height may be 0; without one,
  /// both must be positive and the image starts white. Missing and non-PPM files fail.
  /// </summary>
  [DllImport(dll)] public static extern IntPtr new_imageObj(int width, int height, HandleRef input_format, string file);
  [DllImport(dll)] public static extern void delete_imageObj(HandleRef self);
  [DllImport(dll)] public static extern void imageObj_getBytes(HandleRef self, SWIGByteArrayDelegate callback);
  [DllImport(dll)] public static extern int imageObj_width_get(HandleRef self);
  [DllImport(dll)] public static extern int imageObj_height_get(HandleRef self);
  [DllImport(dll)] public static extern string imageObj_imagepath_get(HandleRef self);
  [DllImport(dll)] public static extern string imageObj_imageurl_get(HandleRef self);
  [DllImport(dll)] public static extern void imageObj_format_set(HandleRef self, HandleRef value);
  [DllImport(dll)] public static extern IntPtr imageObj_format_get(HandleRef self);
  [DllImport(dll)] public static extern void imageObj_renderer_set(HandleRef self, int value);
  [DllImport(dll)] public static extern int imageObj_renderer_get(HandleRef self);
  [DllImport(dll)] public static extern void imageObj_size_set(HandleRef self, int value);
  [DllImport(dll)] public static extern int imageObj_size_get(HandleRef self);
  [DllImport(dll)] public static extern void imageObj_save(HandleRef self, string filename, HandleRef map);
}
