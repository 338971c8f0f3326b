/* Stand-in for the tax disk library OpenDisk.dll: CreateObj returns an object whose slots are
 * Initialize, IsAvaliableVer, GetTaxCardNumber and GetTaxCode. The codes come from the
 * environment (OPENDISK_MACHINE_CODE, OPENDISK_TAX_CODE) or from disk.conf. */
#include "stub.h"

typedef struct Disk { void **vtable; } Disk;

static int Initialize(Disk *self) { (void)self; return 1; }

static int IsAvaliableVer(Disk *self) { (void)self; return 1; }

static void code(const char *env, const char *key, char *out)
{
    const char *value = getenv(env);
    if (value && *value)
        strcpy(out, value);
    else
    {
        char buf[256];
        conf_get(key, "", buf, sizeof buf);
        strcpy(out, buf);
    }
}

static int GetTaxCardNumber(Disk *self, char *out) { (void)self; code("OPENDISK_MACHINE_CODE", "MachineCode", out); return 1; }

static int GetTaxCode(Disk *self, char *out) { (void)self; code("OPENDISK_TAX_CODE", "TaxCode", out); return 1; }

static void *slots[] = { Initialize, IsAvaliableVer, GetTaxCardNumber, GetTaxCode };
static Disk disk = { slots };

void *CreateObj(void) { return &disk; }
