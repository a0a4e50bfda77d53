/*
 * Stand-in for the Windows kernel32.dll call the product makes on logon tokens (libkernel32.so
 * for Mono's DllImport): CloseHandle. The tokens of the advapi32 stand-in are uids that need no
 * closing, so it only reports success.
 */
int CloseHandle(void *handle)
{
    return 1;
}
