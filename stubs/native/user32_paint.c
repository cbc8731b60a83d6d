/* Stand-ins for user32's BeginPaint and EndPaint, which Mono lacks: the WebView2 control (the Report Manager's
   preview, 174) validates its window with them on each WM_PAINT and draws nothing itself (its browser, which is
   Windows only, draws in a window of its own). BeginPaint answers no device context and leaves the PAINTSTRUCT
   as handed in; EndPaint answers success. */

void *BeginPaint(void *hwnd, void *paintStruct)
{
    (void)hwnd;
    (void)paintStruct;
    return 0;
}

int EndPaint(void *hwnd, const void *paintStruct)
{
    (void)hwnd;
    (void)paintStruct;
    return 1;
}
