/*
 * Stand-in for the one function of Windows' kernel32.dll that Form1 calls and
 * Mono lacks: MoveFileExW, built as libkernel32.so and loaded with LD_PRELOAD.
 * Form1 calls it with MOVEFILE_DELAY_UNTIL_REBOOT and no new name, to delete at
 * reboot what it could not delete now. As Windows does, it returns FALSE for a
 * path that doesn't exist; otherwise it appends the path to the list of
 * deletions pending at reboot, /var/tmp/powerdelete-pending-reboot.txt.
 */
#include <errno.h>
#include <limits.h>
#include <stdio.h>
#include <sys/stat.h>
#include "utf16.h"

#define MOVEFILE_DELAY_UNTIL_REBOOT 0x4
#define PENDING_LIST "/var/tmp/powerdelete-pending-reboot.txt"

int MoveFileExW(const uint16_t *lpExistingFileName, const uint16_t *lpNewFileName, uint32_t dwFlags)
{
    if (!lpExistingFileName || lpNewFileName || !(dwFlags & MOVEFILE_DELAY_UNTIL_REBOOT)) {
        errno = EINVAL;
        return 0;
    }
    char path[PATH_MAX * 3];
    utf16_to_utf8(lpExistingFileName, path, sizeof path);
    struct stat st;
    if (lstat(path, &st) != 0)
        return 0;
    FILE *f = fopen(PENDING_LIST, "a");
    if (!f)
        return 0;
    fprintf(f, "%s\n", path);
    return fclose(f) == 0;
}
