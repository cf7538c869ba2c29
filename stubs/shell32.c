/*
 * Stand-in for the Windows shell's shell32.dll, for machines without Windows. The project's build
 * compiles it to libshell32.so beside the exe, where Mono finds it for [DllImport("shell32.dll")].
 * ShellExecuteExW runs nothing: it prints one line, the verb ("open" when there is none) and the
 * file, on standard output, and reports success.
 */
#include <stdint.h>
#include <stdio.h>

/* The leading members of SHELLEXECUTEINFOW; the stand-in reads no others. */
typedef struct
{
    uint32_t cbSize;
    uint32_t fMask;
    void *hwnd;
    const uint16_t *lpVerb;
    const uint16_t *lpFile;
} ShellExecuteInfo;

/* Writes a UTF-16 string as UTF-8. */
static void put(const uint16_t *s)
{
    for (; *s; s++)
    {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
        {
            c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
        }
        if (c < 0x80)
        {
            putchar(c);
            continue;
        }
        int n = c < 0x800 ? 1 : c < 0x10000 ? 2 : 3;
        putchar(((0xFF00 >> (n + 1)) & 0xFF) | (c >> 6 * n));
        while (n--)
        {
            putchar(0x80 | ((c >> 6 * n) & 0x3F));
        }
    }
}

int ShellExecuteExW(ShellExecuteInfo *info)
{
    if (info->lpVerb)
    {
        put(info->lpVerb);
    }
    else
    {
        fputs("open", stdout);
    }
    putchar(' ');
    put(info->lpFile);
    putchar('\n');
    fflush(stdout);
    return 1;
}
