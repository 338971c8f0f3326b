/* Stand-in for the invoicing software's fill-in interface caliburn.dll: CreateObj returns an
 * object whose slots are Initialize, UnInitialize, SetDetailContext and SetRaiseContext. Each call
 * is written to stderr and appended to $CALIBURN_LOG, else caliburn.log beside the library. */
#include "stub.h"
#include <stdarg.h>

typedef struct Caliburn { void **vtable; } Caliburn;

static void logf_(const char *format, ...)
{
    char path[4096];
    const char *env = getenv("CALIBURN_LOG");
    va_list args;
    if (env && *env)
        snprintf(path, sizeof path, "%s", env);
    else
    {
        stub_dir(path, sizeof path);
        strncat(path, "/caliburn.log", sizeof path - strlen(path) - 1);
    }
    FILE *f = fopen(path, "a");
    for (int i = 0; i < 2; i++)
    {
        FILE *out = i == 0 ? stderr : f;
        if (!out)
            continue;
        va_start(args, format);
        vfprintf(out, format, args);
        va_end(args);
        fputc('\n', out);
    }
    if (f)
        fclose(f);
}

#define S(x) ((x) ? (x) : "")

static int Initialize(Caliburn *self, const char *caption) { (void)self; logf_("Initialize %s", S(caption)); return 1; }

static int UnInitialize(Caliburn *self) { (void)self; logf_("UnInitialize"); return 1; }

static int SetDetailContext(Caliburn *self, const char *remark, const char *name, const char *model, const char *unit, const char *num, const char *price)
{
    (void)self;
    logf_("SetDetailContext remark=%s name=%s model=%s unit=%s num=%s price=%s", S(remark), S(name), S(model), S(unit), S(num), S(price));
    return 1;
}

static int SetRaiseContext(Caliburn *self, const char *name, const char *number, const char *address, const char *bank)
{
    (void)self;
    logf_("SetRaiseContext name=%s number=%s address=%s bank=%s", S(name), S(number), S(address), S(bank));
    return 1;
}

static void *slots[] = { Initialize, UnInitialize, SetDetailContext, SetRaiseContext };
static Caliburn caliburn = { slots };

void *CreateObj(void) { return &caliburn; }
