/*
 * Stand-in for a serial port's modem lines (DTR, RTS) on a pseudo-terminal, loaded by LD_PRELOAD.
 * Mono sets the modem lines when it opens a serial port; on a pseudo-terminal this kernel answers
 * those ioctls with ENOTTY and Mono fails to open the port. Where the real TIOCMGET, TIOCMSET,
 * TIOCMBIS or TIOCMBIC call fails with ENOTTY this one succeeds (TIOCMGET reports no lines);
 * every other call is passed through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
