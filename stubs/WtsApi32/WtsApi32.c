/*
 * Stand-in for the Windows session-notification calls of WtsApi32.dll, so that mono finds them
 * (as libWtsApi32.so next to the program). There are no sessions to report here: registering and
 * unregistering a window succeed and no WM_WTSSESSION_CHANGE message is ever sent.
 */

/* BOOL WTSRegisterSessionNotification(HWND hWnd, DWORD dwFlags) */
int WTSRegisterSessionNotification(void *hWnd, unsigned int dwFlags)
{
    return 1;
}

/* BOOL WTSUnRegisterSessionNotification(HWND hWnd) */
int WTSUnRegisterSessionNotification(void *hWnd)
{
    return 1;
}
