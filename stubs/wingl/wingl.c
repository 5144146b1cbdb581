/* Stand-in for the Windows graphics host that the 3D view calls (user32 GetDC/ReleaseDC; gdi32 pixel formats,
 * SwapBuffers, DIB sections and StretchDIBits; opengl32's wgl functions; kernel32 LoadLibrary and RtlMoveMemory),
 * which Linux lacks. It forwards them to X11/GLX on its own display connection. A window DC is the control's X
 * window (Mono's Control.Handle); a memory DC with a DIB section selected renders through an unmapped X window of the
 * DIB's size, made with the chosen config's visual, whose pixels are read back into the DIB bits when its context is
 * released, deleted or swapped (not a GLX pbuffer: on some processors llvmpipe crashes drawing into one). Mapped by
 * dllmap in LORDETRA.exe.config and Tao.Platform.Windows.dll.config; built to libwingl.so by src/LORDETRA.csproj. */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <GL/glx.h>
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define PFD_DOUBLEBUFFER 0x01
#define PFD_DRAW_TO_WINDOW 0x04
#define PFD_DRAW_TO_BITMAP 0x08
#define PFD_SUPPORT_GDI 0x10
#define PFD_SUPPORT_OPENGL 0x20
#define PFD_GENERIC_FORMAT 0x40

typedef struct {
	short nSize, nVersion;
	int dwFlags;
	unsigned char iPixelType, cColorBits, cRedBits, cRedShift, cGreenBits, cGreenShift, cBlueBits, cBlueShift,
		cAlphaBits, cAlphaShift, cAccumBits, cAccumRedBits, cAccumGreenBits, cAccumBlueBits, cAccumAlphaBits,
		cDepthBits, cStencilBits, cAuxBuffers, iLayerType, bReserved;
	int dwLayerMask, dwVisibleMask, dwDamageMask;
} PIXELFORMATDESCRIPTOR;

typedef struct {
	int biSize, biWidth, biHeight;
	short biPlanes, biBitCount;
	int biCompression, biSizeImage, biXPelsPerMeter, biYPelsPerMeter, biClrUsed, biClrImportant;
} BITMAPINFOHEADER;

typedef struct { int width, height, stride; unsigned char *bits; } DIB;

typedef struct dc { struct dc *next; Window window; DIB *dib; GLXFBConfig config; Window offscreen; Colormap colormap; } DC;

/* The pixel formats, numbered from 1: software formats of 24-bit RGB with 8 stencil bits, as Windows' generic
 * implementation offers them. Each is realised by a GLX config holding at least its buffers. */
#define WINDOW_FORMAT (PFD_DRAW_TO_WINDOW | PFD_SUPPORT_OPENGL | PFD_DOUBLEBUFFER | PFD_GENERIC_FORMAT)
#define BITMAP_FORMAT (PFD_DRAW_TO_BITMAP | PFD_SUPPORT_GDI | PFD_SUPPORT_OPENGL | PFD_GENERIC_FORMAT)
static const struct { int flags, depth, accum; } formats[] = {
	{ WINDOW_FORMAT, 16, 0 }, { WINDOW_FORMAT, 16, 64 }, { WINDOW_FORMAT, 24, 0 }, { WINDOW_FORMAT, 24, 64 },
	{ BITMAP_FORMAT, 16, 0 }, { BITMAP_FORMAT, 16, 64 }, { BITMAP_FORMAT, 24, 0 }, { BITMAP_FORMAT, 24, 64 } };
#define FORMATS ((int)(sizeof formats / sizeof formats[0]))

static Display *dpy;
static DC *dcs, *current;

static Display *display(void)
{
	if (!dpy)
		dpy = XOpenDisplay(NULL);
	return dpy;
}

static DC *new_dc(Window window)
{
	DC *dc = calloc(1, sizeof *dc);
	dc->window = window;
	dc->next = dcs;
	dcs = dc;
	return dc;
}

static int free_dc(DC *dc)
{
	DC **p;
	for (p = &dcs; *p && *p != dc; p = &(*p)->next)
		;
	if (!*p)
		return 0;
	*p = dc->next;
	if (dc == current)
		current = NULL;
	if (dc->offscreen) {
		XDestroyWindow(display(), dc->offscreen);
		XFreeColormap(dpy, dc->colormap);
	}
	free(dc);
	return 1;
}

/* The memory DC whose context is current gets the rendered pixels in its DIB (bottom-up BGR rows, 4-byte aligned). */
static void read_back(void)
{
	GLint draw, read;
	if (!current || current->window || !current->dib)
		return;
	glGetIntegerv(GL_DRAW_BUFFER, &draw);
	glGetIntegerv(GL_READ_BUFFER, &read);
	glPushClientAttrib(GL_CLIENT_PIXEL_STORE_BIT);
	glPixelStorei(GL_PACK_ALIGNMENT, 4);
	glReadBuffer(draw);
	glReadPixels(0, 0, current->dib->width, current->dib->height, GL_BGR, GL_UNSIGNED_BYTE, current->dib->bits);
	glReadBuffer(read);
	glPopClientAttrib();
}

static GLXFBConfig choose_config(DC *dc, int format)
{
	int accum = formats[format - 1].accum / 4, n, i, visual;
	int attribs[] = { GLX_DRAWABLE_TYPE, GLX_WINDOW_BIT, GLX_RENDER_TYPE, GLX_RGBA_BIT,
		GLX_DOUBLEBUFFER, (formats[format - 1].flags & PFD_DOUBLEBUFFER) != 0,
		GLX_RED_SIZE, 8, GLX_GREEN_SIZE, 8, GLX_BLUE_SIZE, 8, GLX_DEPTH_SIZE, formats[format - 1].depth,
		GLX_STENCIL_SIZE, 8, GLX_ACCUM_RED_SIZE, accum, GLX_ACCUM_GREEN_SIZE, accum, GLX_ACCUM_BLUE_SIZE, accum,
		GLX_ACCUM_ALPHA_SIZE, accum, None };
	GLXFBConfig *list = glXChooseFBConfig(display(), DefaultScreen(display()), attribs, &n), config;
	XWindowAttributes wa;
	if (!list)
		return NULL;
	config = list[0];
	/* A window keeps the visual it was made with: take the config of that visual when it qualifies. */
	if (dc->window && XGetWindowAttributes(dpy, dc->window, &wa))
		for (i = 0; i < n; i++)
			if (!glXGetFBConfigAttrib(dpy, list[i], GLX_VISUAL_ID, &visual) && visual == (int)XVisualIDFromVisual(wa.visual)) {
				config = list[i];
				break;
			}
	XFree(list);
	return config;
}

/* user32 */

void *GetDC(Window hwnd)
{
	return new_dc(hwnd);
}

int ReleaseDC(Window hwnd, DC *hdc)
{
	return free_dc(hdc);
}

/* gdi32 */

int ChoosePixelFormat(DC *hdc, const PIXELFORMATDESCRIPTOR *pfd)
{
	int i;
	for (i = 0; i < FORMATS; i++)
		if ((formats[i].flags & pfd->dwFlags) == pfd->dwFlags && pfd->iPixelType == 0 && formats[i].depth >= pfd->cDepthBits
			&& 8 >= pfd->cStencilBits && formats[i].accum >= pfd->cAccumBits)
			return i + 1;
	return 0;
}

int SetPixelFormat(DC *hdc, int format, const PIXELFORMATDESCRIPTOR *pfd)
{
	XVisualInfo *vi;
	XSetWindowAttributes swa;
	if (format < 1 || format > FORMATS || hdc->config || !(hdc->config = choose_config(hdc, format)))
		return 0;
	if (!hdc->window && hdc->dib && (vi = glXGetVisualFromFBConfig(dpy, hdc->config))) {
		swa.colormap = hdc->colormap = XCreateColormap(dpy, RootWindow(dpy, vi->screen), vi->visual, AllocNone);
		swa.border_pixel = 0;
		hdc->offscreen = XCreateWindow(dpy, RootWindow(dpy, vi->screen), 0, 0, hdc->dib->width, hdc->dib->height, 0,
			vi->depth, InputOutput, vi->visual, CWColormap | CWBorderPixel, &swa);
		XFree(vi);
	}
	return 1;
}

int SwapBuffers(DC *hdc)
{
	if (hdc->window)
		glXSwapBuffers(display(), hdc->window);
	else if (hdc == current)
		read_back();
	return 1;
}

void *CreateCompatibleDC(DC *hdc)
{
	return new_dc(None);
}

int DeleteDC(DC *hdc)
{
	return free_dc(hdc);
}

void *CreateDIBSection(DC *hdc, const BITMAPINFOHEADER *bmi, unsigned usage, void **bits, void *section, unsigned offset)
{
	DIB *dib;
	if (bmi->biBitCount != 24 || bmi->biCompression != 0)
		return NULL;
	dib = calloc(1, sizeof *dib);
	dib->width = bmi->biWidth;
	dib->height = bmi->biHeight;
	dib->stride = (dib->width * 3 + 3) & ~3;
	dib->bits = calloc(dib->height, dib->stride);
	*bits = dib->bits;
	return dib;
}

void *SelectObject(DC *hdc, DIB *dib)
{
	DIB *old = hdc->dib;
	hdc->dib = dib;
	return old;
}

int DeleteObject(DIB *dib)
{
	free(dib->bits);
	free(dib);
	return 1;
}

static unsigned long channel(unsigned long mask, unsigned long value)
{
	return ((value << __builtin_ctzl(mask)) >> (8 - __builtin_popcountl(mask))) & mask;
}

/* Stretches a bottom-up 24-bit DIB's source rectangle onto a window (nearest pixel). Returns the lines drawn. */
int StretchDIBits(DC *hdc, int x, int y, int w, int h, int sx, int sy, int sw, int sh, const unsigned char *bits,
	const BITMAPINFOHEADER *bmi, unsigned usage, unsigned rop)
{
	DC *dc;
	XWindowAttributes wa;
	XImage *image;
	GC gc;
	int row, col, stride = (bmi->biWidth * 3 + 3) & ~3;
	for (dc = dcs; dc && dc != hdc; dc = dc->next)
		;
	if (!dc || !dc->window || bmi->biBitCount != 24 || w <= 0 || h <= 0 || !XGetWindowAttributes(display(), dc->window, &wa))
		return 0;
	image = XCreateImage(dpy, wa.visual, wa.depth, ZPixmap, 0, NULL, w, h, 32, 0);
	image->data = malloc(image->bytes_per_line * h);
	for (row = 0; row < h; row++)
		for (col = 0; col < w; col++) {
			const unsigned char *p = bits + (sy + sh - 1 - row * sh / h) * stride + (sx + col * sw / w) * 3;
			XPutPixel(image, col, row, channel(wa.visual->red_mask, p[2]) | channel(wa.visual->green_mask, p[1])
				| channel(wa.visual->blue_mask, p[0]));
		}
	gc = XCreateGC(dpy, dc->window, 0, NULL);
	XPutImage(dpy, dc->window, gc, image, 0, 0, x, y, w, h);
	XFreeGC(dpy, gc);
	XDestroyImage(image);
	XSync(dpy, False);
	return h;
}

/* opengl32 */

int wglDescribePixelFormat(DC *hdc, int format, unsigned size, PIXELFORMATDESCRIPTOR *pfd)
{
	if (format < 1 || format > FORMATS)
		return 0;
	if (pfd) {
		memset(pfd, 0, sizeof *pfd);
		pfd->nSize = sizeof *pfd;
		pfd->nVersion = 1;
		pfd->dwFlags = formats[format - 1].flags;
		pfd->cColorBits = 24;
		pfd->cRedBits = pfd->cGreenBits = pfd->cBlueBits = 8;
		pfd->cRedShift = 16;
		pfd->cGreenShift = 8;
		pfd->cAccumBits = formats[format - 1].accum;
		pfd->cAccumRedBits = pfd->cAccumGreenBits = pfd->cAccumBlueBits = pfd->cAccumAlphaBits = pfd->cAccumBits / 4;
		pfd->cDepthBits = formats[format - 1].depth;
		pfd->cStencilBits = 8;
	}
	return FORMATS;
}

GLXContext wglCreateContext(DC *hdc)
{
	return hdc->config ? glXCreateNewContext(display(), hdc->config, GLX_RGBA_TYPE, NULL, True) : NULL;
}

int wglMakeCurrent(DC *hdc, GLXContext hglrc)
{
	GLXDrawable drawable = hglrc ? (hdc->window ? hdc->window : hdc->offscreen) : None;
	read_back();
	current = NULL;
	if (!glXMakeContextCurrent(display(), drawable, drawable, hglrc))
		return 0;
	if (hglrc)
		current = hdc;
	return 1;
}

int wglDeleteContext(GLXContext hglrc)
{
	if (hglrc == glXGetCurrentContext())
		wglMakeCurrent(NULL, NULL);
	glXDestroyContext(display(), hglrc);
	return 1;
}

/* Tao.Platform.Windows' Wgl looks every wgl function up here first; this host has no wgl extensions. */
void *wglGetProcAddress(const char *name)
{
	return NULL;
}

/* kernel32 */

void *LoadLibrary(const char *name)
{
	return strcasecmp(name, "opengl32.dll") ? NULL : dlopen("libGL.so.1", RTLD_NOW | RTLD_GLOBAL);
}

void RtlMoveMemory(void *destination, const void *source, int length)
{
	memmove(destination, source, length);
}
