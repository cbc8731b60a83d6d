/* user32's EnableWindow, which Mono lacks: 171's fee schedule dialogs disable the native module's window
   (handed in through 278) while they are up. That window is not in the tree and Mono's windows take no
   Win32 state: nothing is changed, and the call answers 0 (the window was enabled) as Windows does. */
int EnableWindow(void *hwnd, int enable) { (void)hwnd; (void)enable; return 0; }
