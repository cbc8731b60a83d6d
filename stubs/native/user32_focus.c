/* user32's SetFocus, which Mono lacks: the e-claims builder (266) hands the keyboard focus back to the
   window that was active before its progress window. Mono keeps no Win32 window handles, so there is
   no previous focus to return: NULL, as for a window of another thread. */
void *SetFocus(void *hwnd) { (void)hwnd; return 0; }
