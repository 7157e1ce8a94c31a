/* Stand-in for the user32.dll functions that updater calls, built as libuser32.so beside updater.exe,
   where Mono looks for user32.dll: each prints on stderr what was asked and returns; nothing is powered off. */
#include <stdio.h>

int SendMessage(void *window, unsigned int message, int wParam, int lParam)
{
    fprintf(stderr, "user32 stand-in: SendMessage(%p, 0x%x, 0x%x, %d)\n", window, message, wParam, lParam);
    return 0;
}

int ExitWindowsEx(int flags, int reason)
{
    fprintf(stderr, "user32 stand-in: ExitWindowsEx(%d, %d)\n", flags, reason);
    return 1;
}
