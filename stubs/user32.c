/* Stand-in for Windows' user32.dll on the desktop in the file that DESKTOP names (see README).
   A window's handle is its line number there; the desktop window is 0. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

void *GetDesktopWindow(void) { return 0; }

void *FindWindowEx(void *parent, void *after, const char *className, const char *title)
{
    FILE *file = getenv("DESKTOP") ? fopen(getenv("DESKTOP"), "r") : NULL;
    char line[512], windowClass[256];
    long number = 0, parentNumber, found = 0;
    int titleAt;
    while (file && !found && fgets(line, sizeof line, file))
    {
        line[strcspn(line, "\r\n")] = 0;
        if (++number > (long)after && sscanf(line, "%ld %255s %n", &parentNumber, windowClass, &titleAt) == 2
            && parentNumber == (long)parent && !strcmp(windowClass, className)
            && (!title || !strcmp(line + titleAt, title)))
            found = number;
    }
    if (file)
        fclose(file);
    return (void *)found;
}
