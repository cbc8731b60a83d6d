/* Stand-in for user32's PostMessage (Mono has no user32): the suite's programs here have no Windows
 * message loop to post to, so the message is dropped and the post reported as made. */

int PostMessage(void *hwnd, unsigned int msg, int wParam, int lParam)
{
    (void)hwnd; (void)msg; (void)wParam; (void)lParam;
    return 1;
}
