/*
 * Stand-in for the Windows kernel32.dll functions the program imports: the ini file functions
 * GetPrivateProfileString and WritePrivateProfileString (FenvoVel.Profile), Beep and
 * SetThreadExecutionState (the main window).
 *
 * Strings come as Mono marshals the Ansi charset on Linux: UTF-8. The ini file keeps its bytes
 * as they are; section and key names are compared without regard to ASCII case, as on Windows.
 */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define ES_CONTINUOUS 0x80000000u

static pthread_mutex_t profile_lock = PTHREAD_MUTEX_INITIALIZER;

/* Where a key is (or would go) in an ini file held in memory. */
struct entry
{
    int section_found;
    size_t insert;              /* after the last non-empty line of the section */
    int key_found;
    size_t line_start;          /* the key's line ... */
    size_t line_end;            /* ... without its line break */
    size_t value_start;         /* the value, trimmed and without enclosing quotes */
    size_t value_end;
};

/* The path with every '\' turned into '/'; the caller frees it. */
static char *unix_path(const char *path)
{
    char *copy = strdup(path);
    char *c;

    for (c = copy; *c; c++)
    {
        if (*c == '\\')
        {
            *c = '/';
        }
    }
    return copy;
}

/* The whole file, NUL-terminated; an empty buffer when it cannot be read. */
static char *read_file(const char *path, size_t *len)
{
    FILE *f = fopen(path, "rb");
    char *buf = NULL;
    size_t size = 0;
    size_t n;
    char chunk[4096];

    if (f != NULL)
    {
        while ((n = fread(chunk, 1, sizeof(chunk), f)) > 0)
        {
            buf = realloc(buf, size + n + 1);
            memcpy(buf + size, chunk, n);
            size += n;
        }
        fclose(f);
    }
    if (buf == NULL)
    {
        buf = malloc(1);
    }
    buf[size] = '\0';
    *len = size;
    return buf;
}

static int is_blank(char c)
{
    return c == ' ' || c == '\t';
}

static void trim(const char *buf, size_t *start, size_t *end)
{
    while (*start < *end && is_blank(buf[*start]))
    {
        (*start)++;
    }
    while (*end > *start && is_blank(buf[*end - 1]))
    {
        (*end)--;
    }
}

static char lower(char c)
{
    return (c >= 'A' && c <= 'Z') ? (char)(c - 'A' + 'a') : c;
}

/* buf[start, end) equals name, ASCII case ignored. */
static int same_name(const char *buf, size_t start, size_t end, const char *name)
{
    size_t i;

    if (end - start != strlen(name))
    {
        return 0;
    }
    for (i = 0; start + i < end; i++)
    {
        if (lower(buf[start + i]) != lower(name[i]))
        {
            return 0;
        }
    }
    return 1;
}

/*
 * Looks for key in the first [section] of the file. Lines are "[section]", "key=value",
 * comments starting with ';', or blank; line breaks are "\r\n" or "\n".
 */
static void find_entry(const char *buf, size_t len, const char *section, const char *key,
                       struct entry *e)
{
    size_t pos = 0;
    int in_section = 0;

    memset(e, 0, sizeof(*e));
    if (len >= 3 && memcmp(buf, "\xEF\xBB\xBF", 3) == 0)
    {
        pos = 3;                /* UTF-8 byte order mark */
    }
    while (pos < len)
    {
        size_t start = pos;
        size_t end;
        size_t s;
        size_t t;
        size_t ks;
        size_t ke;
        size_t vs;
        size_t ve;
        const char *eq;

        while (pos < len && buf[pos] != '\n')
        {
            pos++;
        }
        end = pos;
        if (pos < len)
        {
            pos++;
        }
        if (end > start && buf[end - 1] == '\r')
        {
            end--;
        }
        s = start;
        t = end;
        trim(buf, &s, &t);
        if (s < t && buf[s] == '[')
        {
            const char *close;

            if (in_section)
            {
                return;
            }
            close = memchr(buf + s, ']', t - s);
            if (close != NULL)
            {
                size_t ns = s + 1;
                size_t ne = (size_t)(close - buf);

                trim(buf, &ns, &ne);
                if (same_name(buf, ns, ne, section))
                {
                    in_section = 1;
                    e->section_found = 1;
                    e->insert = pos;
                }
            }
            continue;
        }
        if (!in_section || s == t)
        {
            continue;
        }
        e->insert = pos;
        eq = memchr(buf + s, '=', t - s);
        if (buf[s] == ';' || eq == NULL)
        {
            continue;
        }
        ks = s;
        ke = (size_t)(eq - buf);
        vs = ke + 1;
        ve = t;
        trim(buf, &ks, &ke);
        if (!same_name(buf, ks, ke, key))
        {
            continue;
        }
        trim(buf, &vs, &ve);
        if (ve - vs >= 2 && (buf[vs] == '"' || buf[vs] == '\'') && buf[ve - 1] == buf[vs])
        {
            vs++;
            ve--;
        }
        e->key_found = 1;
        e->line_start = start;
        e->line_end = end;
        e->value_start = vs;
        e->value_end = ve;
        return;
    }
}

/*
 * Copies the value of key in [section] of the file, or the default (trailing blanks removed)
 * when the file, section or key is absent, into ret (size bytes). A value too long is cut at a
 * character boundary. Returns the number of bytes copied, without the terminating NUL.
 */
int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *file)
{
    const char *src;
    size_t n;
    char *buf = NULL;
    struct entry e;

    if (ret == NULL || size <= 0)
    {
        return 0;
    }
    src = (def != NULL) ? def : "";
    n = strlen(src);
    while (n > 0 && is_blank(src[n - 1]))
    {
        n--;
    }
    if (section != NULL && key != NULL && file != NULL)
    {
        char *path = unix_path(file);
        size_t len;

        pthread_mutex_lock(&profile_lock);
        buf = read_file(path, &len);
        pthread_mutex_unlock(&profile_lock);
        free(path);
        find_entry(buf, len, section, key, &e);
        if (e.key_found)
        {
            src = buf + e.value_start;
            n = e.value_end - e.value_start;
        }
    }
    if (n > (size_t)size - 1)
    {
        n = (size_t)size - 1;
        while (n > 0 && ((unsigned char)src[n] & 0xC0) == 0x80)
        {
            n--;
        }
    }
    memcpy(ret, src, n);
    ret[n] = '\0';
    free(buf);
    return (int)n;
}

/*
 * Sets key=value in [section] of the file: replaces the key's line, or adds the key at the end
 * of the section, or adds the section at the end of the file, making the file when missing.
 * New lines end as the file's lines do ("\r\n" for a new file).
 * Returns nonzero on success. The DllImport declares a 64-bit (long) result.
 */
long WritePrivateProfileString(const char *section, const char *key, const char *value,
                               const char *file)
{
    char *path;
    char *buf;
    size_t len;
    const char *eol;
    int missing_eol;
    struct entry e;
    FILE *f;
    long ok = 0;

    if (section == NULL || key == NULL || file == NULL)
    {
        return 0;
    }
    path = unix_path(file);
    pthread_mutex_lock(&profile_lock);
    buf = read_file(path, &len);
    find_entry(buf, len, section, key, &e);
    eol = (len == 0 || strstr(buf, "\r\n") != NULL) ? "\r\n" : "\n";
    missing_eol = len > 0 && buf[len - 1] != '\n';

    if ((f = fopen(path, "wb")) != NULL)
    {
        if (e.key_found)
        {
            fwrite(buf, 1, e.line_start, f);
            fprintf(f, "%s=%s", key, value);
            fwrite(buf + e.line_end, 1, len - e.line_end, f);
        }
        else if (e.section_found)
        {
            fwrite(buf, 1, e.insert, f);
            if (e.insert == len && missing_eol)
            {
                fputs(eol, f);
            }
            fprintf(f, "%s=%s%s", key, value, eol);
            fwrite(buf + e.insert, 1, len - e.insert, f);
        }
        else
        {
            fwrite(buf, 1, len, f);
            if (missing_eol)
            {
                fputs(eol, f);
            }
            fprintf(f, "[%s]%s%s=%s%s", section, eol, key, value, eol);
        }
        ok = (fclose(f) == 0);
    }
    pthread_mutex_unlock(&profile_lock);
    free(buf);
    free(path);
    return ok;
}

/* Sounds the terminal bell; like Windows, returns only after the tone's duration. */
int Beep(int freq, int duration)
{
    (void)freq;
    fputc('\a', stderr);
    fflush(stderr);
    if (duration > 0)
    {
        usleep((useconds_t)duration * 1000);
    }
    return 1;
}

/*
 * Keeps the thread's execution state (no power management here) and returns the previous
 * one. Without ES_CONTINUOUS the call only resets the idle timers, so the state stays.
 */
unsigned int SetThreadExecutionState(unsigned int flags)
{
    static __thread unsigned int state = ES_CONTINUOUS;
    unsigned int previous = state;

    if (flags & ES_CONTINUOUS)
    {
        state = flags;
    }
    return previous;
}
