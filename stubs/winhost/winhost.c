/* Stand-in for the user32, kernel32 and advapi32 functions the code calls through P/Invoke.
 * Hotkeys and hooks are recorded, the clipboard viewer chain has no next window, and the
 * registry is answered from the text file named by WINHOST_REGISTRY
 * (HIVE\Key<TAB>Value<TAB>REG_SZ|REG_EXPAND_SZ|REG_DWORD<TAB>data). WINHOST_TRACE names a
 * file ("-" for stderr) that gets one line per call. */
#include <iconv.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>

typedef int (*HOOKPROC)(int nCode, intptr_t wParam, intptr_t lParam);

static void trace(const char *fmt, ...)
{
    const char *name = getenv("WINHOST_TRACE");
    FILE *f;
    va_list ap;
    if (!name || !*name) return;
    f = strcmp(name, "-") ? fopen(name, "a") : stderr;
    if (!f) return;
    va_start(ap, fmt);
    vfprintf(f, fmt, ap);
    va_end(ap);
    fputc('\n', f);
    if (f != stderr) fclose(f);
}

/* ---- user32: clipboard viewer chain, carets, hotkeys, hooks ---- */

void *SetClipboardViewer(void *hWnd)
{
    trace("SetClipboardViewer hwnd=%p -> NULL", hWnd);
    return NULL;
}

int ChangeClipboardChain(void *hWndRemove, void *hWndNewNext)
{
    trace("ChangeClipboardChain remove=%p next=%p -> 1", hWndRemove, hWndNewNext);
    return 1;
}

int SendMessage(void *hWnd, int msg, intptr_t wParam, intptr_t lParam)
{
    trace("SendMessage hwnd=%p msg=0x%x wParam=%ld lParam=%ld -> 0", hWnd, msg, (long)wParam, (long)lParam);
    return 0;
}

int64_t ShowCaret(void *hWnd)
{
    trace("ShowCaret hwnd=%p -> 1", hWnd);
    return 1;
}

int64_t HideCaret(void *hWnd)
{
    trace("HideCaret hwnd=%p -> 1", hWnd);
    return 1;
}

#define MAXREC 64
static struct { void *hwnd; int id, mod, vk, used; } hotkeys[MAXREC];
static struct { int handle, idHook; HOOKPROC proc; } hooks[MAXREC];
static int lastHook;

int RegisterHotKey(void *hWnd, int id, int mod, int vk)
{
    int i, free = -1;
    for (i = 0; i < MAXREC; i++) {
        if (hotkeys[i].used && hotkeys[i].hwnd == hWnd && hotkeys[i].id == id) break;
        if (!hotkeys[i].used && free < 0) free = i;
    }
    if (i == MAXREC) i = free;
    if (i >= 0) {
        hotkeys[i].hwnd = hWnd; hotkeys[i].id = id; hotkeys[i].mod = mod; hotkeys[i].vk = vk;
        hotkeys[i].used = 1;
    }
    trace("RegisterHotKey id=%d mod=0x%x vk=%d -> %d", id, mod, vk, i >= 0);
    return i >= 0;
}

int UnregisterHotKey(void *hWnd, int id)
{
    int i, ok = 0;
    for (i = 0; i < MAXREC; i++)
        if (hotkeys[i].used && hotkeys[i].hwnd == hWnd && hotkeys[i].id == id) {
            hotkeys[i].used = 0;
            ok = 1;
        }
    trace("UnregisterHotKey id=%d -> %d", id, ok);
    return ok;
}

int SetWindowsHookEx(int idHook, HOOKPROC proc, void *hMod, int threadId)
{
    int i, h = 0;
    for (i = 0; i < MAXREC && !h; i++)
        if (!hooks[i].handle) {
            hooks[i].handle = h = ++lastHook;
            hooks[i].idHook = idHook;
            hooks[i].proc = proc;
        }
    trace("SetWindowsHookEx idHook=%d thread=%d -> %d", idHook, threadId, h);
    return h;
}

int UnhookWindowsHookEx(int hHook)
{
    int i, ok = 0;
    for (i = 0; i < MAXREC; i++)
        if (hHook && hooks[i].handle == hHook) {
            hooks[i].handle = 0;
            ok = 1;
        }
    trace("UnhookWindowsHookEx hook=%d -> %d", hHook, ok);
    return ok;
}

int CallNextHookEx(int hHook, int nCode, intptr_t wParam, intptr_t lParam)
{
    trace("CallNextHookEx hook=%d nCode=%d wParam=0x%lx -> 0", hHook, nCode, (long)wParam);
    return 0;
}

/* Plays Windows for a key release: calls the newest low-level keyboard hook (WH_KEYBOARD_LL)
 * with nCode 0, WM_KEYUP and a KBDLLHOOKSTRUCT whose flags get LLKHF_UP added. Returns the
 * hook's result, or -1 when no such hook is installed. */
int winhost_keyup(int vkCode, int flags)
{
    struct { uint32_t vkCode, scanCode, flags, time; uintptr_t dwExtraInfo; } k;
    struct timespec ts;
    int i, best = -1, r = -1;
    for (i = 0; i < MAXREC; i++)
        if (hooks[i].handle && hooks[i].idHook == 13 && (best < 0 || hooks[i].handle > hooks[best].handle))
            best = i;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    k.vkCode = vkCode; k.scanCode = 0; k.flags = flags | 0x80;
    k.time = ts.tv_sec * 1000 + ts.tv_nsec / 1000000; k.dwExtraInfo = 0;
    if (best >= 0) r = hooks[best].proc(0, 0x101, (intptr_t)&k);
    trace("winhost_keyup vk=%d flags=0x%x -> %d", vkCode, k.flags, r);
    return r;
}

/* ---- kernel32 ---- */

void *LoadLibrary(const char *name)
{
    static char module;
    trace("LoadLibrary %s -> %p", name, (void *)&module);
    return &module;
}

/* ---- advapi32: registry from a text file ---- */

static const char *hives[] = { "HKCR", "HKCU", "HKLM", "HKU" };

/* Converts between UTF-16LE and UTF-8; returns a malloc'd buffer and its byte length in *len. */
static char *convert(const char *to, const char *from, const char *in, size_t inlen, size_t *len)
{
    iconv_t cd = iconv_open(to, from);
    size_t cap = inlen * 2 + 4, left = cap;
    char *out = calloc(cap, 1), *p = out, *src = (char *)in;
    iconv(cd, &src, &inlen, &p, &left);
    iconv_close(cd);
    if (len) *len = cap - left;
    return out;
}

static char *from_utf16(const uint16_t *s)
{
    size_t n = 0;
    if (!s) return calloc(1, 1);
    while (s[n]) n++;
    return convert("UTF-8", "UTF-16LE", (const char *)s, n * 2, NULL);
}

/* Finds the line for key (and value unless NULL); fills type and data (from a static line). */
static int lookup(const char *key, const char *value, char **type, char **data)
{
    static char line[4096];
    const char *name = getenv("WINHOST_REGISTRY");
    FILE *f = name ? fopen(name, "r") : NULL;
    int found = 0;
    size_t n;
    if (!f) return 0;
    while (!found && fgets(line, sizeof line, f)) {
        char *k = line, *v, *t, *d;
        line[strcspn(line, "\r\n")] = 0;
        if (*k == '#' || !(v = strchr(k, '\t')) || !(t = strchr(v + 1, '\t')) || !(d = strchr(t + 1, '\t')))
            continue;
        *v++ = *t++ = *d++ = 0;
        n = strlen(key); /* a key also exists when only its subkeys have lines */
        if (strncasecmp(k, key, n) || (value ? k[n] || strcasecmp(v, value) : k[n] && k[n] != '\\'))
            continue;
        if (type) *type = t;
        if (data) *data = d;
        found = 1;
    }
    fclose(f);
    return found;
}

int RegOpenKeyEx(intptr_t hKey, const uint16_t *subKey, void *reserved, int access, char **result)
{
    uint32_t h = (uint32_t)hKey - 0x80000000u;
    char *sub, *key;
    int r = 6; /* ERROR_INVALID_HANDLE */
    *result = NULL;
    sub = from_utf16(subKey);
    if (h < 4) {
        key = malloc(strlen(sub) + 6);
        sprintf(key, "%s\\%s", hives[h], sub);
        if (lookup(key, NULL, NULL, NULL)) {
            *result = key;
            r = 0;
        } else {
            free(key);
            r = 2; /* ERROR_FILE_NOT_FOUND */
        }
    }
    trace("RegOpenKeyEx %s\\%s access=0x%x -> %d", h < 4 ? hives[h] : "?", sub, access, r);
    free(sub);
    return r;
}

int RegCloseKey(char *hKey)
{
    trace("RegCloseKey %s -> 0", hKey);
    free(hKey);
    return 0;
}

int RegQueryValueEx(char *hKey, const uint16_t *valueName, void *reserved, uint32_t *type,
                    unsigned char *data, uint32_t *size)
{
    char *name = from_utf16(valueName), *t, *d, *buf = NULL;
    uint32_t ty = 0, dword, need = 0;
    size_t len = 0;
    int r = 2;
    if (lookup(hKey, name, &t, &d)) {
        r = 0;
        if (!strcmp(t, "REG_DWORD")) {
            ty = 4;
            dword = strncasecmp(d, "0x", 2) ? strtoul(d, NULL, 10) : strtoul(d, NULL, 16);
            need = 4;
        } else {
            ty = strcmp(t, "REG_EXPAND_SZ") ? 1 : 2;
            buf = convert("UTF-16LE", "UTF-8", d, strlen(d), &len);
            need = len + 2;
        }
        if (type) *type = ty;
        if (data && *size < need) r = 234; /* ERROR_MORE_DATA */
        else if (data) memcpy(data, ty == 4 ? (char *)&dword : buf, need);
        if (size) *size = need;
        free(buf);
    }
    trace("RegQueryValueEx %s %s -> %d type=%u size=%u", hKey, name, r, ty, need);
    free(name);
    return r;
}
