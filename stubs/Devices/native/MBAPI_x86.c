/* Stand-in for the motherboard driver library MBAPI_x86.dll (the MB import class): the functions 002
 * and Class_Fun_MB call. SMBus, EC and LED writes are lines in the hardware log ("MBAPI_x86 call(args)");
 * GetDRAMInfo answers from the description's "dram <addr> <manufacturer> <part>" lines; GetECSpace
 * answers what SetECSpace last wrote. Mono on Linux marshals bool results as 4-byte ints, CharSet.Auto
 * strings as UTF-8 and BSTRs as a 4-byte byte-length prefix before UTF-16 data (freed with free(p - 4)). */
#include <stdint.h>
#include "hardware.h"

static const char Device[] = "MBAPI_x86";
static int EcSpace[256][256];

struct board_match { const char *product; int found; };

static void match_board(char words[][HW_WORD], int count, void *data)
{
    struct board_match *match = data;
    if (count >= 1 && strcasecmp(words[0], match->product) == 0)
        match->found = 1;
}

/* True when the description's board is the one named. */
int CheckMBVersion(const char *mb, const char *version, const char *market, const char *sioInit)
{
    struct board_match match = { mb ? mb : "", 0 };
    hw_items("board", match_board, &match);
    return match.found;
}

int SupportLED(void)
{
    return hw_items("board", NULL, NULL) > 0;
}

int InitialDDRTIMING(void)
{
    return 1;
}

int ReleaseDll(void)
{
    return 1;
}

/* A BSTR in Mono's layout from an ASCII word. */
static uint16_t *bstr(const char *text)
{
    size_t length = strlen(text), i;
    unsigned char *block = malloc(4 + length * 2 + 2);
    uint16_t *chars = (uint16_t *)(block + 4);
    *(uint32_t *)block = (uint32_t)(length * 2);
    for (i = 0; i < length; i++)
        chars[i] = (unsigned char)text[i];
    chars[length] = 0;
    return chars;
}

struct dram_match { int slot; uint16_t **manufacturer, **part; int found; };

static void match_dram(char words[][HW_WORD], int count, void *data)
{
    struct dram_match *match = data;
    if (match->found || count < 3 || hw_hex(words[0]) != match->slot)
        return;
    *match->manufacturer = bstr(words[1]);
    *match->part = bstr(words[2]);
    match->found = 1;
}

int GetDRAMInfo(int slot, uint16_t **manufacturer, uint16_t **part)
{
    struct dram_match match = { slot, manufacturer, part, 0 };
    *manufacturer = NULL;
    *part = NULL;
    hw_items("dram", match_dram, &match);
    return match.found;
}

int SMBusControl(int addr, int offset, int data)
{
    hw_log(Device, "SMBusControl", "%d,%d,%d", addr, offset, data);
    return 1;
}

int LEDControl(int ledmode)
{
    hw_log(Device, "LEDControl", "%d", ledmode);
    return 1;
}

int SetColorMode(int r, int g, int b)
{
    hw_log(Device, "SetColorMode", "%d,%d,%d", r, g, b);
    return 1;
}

int SetBreathingMode(void)
{
    hw_log(Device, "SetBreathingMode", "");
    return 1;
}

int SetFlashingMode(void)
{
    hw_log(Device, "SetFlashingMode", "");
    return 1;
}

int SetRainbowMode(void)
{
    hw_log(Device, "SetRainbowMode", "");
    return 1;
}

int CloseLEDControl(int backToDefault)
{
    hw_log(Device, "CloseLEDControl", "%s", hw_bool(backToDefault));
    return 1;
}

int SetECSpace(int page, int index, int data)
{
    EcSpace[page & 0xFF][index & 0xFF] = data;
    hw_log(Device, "SetECSpace", "%d,%d,%d", page, index, data);
    return 1;
}

int GetECSpace(int page, int index, int *data)
{
    *data = EcSpace[page & 0xFF][index & 0xFF];
    return 1;
}
