/* Stand-in for the advapi32.dll token functions that updater calls, built as libadvapi32.so beside updater.exe:
   the process's token holds SeShutdownPrivilege, disabled until AdjustTokenPrivileges enables it; the enabled
   state is kept in the process environment, where user32.c's ExitWindowsEx reads it. */
#include <stdlib.h>
#include <string.h>

#define TOKEN_ADJUST_PRIVILEGES 0x20
#define SE_PRIVILEGE_ENABLED 0x2
#define SE_SHUTDOWN_LUID 19

#pragma pack(push, 1)
struct TokenPrivileges { int Count; long long Luid; int Attributes; };
#pragma pack(pop)

int OpenProcessToken(void *process, int access, void **token)
{
    *token = (void *)(long)access;
    return 1;
}

int LookupPrivilegeValue(const char *host, const char *name, long long *luid)
{
    if (strcmp(name, "SeShutdownPrivilege") != 0) { return 0; }
    *luid = SE_SHUTDOWN_LUID;
    return 1;
}

int AdjustTokenPrivileges(void *token, int disableAll, struct TokenPrivileges *state, int length, void *previous, void *returnLength)
{
    if (!((long)token & TOKEN_ADJUST_PRIVILEGES) || state->Count != 1 || state->Luid != SE_SHUTDOWN_LUID) { return 0; }
    if (!disableAll && (state->Attributes & SE_PRIVILEGE_ENABLED)) { setenv("STANDIN_SHUTDOWN_PRIVILEGE", "1", 1); }
    else { unsetenv("STANDIN_SHUTDOWN_PRIVILEGE"); }
    return 1;
}
