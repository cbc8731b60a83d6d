/* Stand-in for BRATAVEX's NativeImaging.dll (DrataLin's diagnostic sharpening, 112 DiagnosticSharpenCommand): the two calls it
   makes, on 8-bit grey buffers without row padding. setup.sh builds it into bin/libNativeImaging.so, where Mono finds
   "NativeImaging.dll". The filters are plain ones of our own: a square median and a box-blur unsharp mask. */
#include <stdlib.h>
#include <string.h>

static int cmp(const void *a, const void *b) { return *(const unsigned char *)a - *(const unsigned char *)b; }

/* In place: each pixel becomes the median of the size x size square around it (size odd), edges clamped. */
void NI_Median(unsigned char *image, int width, int height, int size)
{
    unsigned char *copy = malloc((size_t)width * height), window[81];
    int r = size / 2, x, y, i, j, n;
    memcpy(copy, image, (size_t)width * height);
    for (y = 0; y < height; y++)
        for (x = 0; x < width; x++) {
            for (n = 0, j = -r; j <= r; j++)
                for (i = -r; i <= r; i++) {
                    int xx = x + i < 0 ? 0 : x + i >= width ? width - 1 : x + i, yy = y + j < 0 ? 0 : y + j >= height ? height - 1 : y + j;
                    window[n++] = copy[yy * width + xx];
                }
            qsort(window, n, 1, cmp);
            image[y * width + x] = window[n / 2];
        }
    free(copy);
}

/* dst = src + amount/10 * (src - box blur of src over (2 radius + 1)^2), clamped to 0..255. */
void NI_UnsharpMask(const unsigned char *src, unsigned char *dst, int width, int height, int radius, int amount)
{
    int *row = malloc(sizeof(int) * width * height), x, y, k;
    for (y = 0; y < height; y++)
        for (x = 0; x < width; x++) {
            int sum = 0;
            for (k = -radius; k <= radius; k++) sum += src[y * width + (x + k < 0 ? 0 : x + k >= width ? width - 1 : x + k)];
            row[y * width + x] = sum;
        }
    for (y = 0; y < height; y++)
        for (x = 0; x < width; x++) {
            long sum = 0;
            for (k = -radius; k <= radius; k++) sum += row[(y + k < 0 ? 0 : y + k >= height ? height - 1 : y + k) * width + x];
            int blur = (int)(sum / ((2 * radius + 1) * (2 * radius + 1))), v = src[y * width + x];
            v += (v - blur) * amount / 10;
            dst[y * width + x] = (unsigned char)(v < 0 ? 0 : v > 255 ? 255 : v);
        }
    free(row);
}
