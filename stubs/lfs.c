/* Plain stand-in for the game's process, built as an executable named LFS. It maps a memory-image
   file at a fixed address (MAP_SHARED, so what the program writes lands in the file), says "ready"
   and waits until it is ended. Usage: LFS <image file> <hex address>, e.g. LFS lfs.mem 0x700000 */
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    struct stat st;
    int fd = argc == 3 ? open(argv[1], O_RDWR) : -1;
    if (fd < 0 || fstat(fd, &st) < 0) {
        fprintf(stderr, "usage: LFS <image file> <hex address>\n");
        return 1;
    }
    void *base = (void *)strtoul(argv[2], NULL, 16);
    if (mmap(base, st.st_size, PROT_READ | PROT_WRITE, MAP_SHARED | MAP_FIXED_NOREPLACE, fd, 0) != base) {
        perror("mmap");
        return 1;
    }
    puts("ready");
    fflush(stdout);
    for (;;)
        pause();
}
