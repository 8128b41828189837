/* Stand-in for the Windows library user32.dll, for Mono on X11: the two entries the forms use to
 * let a borderless window be dragged. SendMessage(hwnd, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0)
 * asks the window manager to start an interactive move of hwnd's top-level X window from the
 * pointer (_NET_WM_MOVERESIZE), as Windows starts its move loop. Other messages are not handled. */
#include <X11/Xlib.h>
#include <string.h>

#define WM_SYSCOMMAND 0x0112
#define SC_MOVE 0xF010

int ReleaseCapture(void)
{
    /* The pointer grab belongs to Mono's own X connection, which ungrabs on button release. */
    return 1;
}

int SendMessage(void *hwnd, int msg, int wparam, int lparam)
{
    if (msg != WM_SYSCOMMAND || (wparam & 0xFFF0) != SC_MOVE)
        return 0;
    Display *dpy = XOpenDisplay(NULL);
    if (dpy == NULL)
        return 0;
    Window root = DefaultRootWindow(dpy), win = (Window)hwnd, parent, dummy, *children;
    unsigned int n, mask;
    int rx, ry, wx, wy;
    /* Climb to the child of the root: the window the window manager moves. */
    while (XQueryTree(dpy, win, &dummy, &parent, &children, &n))
    {
        if (children)
            XFree(children);
        if (parent == root || parent == 0)
            break;
        win = parent;
    }
    XQueryPointer(dpy, root, &dummy, &dummy, &rx, &ry, &wx, &wy, &mask);
    XEvent ev;
    memset(&ev, 0, sizeof(ev));
    ev.xclient.type = ClientMessage;
    ev.xclient.window = win;
    ev.xclient.message_type = XInternAtom(dpy, "_NET_WM_MOVERESIZE", False);
    ev.xclient.format = 32;
    ev.xclient.data.l[0] = rx;
    ev.xclient.data.l[1] = ry;
    ev.xclient.data.l[2] = 8; /* _NET_WM_MOVERESIZE_MOVE */
    ev.xclient.data.l[3] = Button1;
    ev.xclient.data.l[4] = 1;
    XSendEvent(dpy, root, False, SubstructureRedirectMask | SubstructureNotifyMask, &ev);
    XCloseDisplay(dpy);
    return 1;
}
