/* user32's clipboard-viewer chain, which Mono lacks: the Document Center (105) and its unfiled documents
   window (080) join the chain to hear of clipboard changes. Mono keeps no Win32 window handles and sends no
   WM_DRAWCLIPBOARD, so there is no viewer before them (NULL) and leaving the chain succeeds. */
void *SetClipboardViewer(void *hwnd) { (void)hwnd; return 0; }
int ChangeClipboardChain(void *hwnd_remove, void *hwnd_next) { (void)hwnd_remove; (void)hwnd_next; return 1; }
