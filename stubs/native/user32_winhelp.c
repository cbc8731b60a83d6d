/* user32's WinHelp, which Mono lacks: the chart (243) opens its help file through it and closes the
   help window (HELP_QUIT) when its window goes. Windows Help is a host program that is not rebuilt:
   no help window opens, so the call answers FALSE (nothing shown). */
int WinHelp(void *hwnd, const char *helpFile, unsigned int command, unsigned long data)
{
    (void)hwnd; (void)helpFile; (void)command; (void)data;
    return 0;
}
