/* Stand-in for the host bridge library that the CyviDor P/Invoke layers import (the build names
 * it after their DllImport string). Plain: no document is open, so document, file and Cos calls
 * give neutral answers (0, NULL). What the program reads back after setting it is kept for real:
 * atoms (a string table), ASText objects (UTF-16 text) and memory (malloc/realloc/free).
 * Only the functions the program reaches on the start-up paths are exported. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

/* ---- memory ---- */
EXPORT void *ASmalloc_f(uint32_t n) { return malloc(n ? n : 1); }
EXPORT void *ASrealloc_f(void *p, uint32_t n) { return realloc(p, n ? n : 1); }
EXPORT void ASfree_f(void *p) { free(p); }

/* ---- atoms: index into a growing table of strings; 0xFFFF is the null atom ---- */
static char **atoms;
static uint16_t natoms, capatoms;

static int atom_find(const char *s)
{
    for (int i = 0; i < natoms; i++)
        if (strcmp(atoms[i], s) == 0) return i;
    return -1;
}

EXPORT uint16_t ASAtomFromString_f(const char *s)
{
    if (!s) return 0xFFFF;
    int i = atom_find(s);
    if (i >= 0) return (uint16_t)i;
    if (natoms == capatoms) {
        capatoms = capatoms ? capatoms * 2 : 256;
        atoms = realloc(atoms, capatoms * sizeof *atoms);
    }
    atoms[natoms] = strdup(s);
    return natoms++;
}

EXPORT uint16_t ASAtomExistsForString_f(const char *s, uint16_t *atom)
{
    int i = s ? atom_find(s) : -1;
    if (i < 0) return 0;
    if (atom) *atom = (uint16_t)i;
    return 1;
}

EXPORT const char *ASAtomGetString_f(uint16_t a) { return a < natoms ? atoms[a] : NULL; }

/* ---- ASText: UTF-16 code units, zero-terminated ---- */
typedef struct { uint16_t *u; size_t n; } Text;
enum { UTF16BE = 0, UTF16HOST = 1, UTF8 = 2, UCS4BE = 3, UCS4HOST = 4 };

static void text_set(Text *t, const uint16_t *u, size_t n)
{
    uint16_t *c = malloc((n + 1) * 2);
    if (n) memcpy(c, u, n * 2);
    c[n] = 0;
    free(t->u);
    t->u = c; t->n = n;
}

static void text_append(uint32_t cp, uint16_t **buf, size_t *len, size_t *cap)
{
    if (*len + 2 >= *cap) { *cap = *cap * 2 + 16; *buf = realloc(*buf, *cap * 2); }
    if (cp >= 0x10000) {
        cp -= 0x10000;
        (*buf)[(*len)++] = (uint16_t)(0xD800 + (cp >> 10));
        (*buf)[(*len)++] = (uint16_t)(0xDC00 + (cp & 0x3FF));
    } else (*buf)[(*len)++] = (uint16_t)cp;
}

/* Decodes text in one of the Unicode formats; len < 0 means "up to the terminator". */
static void text_from_unicode(Text *t, const void *src, int fmt, long len)
{
    uint16_t *buf = NULL; size_t n = 0, cap = 0;
    const uint8_t *b = src;
    if (!src) { text_set(t, NULL, 0); return; }
    if (fmt == UTF8) {
        size_t blen = len < 0 ? strlen((const char *)b) : (size_t)len;
        for (size_t i = 0; i < blen;) {
            uint32_t c = b[i++]; int more = 0;
            if (c >= 0xF0) { c &= 0x07; more = 3; } else if (c >= 0xE0) { c &= 0x0F; more = 2; }
            else if (c >= 0xC0) { c &= 0x1F; more = 1; }
            while (more-- && i < blen) c = (c << 6) | (b[i++] & 0x3F);
            text_append(c, &buf, &n, &cap);
        }
    } else if (fmt == UCS4BE || fmt == UCS4HOST) {
        const uint32_t *w = src;
        for (long i = 0; len < 0 ? w[i] != 0 : i * 4 < len; i++) {
            uint32_t c = w[i];
            if (fmt == UCS4BE) c = __builtin_bswap32(c);
            text_append(c, &buf, &n, &cap);
        }
    } else {
        const uint16_t *w = src;
        for (long i = 0; len < 0 ? w[i] != 0 : i * 2 < len; i++) {
            uint16_t c = w[i];
            if (fmt == UTF16BE) c = (uint16_t)((c >> 8) | (c << 8));
            text_append(c, &buf, &n, &cap);
        }
    }
    text_set(t, buf, n);
    free(buf);
}

/* PDText is either UTF-16BE with a FE FF mark or single-byte text (read here as Latin-1). */
static void text_from_pdtext(Text *t, const char *s, long len)
{
    const uint8_t *b = (const uint8_t *)s;
    size_t blen;
    if (!s) { text_set(t, NULL, 0); return; }
    blen = len < 0 ? strlen(s) : (size_t)len;
    if (blen >= 2 && b[0] == 0xFE && b[1] == 0xFF) {
        if (len < 0) { blen = 2; while (b[blen] || b[blen + 1]) blen += 2; }
        text_from_unicode(t, b + 2, UTF16BE, (long)blen - 2);
        return;
    }
    uint16_t *buf = malloc((blen + 1) * 2);
    for (size_t i = 0; i < blen; i++) buf[i] = b[i];
    text_set(t, buf, blen);
    free(buf);
}

static char *bytes_latin1(const Text *t)
{
    char *s = malloc(t->n + 1);
    for (size_t i = 0; i < t->n; i++) s[i] = t->u[i] < 256 ? (char)t->u[i] : '?';
    s[t->n] = 0;
    return s;
}

EXPORT Text *ASTextNew_f(void) { Text *t = calloc(1, sizeof *t); text_set(t, NULL, 0); return t; }
EXPORT void ASTextDestroy_f(Text *t) { if (t) { free(t->u); free(t); } }

EXPORT Text *ASTextFromUnicode_f(const void *s, short fmt) { Text *t = ASTextNew_f(); text_from_unicode(t, s, fmt, -1); return t; }
EXPORT Text *ASTextFromPDText_f(const char *s) { Text *t = ASTextNew_f(); text_from_pdtext(t, s, -1); return t; }

/* Owned by the text object: valid until the next change or ASTextDestroy. */
EXPORT const uint16_t *ASTextGetUnicode_f(Text *t) { return t ? t->u : NULL; }

/* A copy owned by the caller, released with ASfree: single-byte when the text is plain ASCII,
 * else UTF-16BE with the FE FF mark. */
EXPORT char *ASTextGetPDTextCopy_f(Text *t, int *len)
{
    int wide = 0;
    if (!t) { if (len) *len = 0; return NULL; }
    for (size_t i = 0; i < t->n; i++) if (t->u[i] > 0x7E) wide = 1;
    if (!wide) {
        if (len) *len = (int)t->n;
        return bytes_latin1(t);
    }
    size_t nb = 2 + t->n * 2;
    uint8_t *o = malloc(nb + 2);
    o[0] = 0xFE; o[1] = 0xFF;
    for (size_t i = 0; i < t->n; i++) { o[2 + 2 * i] = t->u[i] >> 8; o[3 + 2 * i] = t->u[i] & 0xFF; }
    o[nb] = o[nb + 1] = 0;
    if (len) *len = (int)nb;
    return (char *)o;
}

/* ---- documents and files: no document is open ---- */
EXPORT void *AVAppGetActiveDoc_f(void) { return NULL; }
EXPORT void *AVDocGetPDDoc_f(void *doc) { (void)doc; return NULL; }
EXPORT uint16_t AVDocClose_f(void *doc, uint16_t noSave) { (void)doc; (void)noSave; return 0; }
EXPORT void *AVDocOpenFromFile_f(void *path, void *fs, void *title) { (void)path; (void)fs; (void)title; return NULL; }
EXPORT void *PDDocGetFile_f(void *doc) { (void)doc; return NULL; }
EXPORT void *PDDocGetCosDoc_f(void *doc) { (void)doc; return NULL; }
EXPORT uint16_t PDDocSaveEx_f(void *doc, short flags, void *path, void *fs, void *mon, void *data)
{ (void)doc; (void)flags; (void)path; (void)fs; (void)mon; (void)data; return 0; }
EXPORT void *ASGetDefaultFileSys_f(void) { return NULL; }
EXPORT void *ASGetDefaultUnicodeFileSys_f(void) { return NULL; }
EXPORT void *ASFileAcquirePathName_f(void *file) { (void)file; return NULL; }
EXPORT void *ASFileSysCreatePathName_f(void *fs, uint16_t type, const void *spec, void *extra)
{ (void)fs; (void)type; (void)spec; (void)extra; return NULL; }
EXPORT void ASFileSysReleasePath_f(void *fs, void *path) { (void)fs; (void)path; }
EXPORT int ASFileSysDisplayASTextFromPath_f(void *fs, void *path, Text *out)
{ (void)fs; (void)path; if (out) text_set(out, NULL, 0); return -1; }

/* ---- Cos objects: 8 bytes by value (OPAQUE_64_BITS), returned in a register; only the null object exists ---- */
typedef struct { int32_t a, b; } CosObj;
EXPORT CosObj CosNewNull_f(void) { CosObj o = { 0, 0 }; return o; }
EXPORT int32_t CosObjGetType_f(CosObj o) { (void)o; return 0; }

/* ---- no document: no bookmarks, no permissions; fixed-point rounding is real ---- */
EXPORT CosObj PDDocGetBookmarkRoot_f(void *doc) { CosObj o = { 0, 0 }; (void)doc; return o; }
EXPORT uint16_t PDBookmarkIsValid_f(CosObj b) { (void)b; return 0; }
EXPORT CosObj PDBookmarkGetFirstChild_f(CosObj b) { CosObj o = { 0, 0 }; (void)b; return o; }
EXPORT CosObj PDBookmarkGetNext_f(CosObj b) { CosObj o = { 0, 0 }; (void)b; return o; }
EXPORT int16_t PDDocPermRequest_f(void *doc, int32_t obj, int32_t opr, void *auth) { (void)doc; (void)obj; (void)opr; (void)auth; return 0; }
EXPORT int32_t ASFixedRoundToInt32_f(int32_t f) { return (int32_t)((f + 0x8000) >> 16); }
