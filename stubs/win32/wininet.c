/*
 * Stand-in for the Windows wininet.dll entry that DLLHelper imports:
 * InternetGetConnectedState. Mono finds no wininet.dll off Windows; this answers
 * from this machine's routing table (/proc/net/route) and interface state
 * (/sys/class/net/<if>/operstate): connected when a default route goes through
 * an interface that is up.
 */
#include <stdio.h>
#include <string.h>

#define INTERNET_CONNECTION_LAN 0x02
#define INTERNET_CONNECTION_OFFLINE 0x20
#define RTF_UP 0x0001

static int interface_is_up(const char *name)
{
    char path[256], state[32] = "";
    FILE *f;
    snprintf(path, sizeof(path), "/sys/class/net/%s/operstate", name);
    f = fopen(path, "r");
    if (f == NULL)
        return 1; /* no sysfs view of this interface: the route alone decides */
    if (fgets(state, sizeof(state), f) == NULL)
        state[0] = 0;
    fclose(f);
    return strncmp(state, "down", 4) != 0 && strncmp(state, "lowerlayerdown", 14) != 0;
}

int InternetGetConnectedState(int *lpdwFlags, int dwReserved)
{
    char line[512], iface[64];
    unsigned long dest, gateway, flags;
    int connected = 0;
    FILE *f = fopen("/proc/net/route", "r");
    (void)dwReserved;
    if (f != NULL) {
        if (fgets(line, sizeof(line), f) != NULL) { /* header */
            while (fgets(line, sizeof(line), f) != NULL) {
                if (sscanf(line, "%63s %lx %lx %lx", iface, &dest, &gateway, &flags) != 4)
                    continue;
                if (dest == 0 && (flags & RTF_UP) && interface_is_up(iface)) {
                    connected = 1;
                    break;
                }
            }
        }
        fclose(f);
    }
    if (lpdwFlags != NULL)
        *lpdwFlags = connected ? INTERNET_CONNECTION_LAN : INTERNET_CONNECTION_OFFLINE;
    return connected;
}
