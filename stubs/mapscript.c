/*
 * A stand-in for the native map-drawing library "mapscript", which can't be had here. It holds
 * only the functions that src/mapscriptPINVOKE.cs declares, and does for real what the bindings
 * ask of the records they wrap. The library's build compiles it with gcc into libmapscript.so.
 *
 * Status results are 0 for success, 1 for failure; a failure reports "routine(): reason" through
 * the registered callback. Every string handed out is a fresh malloc'd copy, which the caller
 * frees; string arguments are copied, never kept.
 */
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

static void fail(const char *routine, const char *reason) {
  char message[512];
  snprintf(message, sizeof message, "%s(): %s", routine, reason);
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
