/*
 * Stand-in for Windows' rstrtmgr.dll (Restart Manager), built as librstrtmgr.so.
 * It exports the four functions that MK.Tools.Win32Processes calls, with the
 * parameters and struct layout that its declarations marshal under Mono (UTF-16
 * strings). RmGetList lists the processes that hold a registered file open,
 * read from /proc/<pid>/fd.
 */
#include <dirent.h>
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include "utf16.h"

#define ERROR_SUCCESS 0
#define ERROR_OUTOFMEMORY 14
#define ERROR_INVALID_HANDLE 6
#define ERROR_MORE_DATA 234
#define ERROR_MAX_SESSIONS_REACHED 353
#define CCH_RM_SESSION_KEY 32
#define MAX_SESSIONS 64

typedef struct { uint32_t dwLowDateTime, dwHighDateTime; } FILETIME;
typedef struct { uint32_t dwProcessId; FILETIME ProcessStartTime; } RM_UNIQUE_PROCESS;
typedef struct {
    RM_UNIQUE_PROCESS Process;
    uint16_t strAppName[256];
    uint16_t strServiceShortName[64];
    int32_t ApplicationType;
    uint32_t AppStatus;
    uint32_t TSSessionId;
    int32_t bRestartable;
} RM_PROCESS_INFO;

typedef struct { int used; char **files; uint32_t count; } SESSION;
static SESSION sessions[MAX_SESSIONS];

static SESSION *session(uint32_t handle)
{
    return handle < MAX_SESSIONS && sessions[handle].used ? &sessions[handle] : NULL;
}

uint32_t RmStartSession(uint32_t *pSessionHandle, uint32_t dwSessionFlags, uint16_t *strSessionKey)
{
    (void)dwSessionFlags;
    for (uint32_t h = 0; h < MAX_SESSIONS; h++) {
        if (sessions[h].used) continue;
        sessions[h].used = 1;
        *pSessionHandle = h;
        char key[CCH_RM_SESSION_KEY + 1];
        snprintf(key, sizeof key, "%016lx%016x", (unsigned long)getpid(), h);
        for (int i = 0; i <= CCH_RM_SESSION_KEY; i++) strSessionKey[i] = (unsigned char)key[i];
        return ERROR_SUCCESS;
    }
    return ERROR_MAX_SESSIONS_REACHED;
}

uint32_t RmRegisterResources(uint32_t dwSessionHandle, uint32_t nFiles, const uint16_t **rgsFileNames,
                             uint32_t nApplications, const RM_UNIQUE_PROCESS *rgApplications,
                             uint32_t nServices, const uint16_t **rgsServiceNames)
{
    (void)nApplications; (void)rgApplications; (void)nServices; (void)rgsServiceNames;
    SESSION *s = session(dwSessionHandle);
    if (!s) return ERROR_INVALID_HANDLE;
    char **files = realloc(s->files, (s->count + nFiles) * sizeof *files);
    if (!files) return ERROR_OUTOFMEMORY;
    s->files = files;
    for (uint32_t i = 0; i < nFiles; i++) {
        char name[PATH_MAX * 3];
        utf16_to_utf8(rgsFileNames[i], name, sizeof name);
        char *full = realpath(name, NULL);
        if (!full && !(full = strdup(name))) return ERROR_OUTOFMEMORY;
        s->files[s->count++] = full;
    }
    return ERROR_SUCCESS;
}

static int holds(const SESSION *s, const char *pid)
{
    char dir[64], link[PATH_MAX + 32], target[PATH_MAX];
    snprintf(dir, sizeof dir, "/proc/%s/fd", pid);
    DIR *d = opendir(dir);
    if (!d) return 0;
    int found = 0;
    struct dirent *e;
    while (!found && (e = readdir(d))) {
        snprintf(link, sizeof link, "%s/%s", dir, e->d_name);
        ssize_t n = readlink(link, target, sizeof target - 1);
        if (n <= 0) continue;
        target[n] = 0;
        for (uint32_t i = 0; i < s->count && !found; i++)
            found = strcmp(target, s->files[i]) == 0;
    }
    closedir(d);
    return found;
}

uint32_t RmGetList(uint32_t dwSessionHandle, uint32_t *pnProcInfoNeeded, uint32_t *pnProcInfo,
                   RM_PROCESS_INFO *rgAffectedApps, uint32_t *lpdwRebootReasons)
{
    SESSION *s = session(dwSessionHandle);
    if (!s) return ERROR_INVALID_HANDLE;
    uint32_t needed = 0;
    DIR *proc = opendir("/proc");
    struct dirent *e;
    while (proc && (e = readdir(proc))) {
        if (e->d_name[0] < '0' || e->d_name[0] > '9' || !holds(s, e->d_name)) continue;
        if (needed < *pnProcInfo) {
            RM_PROCESS_INFO *info = &rgAffectedApps[needed];
            memset(info, 0, sizeof *info);
            info->Process.dwProcessId = (uint32_t)atoi(e->d_name);
            char path[300], comm[256] = "";
            snprintf(path, sizeof path, "/proc/%s/comm", e->d_name);
            FILE *f = fopen(path, "r");
            if (f) { if (fgets(comm, sizeof comm, f)) comm[strcspn(comm, "\n")] = 0; fclose(f); }
            for (int i = 0; comm[i]; i++) info->strAppName[i] = (unsigned char)comm[i];
        }
        needed++;
    }
    if (proc) closedir(proc);
    *pnProcInfoNeeded = needed;
    *lpdwRebootReasons = 0;
    if (needed > *pnProcInfo) return ERROR_MORE_DATA;
    *pnProcInfo = needed;
    return ERROR_SUCCESS;
}

uint32_t RmEndSession(uint32_t dwSessionHandle)
{
    SESSION *s = session(dwSessionHandle);
    if (!s) return ERROR_INVALID_HANDLE;
    for (uint32_t i = 0; i < s->count; i++) free(s->files[i]);
    free(s->files);
    memset(s, 0, sizeof *s);
    return ERROR_SUCCESS;
}
