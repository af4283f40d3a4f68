/* Stand-in for the Win32 calls on the program's paths (user32, kernel32, advapi32, winmm; App.config maps those DLLs
   here). It never shuts the machine down, sets the clock, touches menus or plays a sound: it writes one line to stderr
   saying what was asked and answers success. */
#include <stdio.h>
#include <string.h>

typedef struct { short year, month, dayofweek, day, hour, minute, second, ms; } SystemTime;
typedef struct __attribute__((packed)) { int count; long long luid; int attributes; } TokenPrivileges;

static int cursor_count;            /* ShowCursor's display counter, as Windows keeps it */
static char privileges[8][64];      /* privilege names looked up so far; a name's LUID is its place + 1 */

int ExitWindowsEx(int flags, int reason)
{
    fprintf(stderr, "win32 stand-in: ExitWindowsEx(flags %d, reason %d) asked; nothing is shut down\n", flags, reason);
    return 1;
}

int ShowCursor(int show)
{
    cursor_count += show ? 1 : -1;
    fprintf(stderr, "win32 stand-in: ShowCursor(%d) asked; display count now %d\n", show, cursor_count);
    return cursor_count;
}

/* The window's handle stands for its system menu. */
void *GetSystemMenu(void *window, int revert)
{
    fprintf(stderr, "win32 stand-in: GetSystemMenu(%p, %d) asked\n", window, revert);
    return window;
}

/* Answers the item's previous state: enabled (0). */
int EnableMenuItem(void *menu, int item, int enable)
{
    fprintf(stderr, "win32 stand-in: EnableMenuItem(%p, item %d, flags %d) asked; the menu is not changed\n", menu, item, enable);
    return 0;
}

int SetLocalTime(const SystemTime *t)
{
    fprintf(stderr, "win32 stand-in: SetLocalTime(%04d-%02d-%02d %02d:%02d:%02d) asked; the clock is not set\n",
            t->year, t->month, t->day, t->hour, t->minute, t->second);
    return 1;
}

/* The pseudo handle that stands for the calling process. */
void *GetCurrentProcess(void)
{
    fprintf(stderr, "win32 stand-in: GetCurrentProcess() asked\n");
    return (void *)-1;
}

int OpenProcessToken(void *process, int access, void **token)
{
    fprintf(stderr, "win32 stand-in: OpenProcessToken(%p, access %d) asked\n", process, access);
    *token = process;
    return 1;
}

int LookupPrivilegeValue(const char *host, const char *name, long long *luid)
{
    int i;
    for (i = 0; i < 8 && privileges[i][0] && strcmp(privileges[i], name ? name : ""); i++)
        ;
    if (i < 8 && !privileges[i][0])
        snprintf(privileges[i], sizeof privileges[i], "%s", name ? name : "");
    *luid = i + 1;
    fprintf(stderr, "win32 stand-in: LookupPrivilegeValue(%s) asked; LUID %d\n", name ? name : "(null)", i + 1);
    return 1;
}

int AdjustTokenPrivileges(void *token, int disableAll, const TokenPrivileges *state, int length, void *previous, void *returned)
{
    fprintf(stderr, "win32 stand-in: AdjustTokenPrivileges(LUID %lld, attributes %d) asked; no privilege is changed\n",
            state->luid, state->attributes);
    return 1;
}

int PlaySound(const char *sound, void *module, int flags)
{
    fprintf(stderr, "win32 stand-in: PlaySound(%s, flags %d) asked; no sound is played\n", sound ? sound : "(null)", flags);
    return 1;
}
