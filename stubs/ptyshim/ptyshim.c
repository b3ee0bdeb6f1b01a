/*
 * Stand-in for the modem control lines (DTR, RTS) of a real serial port, for Mono's SerialPort
 * on a pseudo-terminal. Mono sets DTR and RTS with TIOCMGET then TIOCMSET, which a
 * pseudo-terminal refuses ("Inappropriate ioctl for device"), so Open and RtsEnable fail there.
 *
 * A pseudo-terminal has no parity either: the kernel drops PARENB, and glibc's tcsetattr, which
 * reads the settings back, then fails with "Invalid argument", so a port with parity (HART's
 * odd parity) cannot be opened again once its speed is set.
 *
 * Loaded with LD_PRELOAD, this wraps ioctl: TIOCMGET and TIOCMSET that the real ioctl refuses
 * on a pseudo-terminal succeed, keeping the lines of each file descriptor here. And it wraps
 * tcsetattr: on a pseudo-terminal a refused setting with parity is made again without it.
 * Every other call goes to the real function unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>
#include <termios.h>

#define MAX_FDS 4096

/* Device majors of Unix98 pseudo-terminals: slaves /dev/pts/N, and the master /dev/ptmx. */
#define PTY_SLAVE_MAJOR_FIRST 136
#define PTY_SLAVE_MAJOR_LAST  143
#define PTMX_MAJOR 5
#define PTMX_MINOR 2

static unsigned char known[MAX_FDS];
static int lines[MAX_FDS];

static int is_pty(int fd)
{
    struct stat st;
    unsigned int maj;

    if (fstat(fd, &st) != 0 || !S_ISCHR(st.st_mode))
    {
        return 0;
    }
    maj = major(st.st_rdev);
    return (maj >= PTY_SLAVE_MAJOR_FIRST && maj <= PTY_SLAVE_MAJOR_LAST)
        || (maj == PTMX_MAJOR && minor(st.st_rdev) == PTMX_MINOR);
}

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int *bits;
    int result;
    int saved_errno = errno;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (real_ioctl == NULL)
    {
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    }
    result = real_ioctl(fd, request, arg);
    if (result != -1 || (errno != ENOTTY && errno != EINVAL)
        || (request != TIOCMGET && request != TIOCMSET)
        || fd < 0 || fd >= MAX_FDS || arg == NULL || !is_pty(fd))
    {
        return result;
    }

    /* A serial port raises DTR and RTS when it is opened. */
    if (!known[fd])
    {
        lines[fd] = TIOCM_DTR | TIOCM_RTS;
        known[fd] = 1;
    }
    bits = (int *)arg;
    if (request == TIOCMGET)
    {
        *bits = lines[fd];
    }
    else
    {
        lines[fd] = *bits;
    }
    errno = saved_errno;
    return 0;
}

int tcsetattr(int fd, int optional_actions, const struct termios *termios_p)
{
    static int (*real_tcsetattr)(int, int, const struct termios *);
    struct termios no_parity;
    int saved_errno = errno;
    int result;

    if (real_tcsetattr == NULL)
    {
        real_tcsetattr = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
    }
    result = real_tcsetattr(fd, optional_actions, termios_p);
    if (result != -1 || errno != EINVAL || termios_p == NULL
        || (termios_p->c_cflag & PARENB) == 0 || !is_pty(fd))
    {
        return result;
    }
    no_parity = *termios_p;
    no_parity.c_cflag &= ~(PARENB | CMSPAR);
    result = real_tcsetattr(fd, optional_actions, &no_parity);
    if (result == 0)
    {
        errno = saved_errno;
    }
    return result;
}
