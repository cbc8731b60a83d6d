/* Stand-in for Windows's wininet.dll (not WinInet): the option calls of CareCredit's portal window (007)
 * and the connection state that 012's survey checks.
 * There is no WinInet state here (Mono's WebBrowser keeps no IE session or cookies), so setting a
 * process-wide option (cookie persistence, ending the browser session) has nothing to change: it succeeds. */
#include <ifaddrs.h>
#include <net/if.h>
#include <stddef.h>
int InternetSetOption(void *internet, int option, void *buffer, int length) { return 1; }
int InternetSetOptionW(void *internet, int option, void *buffer, int length) { return 1; }

/* The machine's connection state: connected through a LAN (INTERNET_CONNECTION_LAN, 2) while a network
 * interface other than loopback is up with an address; else offline (INTERNET_CONNECTION_OFFLINE, 0x20). */
int InternetGetConnectedState(int *description, int reserved)
{
    struct ifaddrs *list, *a;
    int up = 0;
    if (getifaddrs(&list) == 0) {
        for (a = list; a && !up; a = a->ifa_next)
            up = a->ifa_addr && (a->ifa_flags & IFF_UP) && (a->ifa_flags & IFF_RUNNING) && !(a->ifa_flags & IFF_LOOPBACK);
        freeifaddrs(list);
    }
    if (description) *description = up ? 0x02 : 0x20;
    return up;
}
