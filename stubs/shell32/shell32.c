/*
 * Stand-in for the Windows shell (shell32.dll), which this machine lacks. Built as libshell32.so
 * beside the assemblies, where Mono finds it for DllImport("shell32.dll"). An item ID list here is
 * a copy of the path; opening a folder prints the folder and the file it would select.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

/* Encodes a UTF-16 string as UTF-8 into a new buffer. */
static char *to_utf8(const uint16_t *text)
{
    size_t length = 0;
    while (text[length])
        length++;
    char *out = malloc(length * 3 + 1), *p = out;
    for (size_t i = 0; i < length; i++) {
        uint32_t c = text[i];
        if (c >= 0xD800 && c < 0xDC00 && text[i + 1] >= 0xDC00 && text[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (text[++i] - 0xDC00);
        if (c < 0x80) {
            *p++ = (char)c;
        } else if (c < 0x800) {
            *p++ = (char)(0xC0 | c >> 6);
            *p++ = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            *p++ = (char)(0xE0 | c >> 12);
            *p++ = (char)(0x80 | (c >> 6 & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else {
            *p++ = (char)(0xF0 | c >> 18);
            *p++ = (char)(0x80 | (c >> 12 & 0x3F));
            *p++ = (char)(0x80 | (c >> 6 & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *p = '\0';
    return out;
}

/* Returns a copy of the path, or NULL when no such file exists. */
void *ILCreateFromPathW(const uint16_t *path)
{
    char *file = to_utf8(path);
    if (access(file, F_OK) != 0) {
        free(file);
        return NULL;
    }
    return file;
}

int SHOpenFolderAndSelectItems(void *pidlFolder, int cidl, void *apidl, int flags)
{
    if (pidlFolder == NULL)
        return (int)0x80070057; /* E_INVALIDARG */
    const char *file = pidlFolder;
    const char *slash = strrchr(file, '/');
    int folderLength = slash ? (int)(slash - file) : 0;
    printf("shell32 stand-in: would open folder %.*s and select %s\n", folderLength, file, slash ? slash + 1 : file);
    fflush(stdout);
    return 0;
}

void ILFree(void *pidl)
{
    free(pidl);
}
