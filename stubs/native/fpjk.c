/* Stand-in for the tax disk's query component fpjk.dll: BwfpQuery (type 1) and HxfpQuery (type 2)
 * hand out an IUnknown object with the IInvoiceQuery slots. Execute reads start_date and end_date
 * from the request and answers, as a JSON list, the invoices of fpjk-<type>.jsonl (one HXFPModel
 * a line) whose IssueDate lies in that range, or 返回结果为空 when none does. Strings are UTF-16. */
#include "stub.h"
#include <stdint.h>

typedef struct Query
{
    void **vtable;
    int refs;
    int type;
    char request[512];
    uint16_t *result;
    int length;
    int code;
} Query;

static const unsigned char IID_IUnknown[16] = { 0, 0, 0, 0, 0, 0, 0, 0, 0xC0, 0, 0, 0, 0, 0, 0, 0x46 };
/* D7F9D105-9E5E-4443-B64A-32B0108427D5 in its memory layout */
static const unsigned char IID_IInvoiceQuery[16] = { 0x05, 0xD1, 0xF9, 0xD7, 0x5E, 0x9E, 0x43, 0x44, 0xB6, 0x4A, 0x32, 0xB0, 0x10, 0x84, 0x27, 0xD5 };

static int AddRef(Query *self) { return ++self->refs; }

static int Release(Query *self)
{
    int refs = --self->refs;
    if (refs == 0)
    {
        free(self->result);
        free(self);
    }
    return refs;
}

static int QueryInterface(Query *self, const unsigned char *iid, void **out)
{
    if (memcmp(iid, IID_IUnknown, 16) == 0 || memcmp(iid, IID_IInvoiceQuery, 16) == 0)
    {
        *out = self;
        AddRef(self);
        return 0;
    }
    *out = NULL;
    return (int)0x80004002; /* E_NOINTERFACE */
}

static void SetRequestStr(Query *self, const uint16_t *request)
{
    int i = 0;
    for (; request && request[i] && i < (int)sizeof self->request - 1; i++)
        self->request[i] = request[i] < 128 ? (char)request[i] : '?';
    self->request[i] = 0;
}

/* The 10-character date after "name":" in text, or "". */
static void field(const char *text, const char *name, char *out)
{
    char key[64];
    snprintf(key, sizeof key, "\"%s\":\"", name);
    const char *p = strstr(text, key);
    out[0] = 0;
    if (p)
    {
        snprintf(out, 11, "%s", p + strlen(key));
        out[strcspn(out, "\"")] = 0;
    }
}

/* UTF-8 to UTF-16; returns the count of units written (out holds at least strlen(in) + 1). */
static int utf16(const char *in, uint16_t *out)
{
    const unsigned char *s = (const unsigned char *)in;
    int n = 0;
    while (*s)
    {
        uint32_t c = *s++;
        int extra = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        c &= extra == 3 ? 0x07 : extra == 2 ? 0x0F : extra == 1 ? 0x1F : 0x7F;
        while (extra-- > 0 && (*s & 0xC0) == 0x80)
            c = (c << 6) | (*s++ & 0x3F);
        if (c >= 0x10000)
        {
            c -= 0x10000;
            out[n++] = (uint16_t)(0xD800 | (c >> 10));
            out[n++] = (uint16_t)(0xDC00 | (c & 0x3FF));
        }
        else
            out[n++] = (uint16_t)c;
    }
    out[n] = 0;
    return n;
}

static void Execute(Query *self)
{
    char start[16], end[16], date[16], path[4096], name[32], line[65536];
    size_t size = 3, used = 1;
    char *json = malloc(size);
    strcpy(json, "[");
    field(self->request, "start_date", start);
    field(self->request, "end_date", end);
    snprintf(name, sizeof name, "fpjk-%d.jsonl", self->type);
    stub_data(name, path, sizeof path);
    FILE *f = fopen(path, "r");
    while (f && fgets(line, sizeof line, f))
    {
        line[strcspn(line, "\r\n")] = 0;
        field(line, "IssueDate", date);
        if (!*date || strcmp(date, start) < 0 || strcmp(date, end) > 0)
            continue;
        size_t n = strlen(line);
        json = realloc(json, size += n + 1);
        if (used > 1)
            json[used++] = ',';
        memcpy(json + used, line, n);
        used += n;
        json[used] = 0;
    }
    if (f)
        fclose(f);
    if (used > 1)
        strcat(json, "]");
    self->code = used > 1 ? 0 : 1;
    const char *text = used > 1 ? json : "返回结果为空";
    free(self->result);
    self->result = malloc((strlen(text) + 1) * sizeof(uint16_t));
    self->length = utf16(text, self->result);
    free(json);
}

static int GetRetCode(Query *self) { return self->code; }

static int GetRetStrLength(Query *self) { return self->length; }

static void GetRetStr(Query *self, uint16_t *out)
{
    memcpy(out, self->result, (self->length + 1) * sizeof(uint16_t));
}

static void *slots[] = { QueryInterface, AddRef, Release, SetRequestStr, Execute, GetRetCode, GetRetStrLength, GetRetStr };

static void create(void **out, int type)
{
    Query *query = calloc(1, sizeof(Query));
    query->vtable = slots;
    query->refs = 1;
    query->type = type;
    *out = query;
}

void BwfpQuery(void **out) { create(out, 1); }

void HxfpQuery(void **out) { create(out, 2); }
