/* Stand-in for Windows' ole32.dll and the touch keyboard's COM server: CoCreateInstance hands
   out one keyboard object, whose Toggle prints the handle of the window it is given. */
#include <stdio.h>
#include <string.h>

typedef struct { unsigned a; unsigned short b, c; unsigned char d[8]; } GUID;
static const GUID CLSID_UIHostNoLaunch = {0x4ce576fa, 0x83dc, 0x4f88, {0x95, 0x1c, 0x9d, 0x07, 0x82, 0xb4, 0xe3, 0x76}};
static const GUID IID_IUnknown = {0, 0, 0, {0xc0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_ITipInvocation = {0x37c994e7, 0x432b, 0x4834, {0xa2, 0xf7, 0xdc, 0xe1, 0xf1, 0x3b, 0x83, 0x4b}};
typedef struct { void *const *vtbl; unsigned refs; } Keyboard;

static unsigned AddRef(Keyboard *keyboard) { return ++keyboard->refs; }
static unsigned Release(Keyboard *keyboard) { return --keyboard->refs; }

static int QueryInterface(Keyboard *keyboard, const GUID *iid, void **result)
{
    *result = NULL;
    if (memcmp(iid, &IID_IUnknown, 16) && memcmp(iid, &IID_ITipInvocation, 16))
        return 0x80004002; /* E_NOINTERFACE */
    *result = keyboard;
    AddRef(keyboard);
    return 0;
}

static int Toggle(Keyboard *keyboard, void *window)
{
    printf("keyboard toggled over window %ld\n", (long)window);
    fflush(stdout);
    return 0;
}

static void *const vtbl[] = {QueryInterface, AddRef, Release, Toggle};
static Keyboard keyboard = {vtbl, 0};

int CoCreateInstance(const GUID *clsid, void *outer, unsigned context, const GUID *iid, void **result)
{
    if (!memcmp(clsid, &CLSID_UIHostNoLaunch, 16))
        return QueryInterface(&keyboard, iid, result);
    *result = NULL;
    return 0x80040154; /* REGDB_E_CLASSNOTREG */
}
