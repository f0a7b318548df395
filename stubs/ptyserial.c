/*
 * Stand-in for a serial adapter's modem lines, preloaded into the program (LD_PRELOAD).
 * Mono's SerialPort.Open sets RTS and DTR through TIOCMGET/TIOCMSET, which a pseudo terminal
 * refuses ("Inappropriate ioctl for device"). On a tty without modem lines these calls succeed
 * here with no line set; every other call goes to the C library unchanged.
 * Build: gcc -shared -fPIC -o ptyserial.so ptyserial.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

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
    if (result == -1 && (errno == ENOTTY || errno == EINVAL) && isatty(fd)) {
        switch (request) {
        case TIOCMGET:
            *(int *)arg = 0;
            return 0;
        case TIOCMSET:
        case TIOCMBIS:
        case TIOCMBIC:
            return 0;
        }
    }
    return result;
}
