/* Stand-in for Windows' user32 window search (FindWindow), which this machine lacks.
   Built into libuser32.so beside NFCALA.exe; it finds no window. */
#include <stddef.h>

void *FindWindow(const void *lpClassName, const void *lpWindowName)
{
    (void)lpClassName;
    (void)lpWindowName;
    return NULL;
}
