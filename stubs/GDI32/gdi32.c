/*
 * Stand-in for the gdi32 functions that ILOG's UnsafeUpdateHDC calls (ILOG.Views.Internal UnsafeNativeMethods), for
 * Mono off Windows. There a Graphics' HDC is libgdiplus's own handle and every drawing goes through
 * System.Drawing, so no device context exists whose clip and mapping these could set: each keeps
 * the values that it is given for its DC (save level, map mode, origins, extents) and hands back
 * the previous ones as gdi32 does, with no effect on drawing. Regions hold their rectangle.
 */
#include <stdlib.h>
#include <string.h>

typedef struct { int x, y; } POINT;
typedef struct { int left, top, right, bottom; } RECT;

typedef struct {
    void *hdc;
    int level, mapMode;
    POINT windowOrg, viewportOrg, windowExt, viewportExt;
} DCState;

#define MAX_DCS 64
static DCState dcs[MAX_DCS];

static DCState *state(void *hdc)
{
    int i, free = -1;
    for (i = 0; i < MAX_DCS; i++) {
        if (dcs[i].hdc == hdc) return &dcs[i];
        if (free < 0 && dcs[i].hdc == NULL) free = i;
    }
    if (free < 0) free = (int)(((unsigned long)hdc >> 4) % MAX_DCS);
    memset(&dcs[free], 0, sizeof dcs[free]);
    dcs[free].hdc = hdc;
    dcs[free].mapMode = 1; /* MM_TEXT */
    dcs[free].windowExt.x = dcs[free].windowExt.y = 1;
    dcs[free].viewportExt.x = dcs[free].viewportExt.y = 1;
    return &dcs[free];
}

int SaveDC(void *hdc) { return hdc ? ++state(hdc)->level : 0; }

int RestoreDC(void *hdc, int saved)
{
    DCState *s;
    if (!hdc) return 0;
    s = state(hdc);
    if (saved < 0) saved = s->level + 1 + saved;
    if (saved <= 0 || saved > s->level) return 0;
    s->level = saved - 1;
    if (s->level == 0) s->hdc = NULL;
    return 1;
}

void *CreateRectRgn(int left, int top, int right, int bottom)
{
    RECT *r = malloc(sizeof *r);
    if (r) { r->left = left; r->top = top; r->right = right; r->bottom = bottom; }
    return r;
}

int DeleteObject(void *obj) { if (!obj) return 0; free(obj); return 1; }

int SelectClipRgn(void *hdc, void *rgn)
{
    RECT *r = rgn;
    if (!hdc) return 0;                                      /* ERROR */
    if (!r || r->right <= r->left || r->bottom <= r->top) return 1; /* NULLREGION */
    return 2;                                                /* SIMPLEREGION */
}

int SetMapMode(void *hdc, int mode)
{
    DCState *s; int old;
    if (!hdc) return 0;
    s = state(hdc); old = s->mapMode; s->mapMode = mode;
    return old;
}

static int setPoint(POINT *field, int x, int y, POINT *previous)
{
    if (previous) *previous = *field;
    field->x = x; field->y = y;
    return 1;
}

int SetWindowOrgEx(void *hdc, int x, int y, POINT *p) { return hdc ? setPoint(&state(hdc)->windowOrg, x, y, p) : 0; }
int SetViewportOrgEx(void *hdc, int x, int y, POINT *p) { return hdc ? setPoint(&state(hdc)->viewportOrg, x, y, p) : 0; }
int SetWindowExtEx(void *hdc, int x, int y, POINT *p) { return hdc ? setPoint(&state(hdc)->windowExt, x, y, p) : 0; }
int SetViewportExtEx(void *hdc, int x, int y, POINT *p) { return hdc ? setPoint(&state(hdc)->viewportExt, x, y, p) : 0; }
