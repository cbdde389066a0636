/* Stand-in for the Windows kernel32 calls that Innovation's ShareMemory makes: named file
 * mappings on the paging file (CreateFileMapping, OpenFileMapping, MapViewOfFile,
 * UnmapViewOfFile, CloseHandle) and GetLastError. Mono reaches it through the dllmap in
 * Innovation.dll.config. A mapping named N is the POSIX shared memory object "/N" (in /dev/shm),
 * so two processes that name the same mapping share its bytes, as on Windows.
 *
 * Windows drops a named mapping when its last handle closes; here every open handle holds a
 * shared flock on the object, and a creator that finds the name already taken but unlocked (left
 * by a process that ended) starts it afresh, zero-filled, as a new mapping. Handle values and view
 * addresses are never reused, so a second CloseHandle or UnmapViewOfFile of the same value fails
 * as on Windows instead of closing someone else's view or handle.
 *
 * Mono gives a call declared with SetLastError the errno that the call leaves as
 * Marshal.GetLastWin32Error, so CreateFileMapping leaves its error code in errno as well. */
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/file.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <unistd.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_INVALID_PARAMETER 87
#define ERROR_ALREADY_EXISTS 183
#define ERROR_INVALID_ADDRESS 487
#define FILE_MAP_WRITE 0x0002
#define INVALID_HANDLE_VALUE (-1)

/* An open mapping handle (key: the handle value, fd) or a mapped view (key: its address, size). */
struct entry {
    intptr_t key;
    int fd;
    size_t size;
    struct entry *next;
};

static __thread int last_error;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static struct entry *handles, *views;
static intptr_t next_handle = 4;

static void add(struct entry **list, intptr_t key, int fd, size_t size)
{
    struct entry *e = malloc(sizeof *e);
    e->key = key;
    e->fd = fd;
    e->size = size;
    pthread_mutex_lock(&lock);
    e->next = *list;
    *list = e;
    pthread_mutex_unlock(&lock);
}

/* Finds the entry with this key; when take is set it is also unlinked from the list. */
static struct entry *find(struct entry **list, intptr_t key, int take)
{
    struct entry **p, *e = NULL;
    pthread_mutex_lock(&lock);
    for (p = list; *p; p = &(*p)->next) {
        if ((*p)->key == key) {
            e = *p;
            if (take)
                *p = e->next;
            break;
        }
    }
    pthread_mutex_unlock(&lock);
    return e;
}

static intptr_t new_handle(int fd)
{
    intptr_t h;
    pthread_mutex_lock(&lock);
    h = next_handle;
    next_handle += 4;
    pthread_mutex_unlock(&lock);
    add(&handles, h, fd, 0);
    return h;
}

/* "/" + the mapping name, with the slashes Windows allows in names ("Local\\x") made plain. */
static void shm_path(const char *name, char *path, size_t len)
{
    size_t i;
    snprintf(path, len, "/%s", name);
    for (i = 1; path[i]; i++)
        if (path[i] == '/' || path[i] == '\\')
            path[i] = '_';
}

intptr_t CreateFileMapping(int hFile, void *attributes, uint32_t protect, uint32_t sizeHigh,
                           uint32_t sizeLow, const char *name)
{
    char path[256];
    off_t size = (off_t)(((uint64_t)sizeHigh << 32) | sizeLow);
    int fd, existed = 0;
    intptr_t handle;
    /* Only named mappings on the paging file are called for. */
    if (hFile != INVALID_HANDLE_VALUE || name == NULL || size == 0) {
        errno = last_error = ERROR_INVALID_PARAMETER;
        return 0;
    }
    shm_path(name, path, sizeof path);
    fd = shm_open(path, O_RDWR | O_CREAT | O_EXCL, 0600);
    if (fd >= 0)
        flock(fd, LOCK_SH); /* at once, so no other creator takes the new object for a leftover */
    else if (errno == EEXIST) {
        fd = shm_open(path, O_RDWR, 0600);
        if (fd >= 0 && flock(fd, LOCK_EX | LOCK_NB) != 0)
            existed = 1;
        else if (fd >= 0)
            ftruncate(fd, 0); /* no handle holds it: a leftover, zero-filled again below */
    }
    if (fd < 0) {
        errno = last_error = ERROR_INVALID_PARAMETER;
        return 0;
    }
    if (!existed && ftruncate(fd, size) != 0) {
        close(fd);
        errno = last_error = ERROR_NOT_ENOUGH_MEMORY;
        return 0;
    }
    flock(fd, LOCK_SH);
    last_error = existed ? ERROR_ALREADY_EXISTS : 0;
    handle = new_handle(fd);
    errno = last_error;
    return handle;
}

/* A successful open leaves the last error as it was, as ShareMemory expects after it. */
intptr_t OpenFileMapping(int desiredAccess, int inheritHandle, const char *name)
{
    char path[256];
    int fd;
    if (name == NULL) {
        last_error = ERROR_INVALID_PARAMETER;
        return 0;
    }
    shm_path(name, path, sizeof path);
    fd = shm_open(path, (desiredAccess & FILE_MAP_WRITE) ? O_RDWR : O_RDONLY, 0);
    if (fd < 0) {
        last_error = ERROR_FILE_NOT_FOUND;
        return 0;
    }
    flock(fd, LOCK_SH);
    return new_handle(fd);
}

void *MapViewOfFile(intptr_t handle, uint32_t desiredAccess, uint32_t offsetHigh,
                    uint32_t offsetLow, uint32_t bytes)
{
    struct entry *h = find(&handles, handle, 0);
    off_t offset = (off_t)(((uint64_t)offsetHigh << 32) | offsetLow);
    size_t size = bytes;
    struct stat st;
    void *view;
    if (h == NULL) {
        last_error = ERROR_INVALID_HANDLE;
        return NULL;
    }
    if (size == 0 && fstat(h->fd, &st) == 0 && st.st_size > offset)
        size = (size_t)(st.st_size - offset); /* 0 maps the whole object */
    view = mmap(NULL, size, (desiredAccess & FILE_MAP_WRITE) ? PROT_READ | PROT_WRITE : PROT_READ,
                MAP_SHARED, h->fd, offset);
    if (size == 0 || view == MAP_FAILED) {
        last_error = ERROR_NOT_ENOUGH_MEMORY;
        return NULL;
    }
    add(&views, (intptr_t)view, -1, size);
    return view;
}

/* The view's addresses stay reserved after it is unmapped, as blank private pages: a later view
 * never lands on them, a stale second unmap cannot reach it, and a late access by a thread still
 * running (the add-in's worker while it shuts down) touches no shared bytes instead of faulting. */
int UnmapViewOfFile(void *address)
{
    struct entry *v = find(&views, (intptr_t)address, 1);
    if (v == NULL) {
        last_error = ERROR_INVALID_ADDRESS;
        return 0;
    }
    mmap(address, v->size, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED, -1, 0);
    free(v);
    return 1;
}

int CloseHandle(intptr_t handle)
{
    struct entry *h = find(&handles, handle, 1);
    if (h == NULL) {
        last_error = ERROR_INVALID_HANDLE;
        return 0;
    }
    close(h->fd); /* drops its flock */
    free(h);
    return 1;
}

int GetLastError(void)
{
    return last_error;
}
