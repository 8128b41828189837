/* Stand-in for the Windows library kernel32.dll: the two private-profile (INI file) entries that
 * IniFileHelper imports, doing the same on this machine. Strings come as UTF-8 char* (Mono's
 * marshalling of CharSet.Ansi off Windows). Sections and keys match case-insensitively, lines are
 * "key=value" with blanks around both trimmed, ";" starts a comment line. Only the calls the code
 * makes are handled: a section and key are always given, and a value is always written. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define LINE_MAX_LEN 4096

static char *trim(char *s)
{
    while (isspace((unsigned char)*s))
        s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1]))
        *--e = '\0';
    return s;
}

/* If line is "[name]", copies name (trimmed) into out and returns 1. */
static int section_name(const char *line, char *out)
{
    char buf[LINE_MAX_LEN];
    strncpy(buf, line, sizeof buf - 1);
    buf[sizeof buf - 1] = '\0';
    char *s = trim(buf);
    size_t n = strlen(s);
    if (n < 2 || s[0] != '[' || s[n - 1] != ']')
        return 0;
    s[n - 1] = '\0';
    strcpy(out, trim(s + 1));
    return 1;
}

/* If line is "key=value" with the given key, returns the trimmed value inside buf, else NULL. */
static char *key_value(const char *line, const char *key, char *buf)
{
    strncpy(buf, line, LINE_MAX_LEN - 1);
    buf[LINE_MAX_LEN - 1] = '\0';
    char *s = trim(buf);
    if (*s == ';')
        return NULL;
    char *eq = strchr(s, '=');
    if (eq == NULL)
        return NULL;
    *eq = '\0';
    if (strcasecmp(trim(s), key) != 0)
        return NULL;
    return trim(eq + 1);
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *path)
{
    const char *value = def ? def : "";
    char line[LINE_MAX_LEN], name[LINE_MAX_LEN], buf[LINE_MAX_LEN], found[LINE_MAX_LEN];
    int in_section = 0;
    FILE *f = fopen(path, "r");
    if (f != NULL)
    {
        while (fgets(line, sizeof line, f))
        {
            line[strcspn(line, "\r\n")] = '\0';
            if (section_name(line, name))
            {
                in_section = strcasecmp(name, section) == 0;
                continue;
            }
            char *v;
            if (in_section && (v = key_value(line, key, buf)) != NULL)
            {
                strcpy(found, v);
                value = found;
                break;
            }
        }
        fclose(f);
    }
    if (size <= 0)
        return 0;
    int n = (int)strlen(value);
    if (n > size - 1)
        n = size - 1;
    memcpy(ret, value, n);
    ret[n] = '\0';
    return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    char *text = NULL, *out;
    long len = 0;
    FILE *f = fopen(path, "rb");
    if (f != NULL)
    {
        fseek(f, 0, SEEK_END);
        len = ftell(f);
        fseek(f, 0, SEEK_SET);
        text = malloc(len + 1);
        len = (long)fread(text, 1, len, f);
        text[len] = '\0';
        fclose(f);
    }
    out = malloc(len + strlen(section) + strlen(key) + strlen(val) + 16);
    out[0] = '\0';
    char name[LINE_MAX_LEN], buf[LINE_MAX_LEN];
    int in_section = 0, done = 0;
    char *p = text;
    while (p != NULL && *p)
    {
        char *nl = strchr(p, '\n');
        size_t n = nl ? (size_t)(nl - p + 1) : strlen(p);
        char line[LINE_MAX_LEN];
        size_t c = n < sizeof line ? n : sizeof line - 1;
        memcpy(line, p, c);
        line[c] = '\0';
        line[strcspn(line, "\r\n")] = '\0';
        if (section_name(line, name))
        {
            /* Leaving the section without meeting the key: add it at the section's end. */
            if (in_section && !done)
            {
                sprintf(out + strlen(out), "%s=%s\n", key, val);
                done = 1;
            }
            in_section = strcasecmp(name, section) == 0;
        }
        else if (in_section && !done && key_value(line, key, buf) != NULL)
        {
            sprintf(out + strlen(out), "%s=%s\n", key, val);
            done = 1;
            p += n;
            continue;
        }
        strncat(out, p, n);
        if (nl == NULL)
            strcat(out, "\n");
        p += n;
    }
    if (!done)
    {
        if (!in_section)
            sprintf(out + strlen(out), "[%s]\n", section);
        sprintf(out + strlen(out), "%s=%s\n", key, val);
    }
    free(text);
    f = fopen(path, "wb");
    if (f == NULL)
    {
        free(out);
        return 0;
    }
    fputs(out, f);
    fclose(f);
    free(out);
    return 1;
}
