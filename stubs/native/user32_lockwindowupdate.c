/* user32's LockWindowUpdate, which Mono lacks: the chart (243) holds a pane's drawing while it moves
   a partner's control into it. Mono draws its own windows, with no Win32 drawing to hold: nothing is
   locked, and the call answers TRUE as Windows does. */
int LockWindowUpdate(void *hwnd) { (void)hwnd; return 1; }
