/*
 * Stand-in for Windows' user32 under Mono: the controls' fade calls AnimateWindow through
 * DllImport("user32.dll"), which Mono resolves to this libuser32.so. It waits the time it is
 * given, as the animation would, draws nothing and returns TRUE.
 */
#include <time.h>

int AnimateWindow(void *hWnd, int dwTime, int dwFlags)
{
    struct timespec ts;

    (void)hWnd;
    (void)dwFlags;
    if (dwTime > 0) {
        ts.tv_sec = dwTime / 1000;
        ts.tv_nsec = (long)(dwTime % 1000) * 1000000L;
        nanosleep(&ts, NULL);
    }
    return 1;
}
