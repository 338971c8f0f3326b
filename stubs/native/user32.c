/* Stand-in for user32.dll: ReleaseCapture and SendMessage for the window drag (no-ops here), and
 * WM_COPYDATA between processes by window title. RegisterWindow(title, callback) makes a window
 * reachable: a Unix socket named by the title in $USER32_STUB_DIR (else /tmp/user32-stub), served
 * one message at a time. FindWindow answers a handle while such a window listens, SendMessage
 * with WM_COPYDATA hands it the data and returns once the receiver's callback has returned. */
#include "stub.h"
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/un.h>

#define WM_COPYDATA 0x004A

typedef struct { intptr_t dwData; uint32_t cbData; void *lpData; } COPYDATASTRUCT;
typedef int (*CopyDataCallback)(intptr_t dwData, uint32_t cbData, void *lpData);
typedef struct { int fd; CopyDataCallback callback; } Window;

static char titles[64][256];
static int title_count;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void socket_path(const char *title, struct sockaddr_un *addr)
{
    const char *dir = getenv("USER32_STUB_DIR");
    int n;
    memset(addr, 0, sizeof *addr);
    addr->sun_family = AF_UNIX;
    if (!dir || !*dir)
        dir = "/tmp/user32-stub";
    mkdir(dir, 0777);
    n = snprintf(addr->sun_path, sizeof addr->sun_path, "%s/", dir);
    for (const unsigned char *p = (const unsigned char *)title; *p && n < (int)sizeof addr->sun_path - 8; p++)
        n += sprintf(addr->sun_path + n, "%02x", *p);
    strcat(addr->sun_path, ".sock");
}

static int connect_to(const char *title)
{
    struct sockaddr_un addr;
    int fd = socket(AF_UNIX, SOCK_STREAM, 0);
    socket_path(title, &addr);
    if (fd >= 0 && connect(fd, (struct sockaddr *)&addr, sizeof addr) == 0)
        return fd;
    if (fd >= 0)
        close(fd);
    return -1;
}

static int full(int fd, void *buf, size_t n, int writing)
{
    char *p = buf;
    while (n > 0)
    {
        ssize_t r = writing ? write(fd, p, n) : read(fd, p, n);
        if (r <= 0)
        {
            if (r < 0 && errno == EINTR)
                continue;
            return 0;
        }
        p += r;
        n -= (size_t)r;
    }
    return 1;
}

static void *serve(void *arg)
{
    Window *window = arg;
    for (;;)
    {
        int fd = accept(window->fd, NULL, NULL);
        int64_t dwData;
        uint32_t cbData;
        char ack = 1;
        if (fd < 0)
            continue;
        if (full(fd, &dwData, sizeof dwData, 0) && full(fd, &cbData, sizeof cbData, 0))
        {
            char *data = malloc(cbData + 1);
            if (full(fd, data, cbData, 0))
            {
                data[cbData] = 0;
                window->callback((intptr_t)dwData, cbData, data);
                full(fd, &ack, 1, 1);
            }
            free(data);
        }
        close(fd);
    }
    return NULL;
}

int RegisterWindow(const char *title, CopyDataCallback callback)
{
    struct sockaddr_un addr;
    pthread_t thread;
    Window *window = malloc(sizeof(Window));
    socket_path(title, &addr);
    unlink(addr.sun_path);
    window->callback = callback;
    window->fd = socket(AF_UNIX, SOCK_STREAM, 0);
    if (window->fd < 0 || bind(window->fd, (struct sockaddr *)&addr, sizeof addr) != 0 || listen(window->fd, 16) != 0)
        return 0;
    pthread_create(&thread, NULL, serve, window);
    pthread_detach(thread);
    return 1;
}

void *FindWindow(const char *className, const char *title)
{
    int fd, i;
    (void)className;
    if (!title || (fd = connect_to(title)) < 0)
        return NULL;
    close(fd);
    pthread_mutex_lock(&lock);
    for (i = 0; i < title_count && strcmp(titles[i], title) != 0; i++)
        ;
    if (i == title_count && title_count < 64)
        snprintf(titles[title_count++], sizeof titles[0], "%s", title);
    pthread_mutex_unlock(&lock);
    return (void *)(intptr_t)(i + 1);
}

intptr_t SendMessage(void *hwnd, int msg, intptr_t wParam, intptr_t lParam)
{
    intptr_t index = (intptr_t)hwnd - 1;
    COPYDATASTRUCT *cds = (COPYDATASTRUCT *)lParam;
    char ack = 0;
    int fd;
    (void)wParam;
    if (msg != WM_COPYDATA || index < 0 || index >= title_count || !cds)
        return 0;
    if ((fd = connect_to(titles[index])) < 0)
        return 0;
    int64_t dwData = cds->dwData;
    int ok = full(fd, &dwData, sizeof dwData, 1) && full(fd, &cds->cbData, sizeof cds->cbData, 1) &&
             full(fd, cds->lpData, cds->cbData, 1) && full(fd, &ack, 1, 0);
    close(fd);
    return ok && ack;
}

int ReleaseCapture(void) { return 1; }
