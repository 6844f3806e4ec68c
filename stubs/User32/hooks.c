/* Stand-in for the Windows hook functions of user32.dll that TalraBex.Common's UserActivityHook
 * calls. Mono on X11 has no Windows message hooks: a hook is accepted and given a handle, and it is
 * never called, so the program runs without the mouse and keyboard activity that hooks report.
 * Build: gcc -shared -fPIC -o libTalraBexHooks.so hooks.c windows.c (TalraBex.Common.dll.config maps
 * the three functions to it). */
static int next_handle = 0;

int SetWindowsHookEx(int idHook, void *lpfn, void *hMod, int dwThreadId)
{
	return lpfn ? ++next_handle : 0;
}

int UnhookWindowsHookEx(int idHook)
{
	return idHook > 0 && idHook <= next_handle;
}

int CallNextHookEx(int idHook, int nCode, int wParam, void *lParam)
{
	return 0;
}
