/* Stand-in for Windows' user32: a window handle is the address of that window's procedure. */
typedef long long (*window_proc)(void *hWnd, unsigned int msg, unsigned long long wParam, long long lParam);

long long SendMessageW(void *hWnd, unsigned int msg, unsigned long long wParam, long long lParam)
{
    return ((window_proc)hWnd)(hWnd, msg, wParam, lParam);
}

/* No message queue here: the message is handled at once, and the post succeeds. */
int PostMessageW(void *hWnd, unsigned int msg, unsigned long long wParam, long long lParam)
{
    ((window_proc)hWnd)(hWnd, msg, wParam, lParam);
    return 1;
}
