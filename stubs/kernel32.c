/*
 * Stand-in for kernel32.dll's profile API, which OperateIniFile imports and which exists only on
 * Windows. Built by client.csproj into libkernel32.so beside client.exe, where Mono looks for
 * "kernel32". It keeps the INI rules the program relies on: sections and keys match without
 * regard to case; a missing section or key gives the default; the value read is cut to size - 1
 * characters; a write replaces the key's value, adds a missing key at the end of its section, or a
 * missing section at the end of the file; non-zero is success. A backslash in a path is read as '/'.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

struct hit
{
    int section;       /* the section exists */
    long insert;       /* offset after the section's last non-blank line */
    const char *value; /* the key's value, when the key exists */
    const char *value_end;
};

static char *unix_path(const char *path)
{
    char *p = strdup(path), *c;
    for (c = p; *c; c++)
    {
        if (*c == '\\')
        {
            *c = '/';
        }
    }
    return p;
}

/* A missing file reads as an empty one. */
static char *load(const char *path, long *len)
{
    FILE *f = fopen(path, "rb");
    char *buf;
    *len = 0;
    if (!f)
    {
        return malloc(1);
    }
    fseek(f, 0, SEEK_END);
    *len = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(*len + 1);
    *len = (long)fread(buf, 1, *len, f);
    fclose(f);
    return buf;
}

static void trim(const char **s, const char **e)
{
    while (*e > *s && isspace((unsigned char)(*e)[-1]))
    {
        (*e)--;
    }
    while (*s < *e && isspace((unsigned char)**s))
    {
        (*s)++;
    }
}

static int same(const char *s, const char *e, const char *name)
{
    return (size_t)(e - s) == strlen(name) && strncasecmp(s, name, e - s) == 0;
}

static void scan(const char *buf, long len, const char *section, const char *key, struct hit *h)
{
    const char *p = buf, *end = buf + len;
    int in = 0;
    memset(h, 0, sizeof *h);
    while (p < end)
    {
        const char *eol = memchr(p, '\n', end - p);
        const char *next = eol ? eol + 1 : end;
        const char *s = p, *e = eol ? eol : end, *mark;
        trim(&s, &e);
        if (s < e && *s == '[')
        {
            if (in)
            {
                return;
            }
            mark = memchr(s, ']', e - s);
            if (mark)
            {
                s++;
                trim(&s, &mark);
                in = same(s, mark, section);
                if (in)
                {
                    h->section = 1;
                    h->insert = next - buf;
                }
            }
        }
        else if (in && s < e)
        {
            h->insert = next - buf;
            mark = memchr(s, '=', e - s);
            if (mark)
            {
                const char *ks = s, *ke = mark, *vs = mark + 1;
                trim(&ks, &ke);
                if (same(ks, ke, key))
                {
                    trim(&vs, &e);
                    h->value = vs;
                    h->value_end = e;
                    return;
                }
            }
        }
        p = next;
    }
}

long GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *path)
{
    char *file = unix_path(path);
    long len, n;
    char *buf = load(file, &len);
    const char *v = def ? def : "", *ve = v + strlen(v);
    struct hit h;
    scan(buf, len, section, key, &h);
    if (h.value)
    {
        v = h.value;
        ve = h.value_end;
    }
    n = 0;
    if (size > 0)
    {
        n = ve - v < size - 1 ? ve - v : size - 1;
        memcpy(ret, v, n);
        ret[n] = '\0';
    }
    free(buf);
    free(file);
    return n;
}

int WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    char *file = unix_path(path);
    long len;
    char *buf = load(file, &len);
    FILE *f = fopen(file, "wb");
    struct hit h;
    free(file);
    if (!f)
    {
        free(buf);
        return 0;
    }
    scan(buf, len, section, key, &h);
    if (h.value)
    {
        fwrite(buf, 1, h.value - buf, f);
        fputs(val, f);
        fwrite(h.value_end, 1, buf + len - h.value_end, f);
    }
    else
    {
        long at = h.section ? h.insert : len;
        fwrite(buf, 1, at, f);
        if (at > 0 && buf[at - 1] != '\n')
        {
            fputs("\r\n", f);
        }
        if (!h.section)
        {
            fprintf(f, "[%s]\r\n", section);
        }
        fprintf(f, "%s=%s\r\n", key, val);
        fwrite(buf + at, 1, len - at, f);
    }
    free(buf);
    return fclose(f) == 0;
}
