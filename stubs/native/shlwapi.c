/* Stand-in for Windows's shlwapi.dll (not in Mono): StrCmpLogicalW, the natural string order that
   004's Shlwapi.NaturalCompare (NaturalComparer, the report plug-ins' sorting) calls. UTF-16 strings
   as Mono marshals CharSet.Unicode; digit runs compare by their number value, other characters
   without regard to case. */
#include <stdint.h>

static int lower16(uint16_t c) { return (c >= 'A' && c <= 'Z') ? c + 32 : c; }
static int digit16(uint16_t c) { return c >= '0' && c <= '9'; }

int StrCmpLogicalW(const uint16_t *x, const uint16_t *y)
{
    if (!x || !y) return x == y ? 0 : (x ? 1 : -1);
    while (*x && *y) {
        if (digit16(*x) && digit16(*y)) {
            while (*x == '0') x++;
            while (*y == '0') y++;
            const uint16_t *ex = x, *ey = y;
            while (digit16(*ex)) ex++;
            while (digit16(*ey)) ey++;
            if (ex - x != ey - y) return (ex - x) < (ey - y) ? -1 : 1;
            for (; x < ex; x++, y++)
                if (*x != *y) return *x < *y ? -1 : 1;
            continue;
        }
        int a = lower16(*x), b = lower16(*y);
        if (a != b) return a < b ? -1 : 1;
        x++; y++;
    }
    return *x ? 1 : (*y ? -1 : 0);
}
