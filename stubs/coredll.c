/*
 * Stand-in for the device's hardware layer (coredll.dll's KernelIoControl), built as
 * libcoredll.so beside SYTANO.exe, where Mono finds it for [DllImport("coredll.dll")].
 * It answers IOCTL_HAL_GET_DEVICEID as the device does: a DEVICE_ID header of offsets and
 * sizes followed by two ID runs, here taken from this machine's machine id (or its host name).
 */
#include <errno.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

#define IOCTL_HAL_GET_DEVICEID 0x01010054
#define ERROR_NOT_SUPPORTED 50
#define ERROR_INSUFFICIENT_BUFFER 122
#define HEADER_SIZE 20

static int machine_identity(unsigned char *id, int size)
{
    char text[256] = "";
    int length = 0;
    FILE *file = fopen("/etc/machine-id", "r");
    if (file != NULL) {
        if (fgets(text, sizeof text, file) == NULL)
            text[0] = '\0';
        fclose(file);
    }
    text[strcspn(text, "\r\n")] = '\0';
    if (text[0] != '\0') {
        unsigned int byte;
        for (int i = 0; text[2 * i] && text[2 * i + 1] && length < size; i++) {
            if (sscanf(text + 2 * i, "%2x", &byte) != 1)
                break;
            id[length++] = (unsigned char)byte;
        }
    }
    if (length == 0) {
        gethostname(text, sizeof text);
        length = (int)strlen(text) < size ? (int)strlen(text) : size;
        memcpy(id, text, length);
    }
    return length;
}

static void put_int(unsigned char *buffer, int offset, int value)
{
    memcpy(buffer + offset, &value, 4);
}

int KernelIoControl(int code, void *in_buffer, int in_size, unsigned char *out_buffer,
                    int out_size, int *bytes_returned)
{
    unsigned char id[128];
    int length, preset, needed;
    (void)in_buffer;
    (void)in_size;
    if (code != IOCTL_HAL_GET_DEVICEID) {
        errno = ERROR_NOT_SUPPORTED;
        return 0;
    }
    length = machine_identity(id, sizeof id);
    preset = length / 2;
    needed = HEADER_SIZE + length;
    if (out_size < needed) {
        if (out_size >= 4)
            put_int(out_buffer, 0, needed);
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    put_int(out_buffer, 0, needed);
    put_int(out_buffer, 4, HEADER_SIZE);
    put_int(out_buffer, 8, preset);
    put_int(out_buffer, 12, HEADER_SIZE + preset);
    put_int(out_buffer, 16, length - preset);
    memcpy(out_buffer + HEADER_SIZE, id, length);
    if (bytes_returned != NULL)
        *bytes_returned = needed;
    return 1;
}
