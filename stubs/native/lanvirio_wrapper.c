/* Stand-in for LanvirioWrapper.dll (279, Lanvirio imaging): a program state in memory, patient folders on disk, .bmp files
   as images (their DIB for previews), and each TW* call written as one line to $LANVIRIO_JOURNAL when that is set. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <time.h>
#include <sys/stat.h>

typedef uint16_t wchar16;
enum { TI_SUCCESS = 0, TI_NOT_RUNNING = 1, TI_NO_PATIENT = 4, TI_REQUIRED_DATA = 5, TI_FILE_NOT_FOUND = 8 };
typedef struct { int type; wchar16 teeth[6][3]; int ioeo; int region; wchar16 date[9]; wchar16 time[17]; char color; } ImageInfo; /* wide date and time, as the teeth */

static int running, fdi;
static char patientDir[1024];

static void narrow(const wchar16 *w, char *out, int size)
{
	int i = 0;
	for (; w && w[i] && i < size - 1; i++) out[i] = (char)w[i];
	out[i] = 0;
}

static void widen(const char *s, wchar16 *out, int size)
{
	int i = 0;
	for (; s[i] && i < size - 1; i++) out[i] = (unsigned char)s[i];
	out[i] = 0;
}

static void journal(const char *what, const char *value)
{
	const char *p = getenv("LANVIRIO_JOURNAL"); FILE *f;
	if (p && (f = fopen(p, "a"))) { fprintf(f, "%s %s\n", what, value); fclose(f); }
}

int TWStart(char useFdiTeeth) { running = 1; fdi = useFdiTeeth; journal("start", fdi ? "fdi" : "usa"); return TI_SUCCESS; }
void TWStop(void) { running = 0; patientDir[0] = 0; }
char TWGetRunningState(void) { return (char)running; }

int TWSendPatient(const wchar16 *last, const wchar16 *middle, const wchar16 *first, const wchar16 *sex, const wchar16 *birth,
	const wchar16 *path, const wchar16 *id, char restore)
{
	char name[256], dir[1024]; struct stat st;
	if (!running) return TI_NOT_RUNNING;
	narrow(last, name, sizeof name); narrow(path, dir, sizeof dir);
	if (!name[0] || !dir[0]) return TI_REQUIRED_DATA;
	if (stat(dir, &st) != 0) return TI_FILE_NOT_FOUND;
	strcpy(patientDir, dir); journal("patient", dir); return TI_SUCCESS;
}

int TWOpenFile(const wchar16 *file)
{
	char name[1024]; struct stat st;
	if (!running) return TI_NOT_RUNNING;
	if (!patientDir[0]) return TI_NO_PATIENT;
	narrow(file, name, sizeof name);
	if (stat(name, &st) != 0) return TI_FILE_NOT_FOUND;
	journal("open", name); return TI_SUCCESS;
}

int TWAcquire(int type)
{
	char t[16];
	if (!running) return TI_NOT_RUNNING;
	if (!patientDir[0]) return TI_NO_PATIENT;
	snprintf(t, sizeof t, "%d", type); journal("acquire", t); return TI_SUCCESS;
}

/* the file's bytes after its 14-byte BITMAPFILEHEADER, or NULL when it is no .bmp */
static unsigned char *dib(const char *name)
{
	FILE *f = fopen(name, "rb"); long n; unsigned char *buf = NULL;
	if (!f) return NULL;
	fseek(f, 0, SEEK_END); n = ftell(f); fseek(f, 0, SEEK_SET);
	if (n > 54 && (buf = malloc(n)) && fread(buf, 1, n, f) == (size_t)n && buf[0] == 'B' && buf[1] == 'M') memmove(buf, buf + 14, n - 14);
	else { free(buf); buf = NULL; }
	fclose(f); return buf;
}

/* an intraoral image dated by the file's time; colour at 24 bits and more; teeth from <file>.teeth (comma separated) */
char RALoadImage(const wchar16 *path, ImageInfo *info)
{
	char name[1024], d[9], t[17], teeth[64]; struct stat st; unsigned char *b; FILE *f; int n = 0;
	narrow(path, name, sizeof name);
	if (stat(name, &st) != 0 || !(b = dib(name))) return 0;
	memset(info, 0, sizeof *info);
	info->type = 1; info->ioeo = 1; info->color = *(uint16_t *)(b + 14) >= 24; free(b);
	strftime(d, sizeof d, "%Y%m%d", localtime(&st.st_mtime)); strftime(t, sizeof t, "%H%M%S", localtime(&st.st_mtime));
	widen(d, info->date, 9); widen(t, info->time, 17);
	strcat(name, ".teeth");
	if ((f = fopen(name, "r"))) {
		while (n < 6 && fscanf(f, " %2[0-9],", teeth) == 1) widen(teeth, info->teeth[n++], 3);
		fclose(f);
	}
	return 1;
}

void *RAConvertToHGlobal(const wchar16 *path, int subfile)
{
	char name[1024];
	narrow(path, name, sizeof name);
	return dib(name);
}
