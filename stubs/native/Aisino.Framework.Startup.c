/* Stand-in for the invoicing software (its process Aisino.Framework.Startup, window
 * BackGroundTitle). Each WM_COPYDATA request is acknowledged at once and then answered to the
 * window 开票助手金税盘版 with the request's command: 517 login ("true" only for disk.conf's
 * Password), 513 purchase-info query (the next unused number of the asked type), 515 issue (an
 * invoice built from the request's type and total). Before a login, 513 and 515 answer "false".
 * Replies are UTF-8, the system encoding here. */
#include "stub.h"
#include <pthread.h>
#include <stdint.h>
#include <time.h>

#define WM_COPYDATA 0x004A
typedef struct { intptr_t dwData; uint32_t cbData; void *lpData; } COPYDATASTRUCT;
typedef struct Request { intptr_t command; char *data; struct Request *next; } Request;

int RegisterWindow(const char *title, int (*callback)(intptr_t, uint32_t, void *));
void *FindWindow(const char *className, const char *title);
intptr_t SendMessage(void *hwnd, int msg, intptr_t wParam, intptr_t lParam);

static Request *head, *tail;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t ready = PTHREAD_COND_INITIALIZER;

static int received(intptr_t command, uint32_t size, void *data)
{
    Request *request = calloc(1, sizeof(Request));
    request->command = command;
    request->data = malloc(size + 1);
    memcpy(request->data, data, size);
    request->data[size] = 0;
    pthread_mutex_lock(&lock);
    if (tail)
        tail->next = request;
    else
        head = request;
    tail = request;
    pthread_cond_signal(&ready);
    pthread_mutex_unlock(&lock);
    return 1;
}

/* The value of "name" in a flat JSON text, quoted or not, or "". */
static void field(const char *json, const char *name, char *out, size_t size)
{
    char key[64];
    snprintf(key, sizeof key, "\"%s\":", name);
    const char *p = strstr(json, key);
    out[0] = 0;
    if (!p)
        return;
    p += strlen(key);
    if (*p == '"')
        p++;
    snprintf(out, size, "%s", p);
    out[strcspn(out, "\",}")] = 0;
}

static void reply(intptr_t command, const char *text)
{
    COPYDATASTRUCT cds = { command, (uint32_t)strlen(text), (void *)text };
    void *window = FindWindow(NULL, "开票助手金税盘版");
    fprintf(stderr, "Aisino: reply %ld %s\n", (long)command, text);
    if (!window || !SendMessage(window, WM_COPYDATA, 0, (intptr_t)&cds))
        fprintf(stderr, "Aisino: the assistant's window did not take the reply\n");
}

int main(void)
{
    char password[256], code[64], first[64], type[16], total[64], text[1024], date[32];
    int logged_in = 0;
    long next;
    conf_get("Password", "", password, sizeof password);
    conf_get("InvoiceCode", "044031900111", code, sizeof code);
    conf_get("FirstInvoiceNo", "1", first, sizeof first);
    next = atol(first);
    srand((unsigned)time(NULL));
    if (!RegisterWindow("BackGroundTitle", received))
    {
        fprintf(stderr, "Aisino: cannot register the window BackGroundTitle\n");
        return 1;
    }
    fprintf(stderr, "Aisino: window BackGroundTitle ready\n");
    for (;;)
    {
        pthread_mutex_lock(&lock);
        while (!head)
            pthread_cond_wait(&ready, &lock);
        Request *request = head;
        head = head->next;
        if (!head)
            tail = NULL;
        pthread_mutex_unlock(&lock);
        fprintf(stderr, "Aisino: request %ld %s\n", (long)request->command, request->data);
        field(request->data, "fplxdm", type, sizeof type);
        if (request->command == 517)
        {
            logged_in = strcmp(request->data, password) == 0;
            snprintf(text, sizeof text, logged_in ? "{\"result\":\"true\"}" : "{\"result\":\"false\",\"Message\":\"证书口令错误\"}");
        }
        else if (!logged_in)
            snprintf(text, sizeof text, "{\"result\":\"false\",\"ret\":\"1\",\"Message\":\"金税盘未登录\"}");
        else if (request->command == 513)
            snprintf(text, sizeof text, "{\"result\":\"true\",\"ret\":\"0\",\"Message\":\"\",\"data\":{\"InvoiceTypeCode\":\"%s\",\"InvoiceCode\":\"%s\",\"InvoiceNo\":\"%08ld\"}}", type, code, next);
        else if (request->command == 515)
        {
            time_t now = time(NULL);
            strftime(date, sizeof date, "%Y-%m-%d %H:%M:%S", localtime(&now));
            field(request->data, "hjje", total, sizeof total);
            snprintf(text, sizeof text,
                     "{\"result\":\"true\",\"StatusCode\":\"0\",\"data\":{\"BusinessTypeCode\":1,\"InvoiceTypeCode\":\"%s\",\"InvoiceCode\":\"%s\",\"InvoiceNo\":\"%08ld\",\"IssueDate\":\"%s\",\"TotalAmount\":%.2f,"
                     "\"TaxControlCode\":\"%03d<%04d*>%05d+%04d\",\"CheckCode\":\"%010d%010d\",\"returncode\":\"0\",\"returnmsg\":\"成功\"}}",
                     type, code, next++, date, atof(total), rand() % 1000, rand() % 10000, rand() % 100000, rand() % 10000, rand() % 1000000000, rand() % 1000000000);
        }
        else
            snprintf(text, sizeof text, "{\"result\":\"false\",\"Message\":\"未知命令\"}");
        reply(request->command, text);
        free(request->data);
        free(request);
    }
}
