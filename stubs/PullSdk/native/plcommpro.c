/*
 * Stand-in for plcommpro.dll, the ZKTeco PullSDK library (C3 "pull" access panels). It exports the
 * entry points the plugin binds, with their arguments, and carries each call of a connection to the
 * panel stand-in (PullPanel) over TCP: a request is a 4-byte length and the call's name and string
 * arguments split by NUL bytes (a file's bytes last); the answer is the 4-byte result, a 4-byte length
 * and the bytes to put in the caller's buffer. A search is a UDP datagram "search" to port 4370 of the
 * given address, answered by each panel with one line. Built by the PullSdk project with the machine's
 * C compiler, as a shared library named plcommpro.dll.
 */
#include <arpa/inet.h>
#include <netinet/in.h>
#include <poll.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

#define SEARCH_PORT 4370
#define ERR_CONNECT (-2)
#define ERR_BUFFER (-102)

static int last_error;

static const char *param(const char *params, const char *name, char *value, size_t size)
{
    size_t len = strlen(name);
    const char *p = params;
    value[0] = 0;
    while (p && *p) {
        if (strncmp(p, name, len) == 0 && p[len] == '=') {
            const char *end = strchr(p + len + 1, ',');
            size_t n = end ? (size_t)(end - p - len - 1) : strlen(p + len + 1);
            if (n >= size) n = size - 1;
            memcpy(value, p + len + 1, n);
            value[n] = 0;
            return value;
        }
        p = strchr(p, ',');
        if (p) p++;
    }
    return NULL;
}

static int write_all(int fd, const void *data, size_t size)
{
    const char *p = data;
    while (size > 0) {
        ssize_t n = send(fd, p, size, MSG_NOSIGNAL);
        if (n <= 0) return -1;
        p += n;
        size -= (size_t)n;
    }
    return 0;
}

static int read_all(int fd, void *data, size_t size)
{
    char *p = data;
    while (size > 0) {
        ssize_t n = recv(fd, p, size, 0);
        if (n <= 0) return -1;
        p += n;
        size -= (size_t)n;
    }
    return 0;
}

/* Sends a call with count string arguments (and a file's bytes) and copies the answer into buffer. */
static int call(int handle, const char *name, const char **args, int count, const char *file, int file_size,
                char *buffer, int buffer_size)
{
    size_t size = strlen(name) + 1, offset;
    int i, result;
    uint32_t length;
    char *request, *answer;
    for (i = 0; i < count; i++) size += strlen(args[i] ? args[i] : "") + 1;
    size += file ? (size_t)file_size : 0;
    request = malloc(size + 4);
    length = htonl((uint32_t)size);
    memcpy(request, &length, 4);
    offset = 4;
    memcpy(request + offset, name, strlen(name) + 1);
    offset += strlen(name) + 1;
    for (i = 0; i < count; i++) {
        const char *arg = args[i] ? args[i] : "";
        memcpy(request + offset, arg, strlen(arg) + 1);
        offset += strlen(arg) + 1;
    }
    if (file) memcpy(request + offset, file, (size_t)file_size);
    if (write_all(handle, request, size + 4) != 0 || read_all(handle, &result, 4) != 0 || read_all(handle, &length, 4) != 0) {
        free(request);
        return last_error = ERR_CONNECT;
    }
    free(request);
    result = (int)ntohl((uint32_t)result);
    length = ntohl(length);
    answer = malloc(length + 1);
    if (read_all(handle, answer, length) != 0) {
        free(answer);
        return last_error = ERR_CONNECT;
    }
    if (buffer) {
        if ((int)length >= buffer_size) {
            free(answer);
            return last_error = ERR_BUFFER;
        }
        memcpy(buffer, answer, length);
        buffer[length] = 0;
    }
    free(answer);
    if (result < 0) last_error = result;
    return result;
}

int Connect(const char *parameters)
{
    char protocol[16], address[64], port[16];
    struct sockaddr_in to;
    const char *args[1];
    int fd;
    param(parameters, "protocol", protocol, sizeof protocol);
    if ((strcmp(protocol, "TCP") != 0 && strcmp(protocol, "UDP") != 0) || !param(parameters, "ipaddress", address, sizeof address)) {
        last_error = ERR_CONNECT;
        return 0;
    }
    memset(&to, 0, sizeof to);
    to.sin_family = AF_INET;
    to.sin_port = htons((uint16_t)atoi(param(parameters, "port", port, sizeof port) ? port : "4370"));
    fd = socket(AF_INET, SOCK_STREAM, 0);
    if (fd < 0 || inet_pton(AF_INET, address, &to.sin_addr) != 1 || connect(fd, (struct sockaddr *)&to, sizeof to) != 0) {
        if (fd >= 0) close(fd);
        last_error = ERR_CONNECT;
        return 0;
    }
    args[0] = parameters;
    if (call(fd, "Connect", args, 1, NULL, 0, NULL, 0) < 0) {
        close(fd);
        return 0;
    }
    return fd;
}

void Disconnect(int handle)
{
    close(handle);
}

int PullLastError(void)
{
    return last_error;
}

int ControlDevice(int handle, int operation, int param1, int param2, int param3, int param4, const char *options)
{
    char values[5][16];
    const char *args[5];
    int numbers[4] = { param1, param2, param3, param4 }, i;
    snprintf(values[0], sizeof values[0], "%d", operation);
    for (i = 0; i < 4; i++) snprintf(values[i + 1], sizeof values[i + 1], "%d", numbers[i]);
    for (i = 0; i < 5; i++) args[i] = values[i];
    return call(handle, "ControlDevice", args, 5, NULL, 0, NULL, 0);
}

int SetDeviceParam(int handle, const char *items)
{
    const char *args[] = { items };
    return call(handle, "SetDeviceParam", args, 1, NULL, 0, NULL, 0);
}

int GetDeviceParam(int handle, char *buffer, int buffer_size, const char *items)
{
    const char *args[] = { items };
    return call(handle, "GetDeviceParam", args, 1, NULL, 0, buffer, buffer_size);
}

int SetDeviceData(int handle, const char *table, const char *data, const char *options)
{
    const char *args[] = { table, data };
    return call(handle, "SetDeviceData", args, 2, NULL, 0, NULL, 0);
}

int GetDeviceData(int handle, char *buffer, int buffer_size, const char *table, const char *fields, const char *filter,
                  const char *options)
{
    const char *args[] = { table, fields, filter };
    return call(handle, "GetDeviceData", args, 3, NULL, 0, buffer, buffer_size);
}

int GetDeviceDataCount(int handle, const char *table, const char *filter, const char *options)
{
    const char *args[] = { table, filter };
    return call(handle, "GetDeviceDataCount", args, 2, NULL, 0, NULL, 0);
}

int DeleteDeviceData(int handle, const char *table, const char *data, const char *options)
{
    const char *args[] = { table, data };
    return call(handle, "DeleteDeviceData", args, 2, NULL, 0, NULL, 0);
}

int GetRTLog(int handle, char *buffer, int buffer_size)
{
    return call(handle, "GetRTLog", NULL, 0, NULL, 0, buffer, buffer_size);
}

int SetDeviceFileData(int handle, const char *file_name, const char *buffer, int buffer_size, const char *options)
{
    const char *args[] = { file_name };
    return call(handle, "SetDeviceFileData", args, 1, buffer, buffer_size, NULL, 0);
}

/* Sends text to port 4370 of the address and collects the answers for a second; returns how many came. */
static int udp_exchange(const char *address, const char *text, char *buffer, int buffer_size)
{
    struct sockaddr_in to;
    struct pollfd wait;
    int fd = socket(AF_INET, SOCK_DGRAM, 0), yes = 1, count = 0;
    size_t used = 0;
    memset(&to, 0, sizeof to);
    to.sin_family = AF_INET;
    to.sin_port = htons(SEARCH_PORT);
    if (fd < 0 || inet_pton(AF_INET, address, &to.sin_addr) != 1) {
        if (fd >= 0) close(fd);
        return last_error = ERR_CONNECT;
    }
    setsockopt(fd, SOL_SOCKET, SO_BROADCAST, &yes, sizeof yes);
    if (sendto(fd, text, strlen(text), 0, (struct sockaddr *)&to, sizeof to) < 0) {
        close(fd);
        return last_error = ERR_CONNECT;
    }
    if (buffer) buffer[0] = 0;
    wait.fd = fd;
    wait.events = POLLIN;
    while (poll(&wait, 1, 1000) > 0) {
        char line[1024];
        ssize_t n = recv(fd, line, sizeof line - 1, 0);
        if (n <= 0) break;
        line[n] = 0;
        if (buffer && used + (size_t)n + 2 < (size_t)buffer_size) {
            memcpy(buffer + used, line, (size_t)n);
            used += (size_t)n;
            memcpy(buffer + used, "\r\n", 3);
            used += 2;
        }
        count++;
    }
    close(fd);
    return count;
}

int SearchDevice(const char *comm_type, const char *address, char *buffer)
{
    return udp_exchange(address, "search", buffer, 64 * 1024);
}

int ModifyIPAddress(const char *comm_type, const char *address, const char *buffer)
{
    char text[1024];
    snprintf(text, sizeof text, "modify %s", buffer);
    return udp_exchange(address, text, NULL, 0) > 0 ? 0 : (last_error = ERR_CONNECT);
}
