/* Stand-in for Windows' user32.dll under Mono on Linux: the one call the library makes, ShowWindow, done on X11.
   A Mono form's handle is its client window; its parent is the top-level window, and both are mapped or unmapped. */
#include <X11/Xlib.h>

static int Ignore(Display *display, XErrorEvent *error)
{
	return 0;
}

int ShowWindow(void *hWnd, int nCmdShow)
{
	Display *display;
	Window window = (Window)hWnd, root, parent, *children;
	unsigned int count;
	int (*handler)(Display *, XErrorEvent *);
	int done;

	display = XOpenDisplay(NULL);
	if (display == NULL)
		return 0;
	/* An unknown window is an error to ignore, not one that ends the process. */
	handler = XSetErrorHandler(Ignore);
	done = XQueryTree(display, window, &root, &parent, &children, &count) != 0;
	if (done) {
		if (children != NULL)
			XFree(children);
		if (nCmdShow != 0) {
			XMapWindow(display, window);
			XMapWindow(display, parent);
		} else {
			XUnmapWindow(display, window);
			XUnmapWindow(display, parent);
		}
	}
	XSync(display, False);
	XSetErrorHandler(handler);
	XCloseDisplay(display);
	return done;
}
