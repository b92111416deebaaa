/*
 * Stand-in for Windows' path handling under Mono on Linux. The form writes Windows paths
 * ("C:\logsAppEmptyListItem", RutaContenedorExportacion + "Documentos\\" + name); Mono 6.8's
 * MONO_IOMAP maps them only when a file is opened, not when a folder is made or looked up. Loaded
 * with LD_PRELOAD, this turns each "\" of a path into "/" before the C library sees it. Mono makes a
 * path with a drive relative, so "c:\logsAppEmptyListItem" is the folder "c:/logsAppEmptyListItem"
 * in the working folder.
 * Built by src/AppShareDownloadListItem.csproj into the program's output folder.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <fcntl.h>
#include <limits.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

static const char *local_path(const char *path, char *buffer)
{
    size_t i;
    if (path == NULL || strchr(path, '\\') == NULL)
        return path;
    for (i = 0; path[i] != '\0' && i < PATH_MAX - 1; i++)
        buffer[i] = path[i] == '\\' ? '/' : path[i];
    buffer[i] = '\0';
    return buffer;
}

/* Declares next as the C library's own function of this name. */
#define NEXT(name) \
    static __typeof__(name) *next; \
    char buffer[PATH_MAX]; \
    if (next == NULL) \
        next = (__typeof__(name) *)dlsym(RTLD_NEXT, #name)

#define OPEN(name) \
    int name(const char *path, int flags, ...) \
    { \
        mode_t mode = 0; \
        NEXT(name); \
        if (flags & (O_CREAT | O_TMPFILE)) \
        { \
            va_list args; \
            va_start(args, flags); \
            mode = va_arg(args, mode_t); \
            va_end(args); \
        } \
        return next(local_path(path, buffer), flags, mode); \
    }

#define ONE_PATH(type, name, ...) \
    type name(const char *path, __VA_ARGS__) \
    { \
        NEXT(name); \
        return next(local_path(path, buffer), second); \
    }

OPEN(open)
OPEN(open64)
ONE_PATH(int, stat, struct stat *second)
ONE_PATH(int, stat64, struct stat64 *second)
ONE_PATH(int, lstat, struct stat *second)
ONE_PATH(int, lstat64, struct stat64 *second)
ONE_PATH(FILE *, fopen, const char *second)
ONE_PATH(FILE *, fopen64, const char *second)
ONE_PATH(int, access, int second)
ONE_PATH(int, chmod, mode_t second)
ONE_PATH(char *, realpath, char *second)

#define PATH_ONLY(type, name) \
    type name(const char *path) \
    { \
        NEXT(name); \
        return next(local_path(path, buffer)); \
    }

PATH_ONLY(DIR *, opendir)
PATH_ONLY(int, rmdir)
PATH_ONLY(int, unlink)
PATH_ONLY(int, remove)

/* Windows makes the missing folders of a path; Mono does so only for the parts it sees between "/". */
int mkdir(const char *path, mode_t mode)
{
    char *separator;
    NEXT(mkdir);
    if (local_path(path, buffer) == path)
        return next(path, mode);
    for (separator = strchr(buffer + 1, '/'); separator != NULL; separator = strchr(separator + 1, '/'))
    {
        *separator = '\0';
        next(buffer, mode);
        *separator = '/';
    }
    return next(buffer, mode);
}

int rename(const char *path, const char *newpath)
{
    char newbuffer[PATH_MAX];
    NEXT(rename);
    return next(local_path(path, buffer), local_path(newpath, newbuffer));
}
