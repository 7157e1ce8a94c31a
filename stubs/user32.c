/* Stand-in for the user32.dll functions that updater calls, built as libuser32.so beside updater.exe,
   where Mono looks for user32.dll: each prints on stderr what was asked and returns; nothing is powered off.
   ExitWindowsEx refuses, as Windows does, unless the process has enabled SeShutdownPrivilege (advapi32.c). */
#include <stdio.h>
#include <stdlib.h>

int SendMessage(void *window, unsigned int message, int wParam, int lParam)
{
    fprintf(stderr, "user32 stand-in: SendMessage(%p, 0x%x, 0x%x, %d)\n", window, message, wParam, lParam);
    return 0;
}

int ExitWindowsEx(int flags, int reason)
{
    int enabled = getenv("STANDIN_SHUTDOWN_PRIVILEGE") != NULL;
    fprintf(stderr, "user32 stand-in: ExitWindowsEx(%d, %d): %s\n", flags, reason, enabled ? "accepted" : "refused, SeShutdownPrivilege is not enabled");
    return enabled;
}
