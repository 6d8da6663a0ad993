/* Stand-in shim (LD_PRELOAD) so Mono's SerialPort can use a pty as the virtual K-line cable. */
/* A pty rejects the modem-line and serial-info ioctls with ENOTTY/EINVAL; for exactly those
 * requests on a tty fd the failure is turned into success (GET requests return zeroes). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <string.h>
#include <unistd.h>
#include <sys/ioctl.h>
#include <linux/serial.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list ap;
	void *arg;
	int rc, err;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);

	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

	rc = real_ioctl(fd, request, arg);
	if (rc != -1)
		return rc;
	err = errno;
	if (err != ENOTTY && err != EINVAL)
		return rc;

	switch (request) {
	case TIOCMGET:
	case TIOCGSERIAL:
		if (!isatty(fd))
			break;
		if (arg)
			memset(arg, 0, request == TIOCMGET ? sizeof(int) : sizeof(struct serial_struct));
		return 0;
	case TIOCMSET:
	case TIOCMBIS:
	case TIOCMBIC:
	case TIOCSSERIAL:
		if (!isatty(fd))
			break;
		return 0;
	}
	errno = err;
	return rc;
}
