/* Stand-in for Windows' kernel32, built as libkernel32.so: the four calls that mod_LFS declares,
   for Linux. A process handle is a file descriptor on /proc/<pid>/mem. */
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <unistd.h>

intptr_t OpenProcess(int access, int inherit, int pid)
{
    char path[32];
    snprintf(path, sizeof path, "/proc/%d/mem", pid);
    int fd = open(path, O_RDWR);
    return fd < 0 ? 0 : fd;
}

static int done(ssize_t moved, size_t size, size_t *count)
{
    if (count)
        *count = moved < 0 ? 0 : (size_t)moved;
    return moved == (ssize_t)size;
}

int ReadProcessMemory(intptr_t handle, intptr_t address, void *buffer, size_t size, size_t *count)
{
    return done(pread((int)handle, buffer, size, (off_t)address), size, count);
}

int WriteProcessMemory(intptr_t handle, intptr_t address, const void *buffer, size_t size, size_t *count)
{
    return done(pwrite((int)handle, buffer, size, (off_t)address), size, count);
}

int CloseHandle(intptr_t handle)
{
    return close((int)handle) == 0;
}
