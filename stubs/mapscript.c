/*
 * A stand-in for the native map-drawing library "mapscript", which can't be had here. It holds
 * only the functions that src/mapscriptPINVOKE.cs declares, and does for real what the bindings
 * ask of the records they wrap. The library's build compiles it with gcc into libmapscript.so.
 *
 * Status results are 0 for success, 1 for failure; a failure reports "routine(): reason" through
 * the registered callback. Every string handed out is a fresh malloc'd copy, which the caller
 * frees; string arguments are copied, never kept.
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MS_SUCCESS 0
#define MS_FAILURE 1

/* Field accessors: a plain value, a string (copied both ways), a record held inside the owner. */
#define GET(T, type, name) type T##_##name##_get(T *self) { return self->name; }
#define FIELD(T, type, name) GET(T, type, name) \
  void T##_##name##_set(T *self, type value) { self->name = value; }
#define STRING_GET(T, name) char *T##_##name##_get(T *self) { return copy(self->name); }
#define STRING_FIELD(T, name) STRING_GET(T, name) \
  void T##_##name##_set(T *self, const char *value) { replace(&self->name, value); }
#define RECORD_GET(T, type, name) type *T##_##name##_get(T *self) { return &self->name; }

typedef void (*errorCallback)(const char *message);
static errorCallback onError;

void SWIGRegisterErrorCallback(errorCallback callback) {
  onError = callback;
}

/* Reports "routine(): reason", the reason given as a printf format and its values. */
static void fail(const char *routine, const char *format, ...) {
  char message[1024];
  int n = snprintf(message, sizeof message, "%s(): ", routine);
  va_list values;
  va_start(values, format);
  vsnprintf(message + n, sizeof message - n, format, values);
  va_end(values);
  if (onError) onError(message);
}

static char *copy(const char *s) {
  return s ? strdup(s) : NULL;
}

static void replace(char **field, const char *s) {
  char *old = *field;
  *field = copy(s);
  free(old);
}

/* Records whose contents no binding reads: the stand-in keeps a placeholder for each. */
typedef struct { double size; } labelObj;
typedef struct { double x, y; } pointObj;
typedef struct { int numlines; } shapeObj;
typedef struct { double size; } styleObj;
typedef struct { int numpoints; } labelPathObj;
typedef struct { int id; shapeObj poly; } markerCacheMemberObj;

/* hashTableObj: keys kept in the order they were first set. */
typedef struct hashItem { char *key, *value; struct hashItem *next; } hashItem;
typedef struct { int numitems; hashItem *first; } hashTableObj;

/* The link that holds key, or the null link at the end when it is absent. */
static hashItem **findItem(hashTableObj *t, const char *key) {
  hashItem **p = &t->first;
  while (*p && (!key || strcmp((*p)->key, key) != 0)) p = &(*p)->next;
  return p;
}

static void freeItem(hashItem *i) {
  free(i->key);
  free(i->value);
  free(i);
}

static int hashSet(hashTableObj *t, const char *key, const char *value, const char *routine) {
  if (!key || !*key) {
    fail(routine, "key is null or empty");
    return MS_FAILURE;
  }
  hashItem **p = findItem(t, key);
  if (!*p) {
    *p = calloc(1, sizeof(hashItem));
    (*p)->key = strdup(key);
    t->numitems++;
  }
  replace(&(*p)->value, value);
  return MS_SUCCESS;
}

static void hashCopy(hashTableObj *dst, hashTableObj *src, const char *routine) {
  for (hashItem *i = src->first; i; i = i->next) hashSet(dst, i->key, i->value, routine);
}

hashTableObj *new_hashTableObj(void) {
  return calloc(1, sizeof(hashTableObj));
}

void hashTableObj_clear(hashTableObj *t) {
  while (t->first) {
    hashItem *i = t->first;
    t->first = i->next;
    freeItem(i);
  }
  t->numitems = 0;
}

void delete_hashTableObj(hashTableObj *t) {
  hashTableObj_clear(t);
  free(t);
}

GET(hashTableObj, int, numitems)

int hashTableObj_set(hashTableObj *t, const char *key, const char *value) {
  return hashSet(t, key, value, "hashTableObj_set");
}

char *hashTableObj_get(hashTableObj *t, const char *key, const char *default_value) {
  hashItem *i = *findItem(t, key);
  return copy(i ? i->value : default_value);
}

int hashTableObj_remove(hashTableObj *t, const char *key) {
  hashItem **p = findItem(t, key), *i = *p;
  if (!i) return MS_FAILURE;
  *p = i->next;
  freeItem(i);
  t->numitems--;
  return MS_SUCCESS;
}

char *hashTableObj_nextKey(hashTableObj *t, const char *prevkey) {
  hashItem *i = t->first;
  if (prevkey) {
    i = *findItem(t, prevkey);
    if (i) i = i->next;
  }
  return i ? strdup(i->key) : NULL;
}

/* colorObj */
typedef struct { int pen, red, green, blue; } colorObj;

colorObj *new_colorObj(int red, int green, int blue, int pen) {
  colorObj *c = malloc(sizeof(colorObj));
  c->red = red;
  c->green = green;
  c->blue = blue;
  c->pen = pen;
  return c;
}

void delete_colorObj(colorObj *c) {
  free(c);
}

FIELD(colorObj, int, pen)
FIELD(colorObj, int, red)
FIELD(colorObj, int, green)
FIELD(colorObj, int, blue)

int colorObj_setRGB(colorObj *c, int red, int green, int blue) {
  if (red < 0 || red > 255 || green < 0 || green > 255 || blue < 0 || blue > 255) {
    fail("colorObj_setRGB", "red, green and blue must each lie in 0..255");
    return MS_FAILURE;
  }
  c->red = red;
  c->green = green;
  c->blue = blue;
  return MS_SUCCESS;
}

int colorObj_setHex(colorObj *c, const char *hex) {
  unsigned int red, green, blue;
  if (!hex || strlen(hex) != 7 || hex[0] != '#' || strspn(hex + 1, "0123456789abcdefABCDEF") != 6) {
    fail("colorObj_setHex", "expected '#' and six hex digits");
    return MS_FAILURE;
  }
  sscanf(hex + 1, "%2x%2x%2x", &red, &green, &blue);
  c->red = red;
  c->green = green;
  c->blue = blue;
  return MS_SUCCESS;
}

char *colorObj_toHex(colorObj *c) {
  char *hex = malloc(8);
  snprintf(hex, 8, "#%02x%02x%02x", c->red & 0xff, c->green & 0xff, c->blue & 0xff);
  return hex;
}

/* errorObj: one record of a chain. */
typedef struct errorObj { int code; char *routine, *message; struct errorObj *next; } errorObj;

errorObj *new_errorObj(void) {
  errorObj *e = calloc(1, sizeof(errorObj));
  e->routine = strdup("");
  e->message = strdup("");
  return e;
}

void delete_errorObj(errorObj *e) {
  free(e->routine);
  free(e->message);
  free(e);
}

FIELD(errorObj, int, code)
STRING_FIELD(errorObj, routine)
STRING_FIELD(errorObj, message)

errorObj *errorObj_next(errorObj *e) {
  return e->next;
}

/* fontSetObj */
typedef struct { char *filename; hashTableObj fonts; } fontSetObj;

fontSetObj *new_fontSetObj(void) {
  return calloc(1, sizeof(fontSetObj));
}

void delete_fontSetObj(fontSetObj *f) {
  hashTableObj_clear(&f->fonts);
  free(f->filename);
  free(f);
}

STRING_GET(fontSetObj, filename)
RECORD_GET(fontSetObj, hashTableObj, fonts)

int fontSetObj_numfonts_get(fontSetObj *f) {
  return f->fonts.numitems;
}

void fontSetObj_fonts_set(fontSetObj *f, hashTableObj *fonts) {
  if (fonts == &f->fonts) return;
  hashTableObj_clear(&f->fonts);
  hashCopy(&f->fonts, fonts, "fontSetObj_fonts_set");
}

/* intarray: n ints, read and written unchecked. */
int *new_intarray(int nelements) {
  return calloc(nelements, sizeof(int));
}

void delete_intarray(int *a) {
  free(a);
}

int intarray_getitem(int *a, int index) {
  return a[index];
}

void intarray_setitem(int *a, int index, int value) {
  a[index] = value;
}

int *intarray_cast(int *a) {
  return a;
}

int *intarray_frompointer(int *p) {
  return p;
}

/* labelCacheMemberObj and labelCacheObj */
typedef struct {
  char *text;
  double featuresize;
  styleObj *styles;
  int numstyles;
  labelObj label;
  int layerindex, classindex, tileindex, shapeindex;
  pointObj point;
  shapeObj poly;
  int status;
  labelPathObj *labelpath;
} labelCacheMemberObj;

static void freeMember(labelCacheMemberObj *m) {
  free(m->text);
  free(m->styles);
  free(m->labelpath);
  memset(m, 0, sizeof(labelCacheMemberObj));
}

labelCacheMemberObj *new_labelCacheMemberObj(void) {
  return calloc(1, sizeof(labelCacheMemberObj));
}

void delete_labelCacheMemberObj(labelCacheMemberObj *m) {
  freeMember(m);
  free(m);
}

STRING_GET(labelCacheMemberObj, text)
GET(labelCacheMemberObj, double, featuresize)
GET(labelCacheMemberObj, styleObj *, styles)
GET(labelCacheMemberObj, int, numstyles)
RECORD_GET(labelCacheMemberObj, labelObj, label)
GET(labelCacheMemberObj, int, layerindex)
GET(labelCacheMemberObj, int, classindex)
GET(labelCacheMemberObj, int, tileindex)
GET(labelCacheMemberObj, int, shapeindex)
RECORD_GET(labelCacheMemberObj, pointObj, point)
RECORD_GET(labelCacheMemberObj, shapeObj, poly)
GET(labelCacheMemberObj, int, status)
GET(labelCacheMemberObj, labelPathObj *, labelpath)

#define LABELCACHESIZE 1000
#define MARKERCACHESIZE 500

typedef struct {
  labelCacheMemberObj *labels;
  int numlabels, cachesize;
  markerCacheMemberObj *markers;
  int nummarkers, markercachesize;
} labelCacheObj;

labelCacheObj *new_labelCacheObj(void) {
  labelCacheObj *c = calloc(1, sizeof(labelCacheObj));
  c->cachesize = LABELCACHESIZE;
  c->labels = calloc(LABELCACHESIZE, sizeof(labelCacheMemberObj));
  c->markercachesize = MARKERCACHESIZE;
  c->markers = calloc(MARKERCACHESIZE, sizeof(markerCacheMemberObj));
  return c;
}

void labelCacheObj_freeCache(labelCacheObj *c) {
  for (int i = 0; i < c->numlabels; i++) freeMember(&c->labels[i]);
  c->numlabels = 0;
  c->nummarkers = 0;
}

void delete_labelCacheObj(labelCacheObj *c) {
  labelCacheObj_freeCache(c);
  free(c->labels);
  free(c->markers);
  free(c);
}

GET(labelCacheObj, labelCacheMemberObj *, labels)
GET(labelCacheObj, int, numlabels)
GET(labelCacheObj, int, cachesize)
GET(labelCacheObj, markerCacheMemberObj *, markers)
GET(labelCacheObj, int, nummarkers)
GET(labelCacheObj, int, markercachesize)

/* styleObj, layerObj and classObj: a layer owns the classes made in it, a class its styles. */
styleObj *new_styleObj(void) {
  return calloc(1, sizeof(styleObj));
}

void delete_styleObj(styleObj *s) {
  free(s);
}

static styleObj *copyStyle(styleObj *s) {
  styleObj *c = malloc(sizeof(styleObj));
  *c = *s;
  return c;
}

typedef struct classObj classObj;
typedef struct { int numclasses; classObj **classes; } layerObj;

struct classObj {
  int status, numstyles, type, debug;
  labelObj label;
  char *name, *title, *template, *keyimage, *expression, *text;
  hashTableObj metadata;
  double minscale, maxscale;
  layerObj *layer;
  styleObj **styles;
};

classObj *new_classObj(layerObj *layer) {
  classObj *c = calloc(1, sizeof(classObj));
  if (layer) {
    layer->classes = realloc(layer->classes, (layer->numclasses + 1) * sizeof(classObj *));
    layer->classes[layer->numclasses++] = c;
    c->layer = layer;
  }
  return c;
}

void delete_classObj(classObj *c) {
  for (int i = 0; i < c->numstyles; i++) free(c->styles[i]);
  free(c->styles);
  free(c->name);
  free(c->title);
  free(c->template);
  free(c->keyimage);
  free(c->expression);
  free(c->text);
  hashTableObj_clear(&c->metadata);
  free(c);
}

layerObj *new_layerObj(void) {
  return calloc(1, sizeof(layerObj));
}

void delete_layerObj(layerObj *l) {
  for (int i = 0; i < l->numclasses; i++) delete_classObj(l->classes[i]);
  free(l->classes);
  free(l);
}

FIELD(classObj, int, status)
FIELD(classObj, int, numstyles)
STRING_FIELD(classObj, name)
STRING_FIELD(classObj, title)
STRING_FIELD(classObj, template)
FIELD(classObj, int, type)
FIELD(classObj, double, minscale)
FIELD(classObj, double, maxscale)
FIELD(classObj, layerObj *, layer)
FIELD(classObj, int, debug)
STRING_FIELD(classObj, keyimage)
RECORD_GET(classObj, labelObj, label)
RECORD_GET(classObj, hashTableObj, metadata)

void classObj_label_set(classObj *c, labelObj *label) {
  c->label = *label;
}

void classObj_metadata_set(classObj *c, hashTableObj *metadata) {
  hashCopy(&c->metadata, metadata, "classObj_metadata_set");
}

/* A standalone copy: it shares no record with the original and belongs to no layer. */
classObj *classObj_clone(classObj *c) {
  classObj *n = malloc(sizeof(classObj));
  *n = *c;
  n->layer = NULL;
  n->name = copy(c->name);
  n->title = copy(c->title);
  n->template = copy(c->template);
  n->keyimage = copy(c->keyimage);
  n->expression = copy(c->expression);
  n->text = copy(c->text);
  memset(&n->metadata, 0, sizeof(hashTableObj));
  hashCopy(&n->metadata, &c->metadata, "classObj_clone");
  n->styles = malloc(c->numstyles * sizeof(styleObj *));
  for (int i = 0; i < c->numstyles; i++) n->styles[i] = copyStyle(c->styles[i]);
  return n;
}

int classObj_setExpression(classObj *c, const char *expression) {
  replace(&c->expression, expression);
  return MS_SUCCESS;
}

char *classObj_getExpressionString(classObj *c) {
  return copy(c->expression);
}

int classObj_setText(classObj *c, const char *text) {
  replace(&c->text, text);
  return MS_SUCCESS;
}

char *classObj_getTextString(classObj *c) {
  return copy(c->text);
}

char *classObj_getMetaData(classObj *c, const char *name) {
  return hashTableObj_get(&c->metadata, name, NULL);
}

int classObj_setMetaData(classObj *c, const char *name, const char *value) {
  return hashSet(&c->metadata, name, value, "classObj_setMetaData");
}

char *classObj_getFirstMetaDataKey(classObj *c) {
  return hashTableObj_nextKey(&c->metadata, NULL);
}

char *classObj_getNextMetaDataKey(classObj *c, const char *lastkey) {
  return hashTableObj_nextKey(&c->metadata, lastkey);
}

/* Reports an index outside 0..last. */
static int badStyleIndex(int index, int last, const char *routine) {
  if (index >= 0 && index <= last) return 0;
  fail(routine, "invalid style index %d", index);
  return 1;
}

styleObj *classObj_getStyle(classObj *c, int i) {
  if (badStyleIndex(i, c->numstyles - 1, "classObj_getStyle")) return NULL;
  return c->styles[i];
}

int classObj_insertStyle(classObj *c, styleObj *style, int index) {
  if (index == -1) index = c->numstyles;
  if (badStyleIndex(index, c->numstyles, "classObj_insertStyle")) return MS_FAILURE;
  c->styles = realloc(c->styles, (c->numstyles + 1) * sizeof(styleObj *));
  memmove(&c->styles[index + 1], &c->styles[index], (c->numstyles - index) * sizeof(styleObj *));
  c->styles[index] = copyStyle(style);
  c->numstyles++;
  return index;
}

styleObj *classObj_removeStyle(classObj *c, int index) {
  if (badStyleIndex(index, c->numstyles - 1, "classObj_removeStyle")) return NULL;
  styleObj *s = c->styles[index];
  memmove(&c->styles[index], &c->styles[index + 1], (c->numstyles - index - 1) * sizeof(styleObj *));
  c->numstyles--;
  return s;
}

/* Swaps style index with style to; both must lie in 0..numstyles-1. */
static int swapStyles(classObj *c, int index, int to, const char *routine) {
  if (index < 0 || to < 0 || index >= c->numstyles || to >= c->numstyles) {
    fail(routine, "cannot move style %d to %d", index, to);
    return MS_FAILURE;
  }
  styleObj *s = c->styles[index];
  c->styles[index] = c->styles[to];
  c->styles[to] = s;
  return MS_SUCCESS;
}

int classObj_moveStyleUp(classObj *c, int index) {
  return swapStyles(c, index, index - 1, "classObj_moveStyleUp");
}

int classObj_moveStyleDown(classObj *c, int index) {
  return swapStyles(c, index, index + 1, "classObj_moveStyleDown");
}

/* outputFormatObj, mapObj and imageObj: images are RGB pixels, and the one format is binary PPM. */
typedef struct { const char *name; } outputFormatObj;
static outputFormatObj ppmFormat = { "PPM" };

typedef struct { outputFormatObj *outputformat; } mapObj;

mapObj *new_mapObj(void) {
  mapObj *m = malloc(sizeof(mapObj));
  m->outputformat = &ppmFormat;
  return m;
}

void delete_mapObj(mapObj *m) {
  free(m);
}

typedef struct {
  int width, height;
  char *imagepath, *imageurl;
  outputFormatObj *format;
  int renderer, size;
  unsigned char *pixels;
} imageObj;

static imageObj *whiteImage(int width, int height, outputFormatObj *format) {
  imageObj *img = calloc(1, sizeof(imageObj));
  img->width = width;
  img->height = height;
  img->format = format ? format : &ppmFormat;
  img->pixels = malloc((size_t)width * height * 3);
  memset(img->pixels, 255, (size_t)width * height * 3);
  return img;
}

void delete_imageObj(imageObj *img) {
  free(img->pixels);
  free(img->imagepath);
  free(img->imageurl);
  free(img);
}

/* A blank image, or with a file given, the PPM image that save wrote to it. */
imageObj *new_imageObj(int width, int height, outputFormatObj *format, const char *file) {
  if (!file || !*file) {
    if (width >= 1 && height >= 1) return whiteImage(width, height, format);
    fail("new_imageObj", "invalid image size %dx%d", width, height);
    return NULL;
  }
  FILE *f = fopen(file, "rb");
  if (!f) {
    fail("new_imageObj", "cannot open %s", file);
    return NULL;
  }
  imageObj *img = NULL;
  int maxval;
  if (fscanf(f, "P6 %d %d %d", &width, &height, &maxval) == 3 && width >= 1 && height >= 1
      && maxval == 255 && fgetc(f) != EOF) {
    img = whiteImage(width, height, format);
    if (fread(img->pixels, 3, (size_t)width * height, f) != (size_t)width * height) {
      delete_imageObj(img);
      img = NULL;
    }
  }
  fclose(f);
  if (!img) fail("new_imageObj", "%s is not a PPM image", file);
  return img;
}

GET(imageObj, int, width)
GET(imageObj, int, height)
STRING_GET(imageObj, imagepath)
STRING_GET(imageObj, imageurl)
FIELD(imageObj, outputFormatObj *, format)
FIELD(imageObj, int, renderer)
FIELD(imageObj, int, size)

/* The image in its format: the P6 header, then the pixels. */
static unsigned char *encode(imageObj *img, int *size) {
  char header[64];
  int n = snprintf(header, sizeof header, "P6\n%d %d\n255\n", img->width, img->height);
  size_t pixels = (size_t)img->width * img->height * 3;
  unsigned char *data = malloc(n + pixels);
  memcpy(data, header, n);
  memcpy(data + n, img->pixels, pixels);
  *size = n + pixels;
  return data;
}

void imageObj_getBytes(imageObj *img, void (*callback)(unsigned char *data, int size)) {
  int size;
  unsigned char *data = encode(img, &size);
  callback(data, size);
  free(data);
}

void imageObj_save(imageObj *img, const char *filename, mapObj *map) {
  FILE *f = fopen(filename, "wb");
  if (!f) {
    fail("imageObj_save", "cannot open %s", filename);
    return;
  }
  int size;
  unsigned char *data = encode(img, &size);
  fwrite(data, 1, size, f);
  fclose(f);
  free(data);
}

/* Legend icons: the renderer is not rebuilt here, so an icon is a plain black box. */
static void blackBox(imageObj *img, int x, int y, int width, int height) {
  for (int row = y; row < y + height; row++)
    memset(img->pixels + ((size_t)row * img->width + x) * 3, 0, (size_t)width * 3);
}

imageObj *classObj_createLegendIcon(classObj *c, mapObj *map, layerObj *layer, int width, int height) {
  if (!map) {
    fail("classObj_createLegendIcon", "a map is required");
    return NULL;
  }
  imageObj *icon = new_imageObj(width, height, map->outputformat, NULL);
  if (icon) blackBox(icon, 0, 0, width, height);
  return icon;
}

int classObj_drawLegendIcon(classObj *c, mapObj *map, layerObj *layer, int width, int height,
                            imageObj *dst, int x, int y) {
  if (x < 0 || y < 0 || width < 0 || height < 0 || x + width > dst->width || y + height > dst->height) {
    fail("classObj_drawLegendIcon", "the %dx%d box at (%d, %d) does not lie inside the %dx%d image",
         width, height, x, y, dst->width, dst->height);
    return MS_FAILURE;
  }
  blackBox(dst, x, y, width, height);
  return MS_SUCCESS;
}
