/* Shared helpers of the native stand-ins: where their data lies (STUB_DATA, else data/ beside the
 * library or program) and KEY=VALUE look-ups in disk.conf. */
#ifndef STUB_H
#define STUB_H
#define _GNU_SOURCE
#include <dlfcn.h>
#include <libgen.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

/* The folder of this library or program. */
static void stub_dir(char *out, size_t size)
{
    Dl_info info;
    char path[4096] = "";
    if (dladdr((void *)stub_dir, &info) && info.dli_fname && strchr(info.dli_fname, '/'))
        snprintf(path, sizeof path, "%s", info.dli_fname);
    else if (readlink("/proc/self/exe", path, sizeof path - 1) < 0)
        strcpy(path, "./x");
    snprintf(out, size, "%s", dirname(path));
}

/* The path of a data file: $STUB_DATA/name, else <this folder>/data/name. */
static void stub_data(const char *name, char *out, size_t size)
{
    const char *env = getenv("STUB_DATA");
    char dir[4096];
    if (env && *env)
        snprintf(out, size, "%s/%s", env, name);
    else
    {
        stub_dir(dir, sizeof dir);
        snprintf(out, size, "%s/data/%s", dir, name);
    }
}

/* The value of KEY in disk.conf, or def. */
static void conf_get(const char *key, const char *def, char *out, size_t size)
{
    char path[4096], line[1024];
    size_t n = strlen(key);
    snprintf(out, size, "%s", def);
    stub_data("disk.conf", path, sizeof path);
    FILE *f = fopen(path, "r");
    if (!f)
        return;
    while (fgets(line, sizeof line, f))
    {
        if (strncmp(line, key, n) == 0 && line[n] == '=')
        {
            line[strcspn(line, "\r\n")] = 0;
            snprintf(out, size, "%s", line + n + 1);
            break;
        }
    }
    fclose(f);
}
#endif
