/* Stand-in for MIVIMEX_Wrapper.dll (036, Mivimex imaging): mivimexEntryPoint answers the connector's XML requests
   from a plain store folder ($MIVIMEX_STORE, default /tmp/MivimexStore): one folder per patient guid, one image file per item. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <dirent.h>
#include <time.h>
#include <sys/stat.h>

static const char *store(void) { const char *s = getenv("MIVIMEX_STORE"); return s ? s : "/tmp/MivimexStore"; }

/* n-th <tag>value</tag> of the request, or "" */
static const char *nth(const char *xml, const char *tag, int n, char *val, int size)
{
	char open[64], close[64]; const char *p = xml, *e; val[0] = 0;
	snprintf(open, sizeof open, "<%s>", tag); snprintf(close, sizeof close, "</%s>", tag);
	for (int i = 0; p && i <= n; i++) { p = strstr(p, open); if (p) p += strlen(open); }
	if (!p || !(e = strstr(p, close)) || e - p >= size) return val;
	memcpy(val, p, e - p); val[e - p] = 0; return val;
}

static int append(char *out, int size, const char *text)
{
	if ((int)(strlen(out) + strlen(text)) >= size) return 18; /* BUFFERISTOOSHORT */
	strcat(out, text); return 0;
}

static int image(const char *name)
{
	const char *x = strrchr(name, '.');
	return x && (!strcmp(x, ".bmp") || !strcmp(x, ".png") || !strcmp(x, ".jpg"));
}

static int copy(const char *from, const char *to)
{
	FILE *in = fopen(from, "rb"), *o; char buf[8192]; size_t n;
	if (!in) return 11;
	if (!(o = fopen(to, "wb"))) { fclose(in); return 12; }
	while ((n = fread(buf, 1, sizeof buf, in)) > 0) fwrite(buf, 1, n, o);
	fclose(in); fclose(o); return 0;
}

int mivimexEntryPoint(int request, const char *data, char *result, int size)
{
	char pat[256], item[256], dir[1024], path[1536], line[2048], cat[128], anat[256];
	struct stat st; int rc = 0;
	if (size > 0) result[0] = 0;
	if (request == 1 || request == 10) return 0;                          /* NOP, CONFIGURATOR */
	if (request == 9) {                                                    /* ALLACQUISITIONS: register the preset */
		snprintf(path, sizeof path, "%s/presets.txt", store()); mkdir(store(), 0777);
		FILE *f = fopen(path, "a"); if (!f) return 12;
		fprintf(f, "%s\n", nth(data, "code", 0, item, sizeof item)); fclose(f); return 0;
	}
	nth(data, "guid", 0, pat, sizeof pat);
	if (!pat[0]) return 6;                                                 /* NOGUID */
	snprintf(dir, sizeof dir, "%s/%s", store(), pat);
	if (request == 2) {                                                    /* PATIENT: create or update */
		if (!nth(data, "first_name", 0, item, sizeof item)[0]) return 7;
		if (!nth(data, "last_name", 0, item, sizeof item)[0]) return 8;
		mkdir(store(), 0777); mkdir(dir, 0777);
		snprintf(path, sizeof path, "%s/patient.xml", dir);
		FILE *f = fopen(path, "w"); if (!f) return 12; fputs(data, f); fclose(f); return 0;
	}
	if (stat(dir, &st) != 0) return 9;                                     /* UNKNOWNPATIENT */
	if (request == 3) {                                                    /* LISTITEMS */
		DIR *d = opendir(dir); struct dirent *e;
		rc = append(result, size, "<LISTITEMS version=\"1.0.0\"><ITEMS>");
		while (!rc && (e = readdir(d)))
			if (image(e->d_name)) {
				snprintf(line, sizeof line, "<ITEM><type>image</type><guid>%s</guid></ITEM>", e->d_name);
				rc = append(result, size, line);
			}
		closedir(d);
		return rc ? rc : append(result, size, "</ITEMS></LISTITEMS>");
	}
	if (request == 8) {                                                    /* ACQUISITION: the preset must be registered */
		FILE *f; int known = 0; nth(data, "code", 0, item, sizeof item);
		snprintf(path, sizeof path, "%s/presets.txt", store());
		if ((f = fopen(path, "r"))) { while (fgets(line, sizeof line, f)) { line[strcspn(line, "\n")] = 0; if (!strcmp(line, item)) known = 1; } fclose(f); }
		if (!known) return 13;                                             /* UNKNOWNOPERATION */
		snprintf(path, sizeof path, "%s/acquisition.xml", dir);
		if (!(f = fopen(path, "w"))) return 12;
		fputs(data, f); fclose(f); return 0;
	}
	rc = append(result, size, "<RESULT version=\"1.0.0\"><ITEMS>");
	for (int i = 1; !rc && nth(data, "guid", i, item, sizeof item)[0]; i++) {
		snprintf(path, sizeof path, "%s/%s", dir, item);
		if (stat(path, &st) != 0) return 11;                               /* UNKNOWNITEM */
		if (request == 7) return 0;                                        /* OPENITEM */
		if (request == 4 || request == 13) {                               /* METADATA: category and anatomy from <item>.txt */
			char ts[32]; FILE *f; strcpy(cat, "intraoral x-ray"); anat[0] = 0;
			snprintf(line, sizeof line, "%s.txt", path);
			if ((f = fopen(line, "r"))) {
				if (fgets(cat, sizeof cat, f)) cat[strcspn(cat, "\r\n")] = 0;
				if (fgets(anat, sizeof anat, f)) anat[strcspn(anat, "\r\n")] = 0;
				fclose(f);
			}
			strftime(ts, sizeof ts, "%Y-%m-%dT%H:%M:%S", localtime(&st.st_mtime));
			snprintf(line, sizeof line, "<ITEM><guid>%s</guid><type>image</type><category>%s</category><acquisition_date>%s</acquisition_date>"
				"<modification_date>%s</modification_date><anatomy>%s</anatomy></ITEM>", item, cat, ts, ts, anat);
		} else {                                                           /* ITEM, THUMBNAIL(S): a copy the caller deletes */
			char tmp[1600]; snprintf(tmp, sizeof tmp, "/tmp/mivimex_%d_%s_%s", request, pat, item);
			if ((rc = copy(path, tmp))) return rc;
			snprintf(line, sizeof line, "<ITEM><guid>%s</guid><path>%s</path></ITEM>", item, tmp);
		}
		rc = append(result, size, line);
	}
	return rc ? rc : append(result, size, "</ITEMS></RESULT>");
}
