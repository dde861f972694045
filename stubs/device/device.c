/*
 * Stand-in for the Windows Mobile device and the two native renderers that the library calls:
 * coredll (windows, device contexts, memory), gx.dll, PocketFrogCWrapper.dll and GapiDraw.dll.
 * It rebuilds none of them. The device has one screen of 240x320 pixels in 16-bit 5-6-5;
 * surfaces, display back buffers and DIBs hold real pixels, device contexts draw on them, and
 * the drawing calls that the effects use move those pixels. Calls that nothing in the library
 * reaches for its effects accept the call and do nothing. Handles are small numbers, as on the
 * device. Lanrolia.dll.config maps the libraries' names to this one.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define SCREEN_W 240
#define SCREEN_H 320
#define FOREGROUND_WINDOW 0x10
#define TASK_BAR 0x11

typedef intptr_t handle;

enum { PIXELS = 1, RECT, POINT, RASTER, DISPLAY, DC, GAPI };

typedef struct {
	int kind;
	int r[4];        /* RECT: left, top, right, bottom; POINT: x, y; PIXELS, RASTER: clip */
	int clip;        /* PIXELS, RASTER: whether r holds a clip rectangle */
	int w, h, bpp;   /* PIXELS: 16 (5-6-5, top-down rows) or 24 (BGR, rows 4-byte aligned) */
	int bottomUp;    /* PIXELS of 24 bits: the last row comes first */
	int mask;        /* PIXELS: PocketFrog colour mask */
	unsigned char *px;
	handle target;   /* RASTER, DC: pixels drawn on; DISPLAY, GAPI: back buffer */
} obj;

static obj *objs;
static handle count, capacity;

/* Handles are indexes into objs; 0 is no object, 1 the screen. They are not reused. */
static handle create(int kind)
{
	if (count == capacity) {
		capacity = capacity ? capacity * 2 : 1024;
		objs = realloc(objs, capacity * sizeof(obj));
	}
	memset(&objs[count], 0, sizeof(obj));
	objs[count].kind = kind;
	return count++;
}

static obj *get(handle h, int kind)
{
	return h > 0 && h < count && objs[h].kind == kind ? &objs[h] : NULL;
}

static void destroy(handle h)
{
	if (h > 1 && h < count) {
		if (objs[h].kind == PIXELS)
			free(objs[h].px);
		objs[h].kind = 0;
	}
}

static handle rect(int l, int t, int r, int b)
{
	handle h = create(RECT);
	objs[h].r[0] = l;
	objs[h].r[1] = t;
	objs[h].r[2] = r;
	objs[h].r[3] = b;
	return h;
}

static handle point(int x, int y)
{
	handle h = rect(x, y, 0, 0);
	objs[h].kind = POINT;
	return h;
}

static int stride(obj *p)
{
	return p->bpp == 16 ? p->w * 2 : (p->w * 3 + 3) & ~3;
}

static handle pixels(int w, int h, int bpp)
{
	handle s;
	obj *p;
	if (w <= 0 || h <= 0)
		return 0;
	s = create(PIXELS);
	p = &objs[s];
	p->w = w;
	p->h = h;
	p->bpp = bpp;
	p->px = calloc(h, stride(p));
	return s;
}

__attribute__((constructor)) static void screen(void)
{
	create(0);
	pixels(SCREEN_W, SCREEN_H, 16);
}

static unsigned char *at(obj *p, int x, int y)
{
	if (p->bpp == 24 && p->bottomUp)
		y = p->h - 1 - y;
	return p->px + y * stride(p) + x * (p->bpp / 8);
}

static unsigned get565(obj *p, int x, int y)
{
	unsigned char *b = at(p, x, y);
	if (p->bpp == 16)
		return *(uint16_t *)b;
	return ((b[2] >> 3) << 11) | ((b[1] >> 2) << 5) | (b[0] >> 3);
}

static void set565(obj *p, int x, int y, unsigned c)
{
	unsigned char *b = at(p, x, y);
	unsigned r = c >> 11, g = (c >> 5) & 63, bl = c & 31;
	if (p->bpp == 16) {
		*(uint16_t *)b = (uint16_t)c;
		return;
	}
	b[0] = (unsigned char)(bl << 3 | bl >> 2);
	b[1] = (unsigned char)(g << 2 | g >> 4);
	b[2] = (unsigned char)(r << 3 | r >> 2);
}

/* The part of p that drawing may touch: p itself, cut to the clip rectangle if one is set. */
static void box(obj *p, obj *clipper, int *b)
{
	b[0] = 0;
	b[1] = 0;
	b[2] = p->w;
	b[3] = p->h;
	if (clipper && clipper->clip) {
		if (clipper->r[0] > b[0]) b[0] = clipper->r[0];
		if (clipper->r[1] > b[1]) b[1] = clipper->r[1];
		if (clipper->r[2] < b[2]) b[2] = clipper->r[2];
		if (clipper->r[3] < b[3]) b[3] = clipper->r[3];
	}
}

static void fill(obj *p, obj *clipper, int l, int t, int r, int b, unsigned c)
{
	int k[4], x, y;
	if (!p)
		return;
	box(p, clipper, k);
	for (y = t > k[1] ? t : k[1]; y < b && y < k[3]; y++)
		for (x = l > k[0] ? l : k[0]; x < r && x < k[2]; x++)
			set565(p, x, y, c);
}

/* Stretches rectangle s of src onto rectangle d of dst; rectangles of one size copy. */
static void stretch(obj *dst, obj *clipper, const int *d, obj *src, const int *s)
{
	int k[4], x, y, sx, sy;
	int dw = d[2] - d[0], dh = d[3] - d[1], sw = s[2] - s[0], sh = s[3] - s[1];
	if (!dst || !src || dw <= 0 || dh <= 0 || sw <= 0 || sh <= 0)
		return;
	box(dst, clipper, k);
	for (y = d[1] > k[1] ? d[1] : k[1]; y < d[3] && y < k[3]; y++) {
		sy = s[1] + (int)((long long)(y - d[1]) * sh / dh);
		if (sy < 0 || sy >= src->h)
			continue;
		for (x = d[0] > k[0] ? d[0] : k[0]; x < d[2] && x < k[2]; x++) {
			sx = s[0] + (int)((long long)(x - d[0]) * sw / dw);
			if (sx >= 0 && sx < src->w)
				set565(dst, x, y, get565(src, sx, sy));
		}
	}
}

static void copy(obj *dst, obj *clipper, int x, int y, obj *src, const int *s)
{
	int whole[4] = { 0, 0, src ? src->w : 0, src ? src->h : 0 }, d[4];
	if (!s)
		s = whole;
	d[0] = x;
	d[1] = y;
	d[2] = x + s[2] - s[0];
	d[3] = y + s[3] - s[1];
	stretch(dst, clipper, d, src, s);
}

static const int *rectOf(handle h)
{
	obj *r = get(h, RECT);
	return r ? r->r : NULL;
}

/* A new object of the given kind on target, the pixels it draws on or holds. */
static handle on(int kind, handle target)
{
	handle h = create(kind);
	objs[h].target = target;
	return h;
}

static obj *pixelsOf(handle h, int kind)
{
	obj *o = get(h, kind);
	return o ? get(o->target, PIXELS) : NULL;
}

/* ---- coredll ---- */

int SystemParametersInfo(unsigned action, unsigned size, char *buffer, int winIni)
{
	const char *platform = getenv("DEVICE_PLATFORM");
	if (!platform)
		platform = "PocketPC";
	if (action != 257 || strlen(platform) + 1 > size)
		return 0;
	memcpy(buffer, platform, strlen(platform) + 1);
	return 1;
}

handle FindWindow(const char *className, const char *name)
{
	return className && (!strcmp(className, "HHTaskBar") || !strcmp(className, "Tray")) ? TASK_BAR : 0;
}

int InvalidateRect(handle window, void *rect, int erase)
{
	return 1;
}

handle GetForegroundWindow(void)
{
	return FOREGROUND_WINDOW;
}

/* Every window's device context draws on the screen. */
handle GetDC(handle window)
{
	return on(DC, 1);
}

handle ReleaseDC(handle window, handle dc)
{
	destroy(dc);
	return 1;
}

handle CreateCompatibleDC(handle dc)
{
	return on(DC, 0);
}

handle DeleteDC(handle dc)
{
	destroy(dc);
	return 1;
}

int DeleteObject(handle object)
{
	if (!get(object, PIXELS))
		return 0;
	destroy(object);
	return 1;
}

handle SelectObject(handle dc, handle object)
{
	obj *d = get(dc, DC);
	handle old;
	if (!d || !get(object, PIXELS))
		return 0;
	old = d->target;
	d->target = object;
	return old;
}

typedef struct {
	int32_t size, width, height;
	int16_t planes, bitCount;
	int32_t compression, sizeImage, xPelsPerMeter, yPelsPerMeter, clrUsed, clrImportant;
} bitmapinfo;

handle CreateDIBSection(handle dc, const bitmapinfo *bi, unsigned usage, void **bits, handle section, unsigned offset)
{
	handle dib = bi->bitCount == 24 ? pixels(bi->width, abs(bi->height), 24) : 0;
	if (dib) {
		objs[dib].bottomUp = bi->height > 0;
		*bits = objs[dib].px;
	}
	return dib;
}

int StretchBlt(handle dst, int x, int y, int w, int h, handle src, int sx, int sy, int sw, int sh, unsigned rop)
{
	int d[4] = { x, y, x + w, y + h }, s[4] = { sx, sy, sx + sw, sy + sh };
	stretch(pixelsOf(dst, DC), NULL, d, pixelsOf(src, DC), s);
	return 1;
}

int BitBlt(handle dst, int x, int y, int w, int h, handle src, int sx, int sy, unsigned rop)
{
	return StretchBlt(dst, x, y, w, h, src, sx, sy, w, h, rop);
}

void *LocalAlloc(unsigned flags, int size)
{
	return calloc(1, size);
}

void *LocalFree(void *memory)
{
	free(memory);
	return NULL;
}

/* ---- gx.dll: mapped from ?GXCloseInput@@YAHXZ ---- */

int GXCloseInput(void)
{
	return 1;
}

/* ---- PocketFrogCWrapper.dll ---- */

typedef struct {
	uint32_t width, height;
	int32_t orientation, swapEffect;
} displayparameters;

handle display_create(handle window, const displayparameters *parameters)
{
	return on(DISPLAY, pixels(parameters->width, parameters->height, 16));
}

void display_destroy(handle d)
{
	obj *p = get(d, DISPLAY);
	if (p) {
		destroy(p->target);
		destroy(d);
	}
}

handle display_getbackbuffer(handle d)
{
	obj *p = get(d, DISPLAY);
	return p ? p->target : 0;
}

/* Copies the back buffer, or the given part of it, to the screen. */
void display_update(handle d, handle r)
{
	obj *buffer = pixelsOf(d, DISPLAY);
	const int *s = rectOf(r);
	copy(&objs[1], NULL, s ? s[0] : 0, s ? s[1] : 0, buffer, s);
}

handle image_loadimagefromfile(const char *file) { return 0; }
handle image_loadimagefromresource(unsigned id, const char *resourceClass, handle module) { return 0; }
int image_saveimage(handle surface, const char *file) { return 0; }

handle surface_create(int w, int h)
{
	return pixels(w, h, 16);
}

void surface_destroy(handle s)
{
	if (get(s, PIXELS))
		destroy(s);
}

handle surface_clone(handle s)
{
	obj *p = get(s, PIXELS);
	handle c = p ? pixels(p->w, p->h, p->bpp) : 0;
	if (c) {
		p = &objs[s];
		memcpy(objs[c].px, p->px, (size_t)p->h * stride(p));
		objs[c].bottomUp = p->bottomUp;
		objs[c].mask = p->mask;
	}
	return c;
}

unsigned surface_getwidth(handle s)
{
	obj *p = get(s, PIXELS);
	return p ? p->w : 0;
}

unsigned surface_getheight(handle s)
{
	obj *p = get(s, PIXELS);
	return p ? p->h : 0;
}

int display_getwidth(handle d) { return (int)surface_getwidth(display_getbackbuffer(d)); }
int display_getheight(handle d) { return (int)surface_getheight(display_getbackbuffer(d)); }

void surface_setcolormask(handle s, int mask)
{
	obj *p = get(s, PIXELS);
	if (p)
		p->mask = mask;
}

int surface_getcolormask(handle s)
{
	obj *p = get(s, PIXELS);
	return p ? p->mask : 0;
}

int surface_unlock(handle s, int discard) { return 0; }

handle surface_getdc(handle s, int discard)
{
	return get(s, PIXELS) ? on(DC, s) : 0;
}

int surface_releasedc(handle s, handle dc)
{
	destroy(dc);
	return 1;
}

handle point_create(void) { return point(0, 0); }
handle point_createfromcoords(int x, int y) { return point(x, y); }

void point_set(handle p, int x, int y)
{
	obj *o = get(p, POINT);
	if (o) {
		o->r[0] = x;
		o->r[1] = y;
	}
}

void point_translate(handle p, int dx, int dy)
{
	obj *o = get(p, POINT);
	if (o)
		point_set(p, o->r[0] + dx, o->r[1] + dy);
}

handle point_opoverrideplus(handle p, handle q)
{
	obj *a = get(p, POINT), *b = get(q, POINT);
	return a && b ? point(a->r[0] + b->r[0], a->r[1] + b->r[1]) : 0;
}

static const int *pointOf(handle h)
{
	obj *p = get(h, POINT);
	return p ? p->r : NULL;
}

handle rect_create(void) { return rect(0, 0, 0, 0); }
handle rect_createfromcoords(int l, int t, int r, int b) { return rect(l, t, r, b); }

handle rect_createfromrect(handle r)
{
	const int *o = rectOf(r);
	return o ? rect(o[0], o[1], o[2], o[3]) : 0;
}

handle rect_createfrompointwidthheight(handle p, int w, int h)
{
	const int *o = pointOf(p);
	return o ? rect(o[0], o[1], o[0] + w, o[1] + h) : 0;
}

handle rect_createfrompoints(handle p1, handle p2)
{
	const int *a = pointOf(p1), *b = pointOf(p2);
	return a && b ? rect(a[0], a[1], b[0], b[1]) : 0;
}

int rect_getwidth(handle r) { const int *o = rectOf(r); return o ? o[2] - o[0] : 0; }
int rect_getheight(handle r) { const int *o = rectOf(r); return o ? o[3] - o[1] : 0; }
int rect_isempty(handle r) { return rect_getwidth(r) <= 0 || rect_getheight(r) <= 0; }

int rect_contains(handle r, handle p)
{
	const int *o = rectOf(r), *q = pointOf(p);
	return o && q && q[0] >= o[0] && q[1] >= o[1] && q[0] < o[2] && q[1] < o[3];
}

void rect_set(handle r, int l, int t, int rr, int b)
{
	obj *o = get(r, RECT);
	if (o) {
		o->r[0] = l;
		o->r[1] = t;
		o->r[2] = rr;
		o->r[3] = b;
	}
}

static void extend(handle r, int l, int t, int rr, int b)
{
	const int *o = rectOf(r);
	if (o)
		rect_set(r, l < o[0] ? l : o[0], t < o[1] ? t : o[1], rr > o[2] ? rr : o[2], b > o[3] ? b : o[3]);
}

void rect_extendusingpoint(handle r, handle p)
{
	const int *q = pointOf(p);
	if (q)
		extend(r, q[0], q[1], q[0] + 1, q[1] + 1);
}

void rect_extendusingrect(handle r, handle other)
{
	const int *o = rectOf(other);
	if (o)
		extend(r, o[0], o[1], o[2], o[3]);
}

void rect_intersect(handle r, handle other)
{
	const int *a = rectOf(r), *b = rectOf(other);
	if (a && b)
		rect_set(r, a[0] > b[0] ? a[0] : b[0], a[1] > b[1] ? a[1] : b[1], a[2] < b[2] ? a[2] : b[2], a[3] < b[3] ? a[3] : b[3]);
}

void rect_translateusingdeltas(handle r, int dx, int dy)
{
	const int *o = rectOf(r);
	if (o)
		rect_set(r, o[0] + dx, o[1] + dy, o[2] + dx, o[3] + dy);
}

void rect_translateusingpoint(handle r, handle p)
{
	const int *q = pointOf(p);
	if (q)
		rect_translateusingdeltas(r, q[0], q[1]);
}

void rect_movetocoords(handle r, int x, int y)
{
	const int *o = rectOf(r);
	if (o)
		rect_translateusingdeltas(r, x - o[0], y - o[1]);
}

void rect_movetopoint(handle r, handle p)
{
	const int *q = pointOf(p);
	if (q)
		rect_movetocoords(r, q[0], q[1]);
}

handle rasterizer_create(handle target)
{
	return on(RASTER, target);
}

/* The rasterizer's target; the rasterizer itself holds the clip rectangle. */
static obj *targetOf(handle r)
{
	return pixelsOf(r, RASTER);
}

void rasterizer_blitusingcoords(handle r, int x, int y, handle source, handle srcRect)
{
	copy(targetOf(r), get(r, RASTER), x, y, get(source, PIXELS), rectOf(srcRect));
}

void rasterizer_blitusingpoint(handle r, handle p, handle source, handle srcRect)
{
	const int *q = pointOf(p);
	if (q)
		rasterizer_blitusingcoords(r, q[0], q[1], source, srcRect);
}

void rasterizer_blitstretch(handle r, handle dest, handle source, handle srcRect)
{
	obj *s = get(source, PIXELS);
	int whole[4] = { 0, 0, s ? s->w : 0, s ? s->h : 0 };
	const int *d = rectOf(dest), *sr = rectOf(srcRect);
	if (d)
		stretch(targetOf(r), get(r, RASTER), d, s, sr ? sr : whole);
}

void rasterizer_blitrotated(handle r, int x, int y, float *angle, handle source) {}
void rasterizer_blitrotatedstretchusingcoords(handle r, int x, int y, float *angle, handle source, handle stretchSurface, handle srcRect) {}
void rasterizer_blitrotatedstretchusingpoint(handle r, handle p, float *angle, handle source, handle stretchSurface, handle srcRect) {}

void rasterizer_fillrectusingcoords(handle r, int x1, int y1, int x2, int y2, unsigned short color)
{
	fill(targetOf(r), get(r, RASTER), x1, y1, x2, y2, color);
}

void rasterizer_fillrectusingrect(handle r, handle rc, unsigned short color)
{
	const int *o = rectOf(rc);
	if (o)
		rasterizer_fillrectusingcoords(r, o[0], o[1], o[2], o[3], color);
}

void rasterizer_clear(handle r, unsigned short color)
{
	rasterizer_fillrectusingcoords(r, 0, 0, 1 << 30, 1 << 30, color);
}

void rasterizer_setpixelusingcoords(handle r, int x, int y, unsigned short color)
{
	rasterizer_fillrectusingcoords(r, x, y, x + 1, y + 1, color);
}

void rasterizer_setpixelusingpoint(handle r, handle p, unsigned short color)
{
	const int *q = pointOf(p);
	if (q)
		rasterizer_setpixelusingcoords(r, q[0], q[1], color);
}

void rasterizer_drawcircleusingcoords(handle r, int x, int y, int radius, unsigned short color) {}
void rasterizer_drawcircleusingpoints(handle r, handle p, int radius, unsigned short color) {}

/* Bresenham's line, both ends drawn. */
void rasterizer_drawlineusingcoords(handle r, int x1, int y1, int x2, int y2, unsigned short color)
{
	int dx = abs(x2 - x1), dy = -abs(y2 - y1), sx = x1 < x2 ? 1 : -1, sy = y1 < y2 ? 1 : -1;
	int err = dx + dy, e2;
	for (;;) {
		rasterizer_setpixelusingcoords(r, x1, y1, color);
		if (x1 == x2 && y1 == y2)
			break;
		e2 = 2 * err;
		if (e2 >= dy) {
			err += dy;
			x1 += sx;
		}
		if (e2 <= dx) {
			err += dx;
			y1 += sy;
		}
	}
}

void rasterizer_drawlineusingpoints(handle r, handle p1, handle p2, unsigned short color)
{
	const int *a = pointOf(p1), *b = pointOf(p2);
	if (a && b)
		rasterizer_drawlineusingcoords(r, a[0], a[1], b[0], b[1], color);
}

void rasterizer_drawhlineusingcoords(handle r, int x, int y, int length, unsigned short color)
{
	rasterizer_fillrectusingcoords(r, x, y, x + length, y + 1, color);
}

void rasterizer_drawhlineusingpoint(handle r, handle p, int length, unsigned short color)
{
	const int *q = pointOf(p);
	if (q)
		rasterizer_drawhlineusingcoords(r, q[0], q[1], length, color);
}

void rasterizer_drawvlineusingcoords(handle r, int x, int y, int length, unsigned short color)
{
	rasterizer_fillrectusingcoords(r, x, y, x + 1, y + length, color);
}

void rasterizer_drawvlineusingpoint(handle r, handle p, int length, unsigned short color)
{
	const int *q = pointOf(p);
	if (q)
		rasterizer_drawvlineusingcoords(r, q[0], q[1], length, color);
}

/* The outline of the rectangle from (x1, y1) up to, not including, (x2, y2). */
void rasterizer_drawrectusingcoords(handle r, int x1, int y1, int x2, int y2, unsigned short color)
{
	rasterizer_drawhlineusingcoords(r, x1, y1, x2 - x1, color);
	rasterizer_drawhlineusingcoords(r, x1, y2 - 1, x2 - x1, color);
	rasterizer_drawvlineusingcoords(r, x1, y1, y2 - y1, color);
	rasterizer_drawvlineusingcoords(r, x2 - 1, y1, y2 - y1, color);
}

void rasterizer_drawrectusingrect(handle r, handle rc, unsigned short color)
{
	const int *o = rectOf(rc);
	if (o)
		rasterizer_drawrectusingcoords(r, o[0], o[1], o[2], o[3], color);
}

void rasterizer_drawvgatext(handle r, const char *font, const char *text, int align, int x, int y, unsigned short color) {}

unsigned short rasterizer_getpixel(handle r, int x, int y)
{
	obj *t = targetOf(r);
	return t && x >= 0 && y >= 0 && x < t->w && y < t->h ? get565(t, x, y) : 0;
}

handle rasterizer_getclipping(handle r)
{
	int k[4];
	obj *t = targetOf(r);
	if (!t)
		return 0;
	box(t, get(r, RASTER), k);
	return rect(k[0], k[1], k[2], k[3]);
}

void rasterizer_setblending(handle r, unsigned char alpha) {}

void rasterizer_setclipping(handle r, handle rc)
{
	obj *ra = get(r, RASTER);
	const int *o = rectOf(rc);
	if (ra) {
		ra->clip = o != NULL;
		if (o)
			memcpy(ra->r, o, sizeof ra->r);
	}
}

void rasterizer_setdefaultshader(handle r) {}

handle rasterizer_setrendertarget(handle r, handle target)
{
	obj *ra = get(r, RASTER);
	handle old = ra ? ra->target : 0;
	if (ra)
		ra->target = target;
	return old;
}

/* ---- GapiDraw.dll ---- */

typedef struct {
	int32_t left, top, right, bottom;
} gdrect;

static unsigned from_colorref(uint32_t c)
{
	return ((c & 0xF8) << 8) | ((c >> 5) & 0x7E0) | ((c >> 19) & 0x1F);
}

handle CGapiDraw_Create(void)
{
	return on(GAPI, 0);
}

void CGapiDisplay_OpenDisplay(handle g, handle window, int options)
{
	obj *p = get(g, GAPI);
	if (p && !p->target) {
		handle buffer = pixels(SCREEN_W, SCREEN_H, 16);
		objs[g].target = buffer;
	}
}

void CGapiDisplay_SetDisplayMode(handle g, int mode) {}

handle CGapiDisplay_GetBackBuffer(handle g)
{
	obj *p = get(g, GAPI);
	return p ? p->target : 0;
}

void CGapiDisplay_Flip(handle g)
{
	copy(&objs[1], NULL, 0, 0, pixelsOf(g, GAPI), NULL);
}

handle CGapiSurface_CreateSurface(handle g, int w, int h)
{
	return pixels(w, h, 16);
}

handle CGapiSurface_CreateSurfaceFromSurface(handle g, handle source)
{
	return surface_clone(source);
}

/* Reads a 24-bit BMP file image of length bytes into a new surface. */
static handle readBmp(const unsigned char *image, long long length)
{
	obj bmp;
	handle s;
	int32_t offset, width, height;
	int16_t bitCount;
	if (length < 54 || image[0] != 'B' || image[1] != 'M')
		return 0;
	memcpy(&offset, image + 10, 4);
	memcpy(&width, image + 18, 4);
	memcpy(&height, image + 22, 4);
	memcpy(&bitCount, image + 28, 2);
	memset(&bmp, 0, sizeof bmp);
	bmp.w = width;
	bmp.h = abs(height);
	bmp.bpp = 24;
	bmp.bottomUp = height > 0;
	bmp.px = (unsigned char *)image + offset;
	if (bitCount != 24 || width <= 0 || offset < 0 || offset + (long long)bmp.h * stride(&bmp) > length)
		return 0;
	s = pixels(bmp.w, bmp.h, 16);
	copy(get(s, PIXELS), NULL, 0, 0, &bmp, NULL);
	return s;
}

handle CGapiSurface_CreateSurfaceFromMem(handle g, const unsigned char *image, int options, int length)
{
	return readBmp(image, length);
}

handle image_loadimagefrommem(const unsigned char *begin, const unsigned char *end)
{
	return readBmp(begin, end - begin);
}

void CGapiSurface_Destroy(handle s)
{
	surface_destroy(s);
}

int CGapiSurface_GetWidth(handle s) { return (int)surface_getwidth(s); }
int CGapiSurface_GetHeight(handle s) { return (int)surface_getheight(s); }

void CGapiSurface_FillRect(handle s, const gdrect *r, uint32_t color)
{
	obj *p = get(s, PIXELS);
	fill(p, p, r->left, r->top, r->right, r->bottom, from_colorref(color));
}

void CGapiSurface_SetClipper(handle s, const gdrect *r)
{
	obj *p = get(s, PIXELS);
	if (p) {
		p->clip = 1;
		memcpy(p->r, r, sizeof p->r);
	}
}

void CGapiSurface_BltFast(handle s, int x, int y, handle source)
{
	obj *p = get(s, PIXELS);
	copy(p, p, x, y, get(source, PIXELS), NULL);
}

void CGapiSurface_Blt(handle s, const gdrect *d, handle source, const gdrect *sr, int options, const void *fx)
{
	obj *p = get(s, PIXELS);
	stretch(p, p, &d->left, get(source, PIXELS), &sr->left);
}
