/* user32's GetScrollPos, which Mono lacks: Rallato.Controls.Core's rich text editor reads the scroll
   position before its spelling check and scrolls back to it. Mono's rich text box keeps no Win32
   scroll bar, so the position is the top, 0. */
int GetScrollPos(void *hwnd, int bar) { (void)hwnd; (void)bar; return 0; }
