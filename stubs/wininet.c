/*
 * Stand-in for wininet.dll's InternetGetConnectedState, which publicfunction imports and which
 * exists only on Windows. Built by client.csproj into libwininet.so beside client.exe, where Mono
 * looks for "wininet.dll". Connected means a network interface other than loopback is up.
 */
#include <ifaddrs.h>
#include <net/if.h>

int InternetGetConnectedState(int *flags, int reserved)
{
    struct ifaddrs *all, *a;
    int up = 0;
    (void)reserved;
    *flags = 0;
    if (getifaddrs(&all) != 0)
    {
        return 0;
    }
    for (a = all; a; a = a->ifa_next)
    {
        if ((a->ifa_flags & IFF_UP) && !(a->ifa_flags & IFF_LOOPBACK))
        {
            up = 1;
        }
    }
    freeifaddrs(all);
    return up;
}
