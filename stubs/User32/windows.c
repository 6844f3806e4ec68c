/* Stand-in for the user32 window functions that the program's own code calls (TalraBex.Common TextDisplayBox
 * and SuppressibleMessageBox, TalraBex.GUI WindowMenuHelper), for Mono off Windows. Mono's windows are X11
 * windows that this library does not own, and none has a system menu: no handle is a window of
 * its, so each window function answers as user32 does where there is no such window or menu.
 * SystemParametersInfo gives the non-client metrics that Mono's System.Windows.Forms itself reports
 * (SystemInformation, SystemFonts). Built with hooks.c into libTalraBexHooks.so; the .dll.config
 * (.exe.config) of each calling assembly maps the functions to it. */
#include <string.h>

typedef struct {
	int lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight;
	unsigned char lfItalic, lfUnderline, lfStrikeOut, lfCharSet, lfOutPrecision, lfClipPrecision, lfQuality, lfPitchAndFamily;
	char lfFaceName[32];
} LOGFONTA;

typedef struct {
	unsigned int cbSize;
	int iBorderWidth, iScrollWidth, iScrollHeight, iCaptionWidth, iCaptionHeight;
	LOGFONTA lfCaptionFont;
	int iSmCaptionWidth, iSmCaptionHeight;
	LOGFONTA lfSmCaptionFont;
	int iMenuWidth, iMenuHeight;
	LOGFONTA lfMenuFont, lfStatusFont, lfMessageFont;
} NONCLIENTMETRICSA;

#define SPI_GETNONCLIENTMETRICS 41

/* The calling thread has no active window of this library's. */
void *GetActiveWindow(void)
{
	return 0;
}

void *GetSystemMenu(void *hWnd, int bRevert)
{
	return 0;
}

/* -1: the menu item does not exist. */
int EnableMenuItem(void *hMenu, unsigned int uIDEnableItem, unsigned int uEnable)
{
	return -1;
}

int IsIconic(void *hWnd)
{
	return 0;
}

int ShowWindowAsync(void *hWnd, int nCmdShow)
{
	return 0;
}

int SetForegroundWindow(void *hWnd)
{
	return 0;
}

/* Mono's system fonts: Microsoft Sans Serif, 11 points (15 pixels at 96 dpi), regular. */
static void SystemFont(LOGFONTA *lf)
{
	memset(lf, 0, sizeof *lf);
	lf->lfHeight = -15;
	lf->lfWeight = 400;
	strcpy(lf->lfFaceName, "Microsoft Sans Serif");
}

/* Only SPI_GETNONCLIENTMETRICS is known; like user32, a structure whose cbSize is not its size fails. */
int SystemParametersInfo(unsigned int uiAction, unsigned int uiParam, void *pvParam, unsigned int fWinIni)
{
	NONCLIENTMETRICSA *m = pvParam;
	if (uiAction != SPI_GETNONCLIENTMETRICS || !m || m->cbSize != sizeof *m)
		return 0;
	m->iBorderWidth = 1;
	m->iScrollWidth = m->iScrollHeight = 16;
	m->iCaptionWidth = m->iCaptionHeight = 18;
	m->iSmCaptionWidth = m->iSmCaptionHeight = 15;
	m->iMenuWidth = m->iMenuHeight = 18;
	SystemFont(&m->lfCaptionFont);
	SystemFont(&m->lfSmCaptionFont);
	SystemFont(&m->lfMenuFont);
	SystemFont(&m->lfStatusFont);
	SystemFont(&m->lfMessageFont);
	return 1;
}
