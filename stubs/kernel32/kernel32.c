/* Stand-in for the private-profile (INI file) functions of Windows' kernel32.dll, built as
 * libkernel32.so for Mono's [DllImport("kernel32")]: GetPrivateProfileString and
 * WritePrivateProfileString. Section and key names match without regard to case; a value is
 * the text after '=' with surrounding blanks (and one pair of quotes) removed. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

typedef struct { char *text; char **lines; int count; size_t size; } ini_t;

/* Reads the whole file into lines (line ends removed); a missing file gives no lines. */
static void ini_load(ini_t *ini, const char *path)
{
	FILE *f = fopen(path, "rb");
	long size = 0;
	char *p;
	ini->text = NULL; ini->lines = NULL; ini->count = 0; ini->size = 0;
	if (f == NULL) return;
	fseek(f, 0, SEEK_END); size = ftell(f); fseek(f, 0, SEEK_SET);
	ini->text = malloc(size + 1);
	size = (long)fread(ini->text, 1, size, f);
	ini->text[size] = 0;
	ini->size = (size_t)size;
	fclose(f);
	ini->lines = malloc(sizeof(char *) * (size + 1));
	for (p = ini->text; *p; ) {
		char *end = strchr(p, '\n');
		ini->lines[ini->count++] = p;
		if (end == NULL) break;
		*end = 0;
		if (end > p && end[-1] == '\r') end[-1] = 0;
		p = end + 1;
	}
}

static void ini_free(ini_t *ini) { free(ini->lines); free(ini->text); }

static char *trim(char *s)
{
	char *e;
	while (isspace((unsigned char)*s)) s++;
	e = s + strlen(s);
	while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
	return s;
}

/* Copies the line into buf trimmed; returns 1 when it is "[section]" naming the section. */
static int is_section(const char *line, const char *section, char *buf, size_t n)
{
	char *s, *e;
	snprintf(buf, n, "%s", line);
	s = trim(buf);
	if (*s != '[' || (e = strchr(s, ']')) == NULL) return 0;
	*e = 0;
	return section == NULL || strcasecmp(trim(s + 1), section) == 0;
}

/* Returns the value part of "key=value" when the line holds the key, else NULL. */
static char *key_value(const char *line, const char *key, char *buf, size_t n)
{
	char *s, *eq;
	snprintf(buf, n, "%s", line);
	s = trim(buf);
	if (*s == ';' || *s == '[' || (eq = strchr(s, '=')) == NULL) return NULL;
	*eq = 0;
	if (strcasecmp(trim(s), key) != 0) return NULL;
	return trim(eq + 1);
}

/* Finds the section's header line and the line after its last entry; -1 when missing. */
static int find_section(ini_t *ini, const char *section, int *end, char *buf, size_t n)
{
	int i, start = -1;
	*end = ini->count;
	for (i = 0; i < ini->count; i++) {
		if (start < 0) {
			if (is_section(ini->lines[i], section, buf, n)) { start = i; *end = i + 1; }
		} else if (is_section(ini->lines[i], NULL, buf, n)) {
			break;
		} else if (*trim(strcpy(buf, ini->lines[i]))) {
			*end = i + 1;
		}
	}
	return start;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
	char *ret, int size, const char *path)
{
	ini_t ini;
	int i, end, start;
	size_t n;
	char *buf, *value = NULL, *v;
	if (ret == NULL || size <= 0) return 0;
	ini_load(&ini, path);
	n = ini.size + 2;
	buf = malloc(n);
	start = section ? find_section(&ini, section, &end, buf, n) : -1;
	for (i = start + 1; start >= 0 && key != NULL && i < end && value == NULL; i++) {
		if ((v = key_value(ini.lines[i], key, buf, n)) != NULL) {
			size_t len = strlen(v);
			if (len >= 2 && (v[0] == '"' || v[0] == '\'') && v[len - 1] == v[0]) {
				v[len - 1] = 0; v++;
			}
			value = strdup(v);
		}
	}
	if (value == NULL) {
		/* Like Windows, the default loses its trailing blanks. */
		value = strdup(def ? def : "");
		for (n = strlen(value); n > 0 && isspace((unsigned char)value[n - 1]); n--) value[n - 1] = 0;
	}
	strncpy(ret, value, size - 1);
	ret[size - 1] = 0;
	free(value); free(buf); ini_free(&ini);
	return (int)strlen(ret);
}

/* Sets key=value in the section (adding either at the end when missing, and the file on first
 * write); a NULL value removes the key, a NULL key the whole section. Returns 0 on failure. */
long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
	ini_t ini;
	int i, end, start, found = -1;
	size_t n;
	char *buf;
	FILE *f;
	if (section == NULL || path == NULL) return 0;
	ini_load(&ini, path);
	n = ini.size + 2;
	buf = malloc(n);
	start = find_section(&ini, section, &end, buf, n);
	for (i = start + 1; start >= 0 && key != NULL && i < end && found < 0; i++)
		if (key_value(ini.lines[i], key, buf, n) != NULL) found = i;
	if (start < 0 && (key == NULL || value == NULL)) {
		free(buf); ini_free(&ini);
		return 1;
	}
	f = fopen(path, "wb");
	if (f == NULL) { free(buf); ini_free(&ini); return 0; }
	for (i = 0; i < ini.count; i++) {
		if (key == NULL && i >= start && i < end) continue;
		if (i == found) {
			/* The entry keeps the spelling of its name. */
			char *name = trim(strcpy(buf, ini.lines[i]));
			*strchr(name, '=') = 0;
			if (value != NULL) fprintf(f, "%s=%s\r\n", trim(name), value);
			continue;
		}
		if (i == end && found < 0 && key != NULL && value != NULL) fprintf(f, "%s=%s\r\n", key, value);
		fprintf(f, "%s\r\n", ini.lines[i]);
	}
	if (start < 0) fprintf(f, "[%s]\r\n%s=%s\r\n", section, key, value);
	else if (end >= ini.count && found < 0 && value != NULL && key != NULL) fprintf(f, "%s=%s\r\n", key, value);
	free(buf); ini_free(&ini);
	return fclose(f) == 0;
}
