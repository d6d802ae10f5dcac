/*
 * Stand-in for IODLL32.dll, the native Windows library that loads a project's I/O map (<Name>.tio),
 * renumbers the RTIDs of its mappings and stores it back; CProject.Build calls it through
 * 010 IODll32.cs at the end of every build. Built by 010's csproj as libIODLL32.so and reached
 * through the <dllmap> in LANTALOR.Net.Project.dll.config.
 *
 * The .tio here is text: a "[IOMap]" line, then one mapping a line, "tagname,rtid,ioaddress"
 * (rtid as 8 hex digits); lines starting with ';' or '[' are kept as they are. Renumbering takes
 * each mapped tag's current RTID from <Name>.iov, which the build writes just before
 * (status,oid,rtid,logicalIndex,tagname,ioaddress).
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define LINE_MAX_LEN 1024

static char **lines;        /* the loaded map, one entry a line */
static int lineCount;
static unsigned int lastChanges;

static void clear_map(void)
{
    for (int i = 0; i < lineCount; i++)
        free(lines[i]);
    free(lines);
    lines = NULL;
    lineCount = 0;
}

static void trim(char *s)
{
    size_t n = strlen(s);
    while (n > 0 && (s[n - 1] == '\n' || s[n - 1] == '\r' || s[n - 1] == ' '))
        s[--n] = 0;
}

/* The path with '\\' turned into '/', as MONO_IOMAP does for managed code. */
static const char *unix_path(const char *path, char *buf, size_t len)
{
    snprintf(buf, len, "%s", path);
    for (char *p = buf; *p; p++)
        if (*p == '\\')
            *p = '/';
    return buf;
}

/* Field i (0-based) of a comma-separated line, copied into out. Returns 0 if there is none. */
static int field(const char *line, int i, char *out, size_t outLen)
{
    const char *p = line;
    for (; i > 0; i--) {
        p = strchr(p, ',');
        if (!p)
            return 0;
        p++;
    }
    size_t n = strcspn(p, ",");
    if (n >= outLen)
        n = outLen - 1;
    memcpy(out, p, n);
    out[n] = 0;
    trim(out);
    while (*out == ' ')
        memmove(out, out + 1, strlen(out));
    return 1;
}

/* The RTID the .iov gives a tag, or -1 when the tag is not there. */
static long iov_rtid(FILE *iov, const char *tag)
{
    char line[LINE_MAX_LEN], name[LINE_MAX_LEN], rtid[64];
    rewind(iov);
    while (fgets(line, sizeof line, iov)) {
        trim(line);
        if (field(line, 4, name, sizeof name) && strcmp(name, tag) == 0 && field(line, 2, rtid, sizeof rtid))
            return (long)strtoul(rtid, NULL, 16);
    }
    return -1;
}

/* Renumbers the loaded mappings from the .iov beside the map; returns the number changed. */
static unsigned int update_rtids(const char *tioPath)
{
    char iovPath[LINE_MAX_LEN], tag[LINE_MAX_LEN], addr[LINE_MAX_LEN], rtid[64];
    unsigned int changes = 0;

    snprintf(iovPath, sizeof iovPath, "%s", tioPath);
    char *dot = strrchr(iovPath, '.');
    if (!dot || strlen(dot) != 4)
        return 0;
    strcpy(dot, ".iov");
    FILE *iov = fopen(iovPath, "r");
    if (!iov)
        return 0;

    for (int i = 0; i < lineCount; i++) {
        if (lines[i][0] == ';' || lines[i][0] == '[' || lines[i][0] == 0)
            continue;
        if (!field(lines[i], 0, tag, sizeof tag) || !field(lines[i], 1, rtid, sizeof rtid))
            continue;
        if (!field(lines[i], 2, addr, sizeof addr))
            addr[0] = 0;
        long current = iov_rtid(iov, tag);
        if (current < 0 || (unsigned long)current == strtoul(rtid, NULL, 16))
            continue;
        char updated[LINE_MAX_LEN * 2 + 16];
        snprintf(updated, sizeof updated, "%s,%08lx,%s", tag, (unsigned long)current, addr);
        free(lines[i]);
        lines[i] = strdup(updated);
        changes++;
    }
    fclose(iov);
    return changes;
}

/* Loads the map at tioFilePath and renumbers its RTIDs; *rtidChangeCount gets how many changed. */
int LoadIOMapContainer(const char *tioFilePath, int *rtidChangeCount)
{
    char line[LINE_MAX_LEN], path[LINE_MAX_LEN];

    clear_map();
    *rtidChangeCount = 0;
    tioFilePath = unix_path(tioFilePath, path, sizeof path);
    FILE *tio = fopen(tioFilePath, "r");
    if (!tio)
        return 0;
    while (fgets(line, sizeof line, tio)) {
        trim(line);
        lines = realloc(lines, sizeof(char *) * (lineCount + 1));
        lines[lineCount++] = strdup(line);
    }
    fclose(tio);

    lastChanges = update_rtids(tioFilePath);
    *rtidChangeCount = (int)lastChanges;
    return 1;
}

/* Writes the loaded map to tioFilePath. */
int StoreIOMapContainer(const char *tioFilePath)
{
    char path[LINE_MAX_LEN];
    FILE *tio = fopen(unix_path(tioFilePath, path, sizeof path), "w");
    if (!tio)
        return 0;
    for (int i = 0; i < lineCount; i++)
        fprintf(tio, "%s\n", lines[i]);
    fclose(tio);
    return 1;
}

/* The number of mappings the last load renumbered. */
unsigned int _iodll32UpdateRTIDForMappings(void)
{
    return lastChanges;
}
