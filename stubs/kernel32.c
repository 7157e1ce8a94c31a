/* Stand-in for kernel32.dll's GetCurrentProcess, built as libkernel32.so beside updater.exe:
   the pseudo handle that stands for the calling process, as on Windows. */
void *GetCurrentProcess(void)
{
    return (void *)-1;
}
