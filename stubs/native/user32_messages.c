/* Stand-in for user32's RegisterWindowMessage (Mono has no user32): the same name gives the same
 * message number in every process, in the range Windows hands out (0xC000-0xFFFF). */
#include <stdint.h>

unsigned int RegisterWindowMessage(const uint16_t *name)
{
    uint32_t h = 2166136261u; /* FNV-1a over the UTF-16 name */
    if (!name)
        return 0;
    for (; *name; name++)
        h = (h ^ *name) * 16777619u;
    return 0xC000u + (h % 0x4000u);
}
