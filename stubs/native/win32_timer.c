/* Stand-in for the Windows timer functions (kernel32's QueryPerformanceFrequency/QueryPerformanceCounter,
 * winmm's timeBeginPeriod/timeGetTime) and gdi32's GetDeviceCaps that the 3D chart engine (270) calls and
 * Mono lacks. The timers read the monotonic clock (real time, nanosecond counter). GetDeviceCaps has no
 * Windows device context to ask: it answers 0, the neutral answer (270 only keeps the screen size it reads). */
#include <stdint.h>
#include <time.h>

int QueryPerformanceFrequency(int64_t *frequency)
{
    *frequency = 1000000000LL;
    return 1;
}

int QueryPerformanceCounter(int64_t *count)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    *count = (int64_t)ts.tv_sec * 1000000000LL + ts.tv_nsec;
    return 1;
}

/* Milliseconds since an arbitrary start (system start on Windows), wrapping as a DWORD does. */
uint32_t timeGetTime(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (uint32_t)((uint64_t)ts.tv_sec * 1000u + (uint64_t)ts.tv_nsec / 1000000u);
}

/* TIMERR_NOERROR: the timer resolution request is taken (the clock above is finer anyway). */
intptr_t timeBeginPeriod(uint32_t period)
{
    (void)period;
    return 0;
}

int GetDeviceCaps(void *hdc, int index)
{
    (void)hdc;
    (void)index;
    return 0;
}
