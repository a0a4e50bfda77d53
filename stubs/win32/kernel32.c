/*
 * Stand-in for the Windows kernel32.dll calls the product makes (libkernel32.so for Mono's DllImport):
 * CloseHandle on logon tokens, and GetFileAttributes, with which the admin console checks the folder
 * it is given for the saved audit log (008 ADConfigs). The tokens of the advapi32 stand-in are uids
 * that need no closing, so CloseHandle only reports success; GetFileAttributes asks the file system
 * (stat) and answers with the Windows attribute bits, or INVALID_FILE_ATTRIBUTES and the error.
 */
#include <errno.h>
#include <stdint.h>
#include <sys/stat.h>
#include <unistd.h>

#define FILE_ATTRIBUTE_READONLY 0x01
#define FILE_ATTRIBUTE_DIRECTORY 0x10
#define FILE_ATTRIBUTE_NORMAL 0x80
#define INVALID_FILE_ATTRIBUTES 0xFFFFFFFFu
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_PATH_NOT_FOUND 3
#define ERROR_ACCESS_DENIED 5

int CloseHandle(void *handle)
{
    return 1;
}

/* DWORD GetFileAttributes(path); Mono reads errno as the last Win32 error of a SetLastError=true call. */
uint32_t GetFileAttributes(const char *path)
{
    struct stat st;
    uint32_t attributes;
    if (!path || stat(path, &st) != 0) {
        errno = (!path || errno == ENOENT) ? ERROR_FILE_NOT_FOUND : errno == EACCES ? ERROR_ACCESS_DENIED : ERROR_PATH_NOT_FOUND;
        return INVALID_FILE_ATTRIBUTES;
    }
    attributes = S_ISDIR(st.st_mode) ? FILE_ATTRIBUTE_DIRECTORY : 0;
    if (access(path, W_OK) != 0)
        attributes |= FILE_ATTRIBUTE_READONLY;
    return attributes ? attributes : FILE_ATTRIBUTE_NORMAL;
}
