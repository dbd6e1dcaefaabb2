/* Stand-in hardware for the native driver stand-ins: reads the plain-text hardware description
 * (path: env AMBIENTLINK_HARDWARE, else hardware.txt in the current directory) and appends one line
 * a write to the hardware log (path: env AMBIENTLINK_HARDWARE_LOG, else hardware.log in the current
 * directory), in the format of StandIn.Hardware.Log: "device call(arg,arg,...)". */
#ifndef STANDIN_HARDWARE_H
#define STANDIN_HARDWARE_H

#include <ctype.h>
#include <fcntl.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/file.h>
#include <unistd.h>

#define HW_MAX_WORDS 8
#define HW_WORD 128

/* Calls found(words, count, data) for every description line of that kind (case-insensitive),
 * with the words after the kind; returns how many lines there were. */
static int hw_items(const char *kind, void (*found)(char words[][HW_WORD], int count, void *data), void *data)
{
    const char *path = getenv("AMBIENTLINK_HARDWARE");
    FILE *file = fopen(path ? path : "hardware.txt", "r");
    char line[1024];
    int lines = 0;
    if (!file)
        return 0;
    while (fgets(line, sizeof line, file))
    {
        char words[HW_MAX_WORDS + 1][HW_WORD];
        int count = 0;
        char *hash = strchr(line, '#');
        char *word, *rest;
        if (hash)
            *hash = '\0';
        for (word = strtok_r(line, " \t\r\n", &rest); word && count <= HW_MAX_WORDS; word = strtok_r(NULL, " \t\r\n", &rest))
        {
            strncpy(words[count], word, HW_WORD - 1);
            words[count++][HW_WORD - 1] = '\0';
        }
        if (count == 0 || strcasecmp(words[0], kind) != 0)
            continue;
        lines++;
        if (found)
            found(words + 1, count - 1, data);
    }
    fclose(file);
    return lines;
}

static long hw_hex(const char *text)
{
    char *end;
    long value = strtol(text, &end, 16);
    return *text && !*end ? value : -1;
}

static void hw_log(const char *device, const char *call, const char *format, ...)
{
    const char *path = getenv("AMBIENTLINK_HARDWARE_LOG");
    char line[2048];
    int length = snprintf(line, sizeof line, "%s %s(", device, call);
    va_list args;
    int fd;
    va_start(args, format);
    length += vsnprintf(line + length, sizeof line - length - 2, format, args);
    va_end(args);
    if (length > (int)sizeof line - 3)
        length = sizeof line - 3;
    line[length++] = ')';
    line[length++] = '\n';
    fd = open(path ? path : "hardware.log", O_WRONLY | O_APPEND | O_CREAT, 0644);
    if (fd < 0)
        return;
    flock(fd, LOCK_EX); /* the managed log writer in this process takes the same lock */
    if (write(fd, line, length) < 0) { }
    close(fd);
}

static const char *hw_bool(int value)
{
    return value ? "True" : "False";
}

#endif
