/*
 * Stand-in for the handheld's coredll.dll (Windows CE), built as libcoredll.so so that Mono's
 * [DllImport("coredll.dll")] finds it beside the program. Only the functions the programs call:
 * the device's identity texts, keyboard input (logged to $WAP4_DIR/keys), named mutexes that
 * exclude across processes (flock on a file per name) and the start-up folder.
 */
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <sys/stat.h>
#include <unistd.h>

#define SPI_GETPLATFORMTYPE 0x101
#define SPI_GETOEMINFO 0x102
#define KEYEVENTF_KEYUP 2
#define ERROR_ALREADY_EXISTS 183
#define CSIDL_STARTUP 7

static unsigned int last_error;

/* The device's state folder; made on first use. */
static const char *state_dir(void)
{
    const char *dir = getenv("WAP4_DIR");
    if (dir == NULL || *dir == '\0')
        dir = "/tmp/wap4";
    mkdir(dir, 0777);
    return dir;
}

int SystemParametersInfo(unsigned int action, unsigned int size, char *buffer, unsigned int flags)
{
    const char *name = action == SPI_GETOEMINFO ? "WAP4_OEMINFO"
                     : action == SPI_GETPLATFORMTYPE ? "WAP4_PLATFORM" : NULL;
    const char *value;
    if (name == NULL || buffer == NULL || size == 0)
        return 0;
    value = getenv(name);
    snprintf(buffer, size, "%s", value != NULL ? value : "");
    return 1;
}

static void log_key(const char *line)
{
    char path[4096];
    FILE *file;
    snprintf(path, sizeof path, "%s/keys", state_dir());
    file = fopen(path, "a");
    if (file == NULL)
        return;
    fprintf(file, "%s\n", line);
    fclose(file);
}

void keybd_event(unsigned char vk, unsigned char scan, unsigned int flags, unsigned int extra)
{
    char line[32];
    snprintf(line, sizeof line, "vk 0x%02X %s", vk, (flags & KEYEVENTF_KEYUP) ? "up" : "down");
    log_key(line);
}

/* Each character is logged as UTF-8. */
int PostKeybdMessage(void *hwnd, unsigned int vk, unsigned int flags, unsigned int count,
                     const unsigned int *shift_states, const unsigned int *chars)
{
    unsigned int i;
    for (i = 0; i < count; i++) {
        unsigned int c = chars[i];
        char line[16] = "char ";
        char *p = line + 5;
        if (c < 0x80) {
            *p++ = (char)c;
        } else if (c < 0x800) {
            *p++ = (char)(0xC0 | (c >> 6));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else {
            *p++ = (char)(0xE0 | (c >> 12));
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
        *p = '\0';
        log_key(line);
    }
    return 1;
}

/* A handle is the descriptor of the name's lock file plus one; the mutex is held while its lock is. */
void *CreateMutex(void *attributes, int initial_owner, const char *name)
{
    char path[4096];
    char *p;
    int fd;
    snprintf(path, sizeof path, "%s/mutex-%s", state_dir(), name != NULL ? name : "");
    for (p = path + strlen(state_dir()) + 1; *p; p++)
        if (*p == '/')
            *p = '_';
    fd = open(path, O_CREAT | O_RDWR, 0666);
    if (fd < 0) {
        last_error = (unsigned int)errno;
        return NULL;
    }
    last_error = flock(fd, LOCK_EX | LOCK_NB) == 0 ? 0 : ERROR_ALREADY_EXISTS;
    return (void *)(intptr_t)(fd + 1);
}

int ReleaseMutex(void *handle)
{
    return flock((int)(intptr_t)handle - 1, LOCK_UN) == 0;
}

int CloseHandle(void *handle)
{
    return close((int)(intptr_t)handle - 1) == 0;
}

unsigned int GetLastError(void)
{
    return last_error;
}

int SHGetSpecialFolderPath(void *hwnd, char *buffer, int csidl, int create)
{
    if (csidl != CSIDL_STARTUP || buffer == NULL)
        return 0;
    snprintf(buffer, 260, "%s/StartUp", state_dir());
    if (create)
        mkdir(buffer, 0777);
    return 1;
}
