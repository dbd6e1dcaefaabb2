/* Stand-in for the mouse library IcMSIDll.dll (Class_GM70): the five functions AllDevice reaches. The
 * mice are the description's "hid 0D22 <pid>" lines with PID 0D70, 0D7A, 0D7B or 0D7C;
 * scaningConnectedDevices counts them, activatingDevice(n) selects the n-th (from 0) while it is
 * listed, and every LED call on the selected mouse is a line in the hardware log
 * ("IcMSIDll call(args)"). Mono marshals the I1 bool results as one byte and Boolean arguments as
 * 4-byte ints. */
#include <stdint.h>
#include "hardware.h"

static const char Device[] = "IcMSIDll";
static const long Pids[] = { 0x0D70, 0x0D7A, 0x0D7B, 0x0D7C };
static int Active = -1;

static void count_mouse(char words[][HW_WORD], int count, void *data)
{
    size_t i;
    if (count < 2 || hw_hex(words[0]) != 0x0D22)
        return;
    for (i = 0; i < sizeof Pids / sizeof Pids[0]; i++)
        if (hw_hex(words[1]) == Pids[i])
            ++*(int *)data;
}

static int mice(void)
{
    int count = 0;
    hw_items("hid", count_mouse, &count);
    return count;
}

int scaningConnectedDevices(void)
{
    return mice();
}

unsigned char activatingDevice(int32_t position)
{
    Active = position >= 0 && position < mice() ? position : -1;
    return Active >= 0;
}

static int reached(void)
{
    return Active >= 0 && Active < mice();
}

unsigned char ledControl(int32_t method, const int *leds, int32_t length, int32_t writeBack)
{
    char list[512] = "";
    int used = 0, i;
    if (!reached())
        return 0;
    for (i = 0; leds && i < length && used < (int)sizeof list - 16; i++)
        used += snprintf(list + used, sizeof list - used, i ? " %d" : "%d", leds[i]);
    hw_log(Device, "ledControl", "%d,[%s],%d,%s", method, list, length, hw_bool(writeBack));
    return 1;
}

unsigned char ledColoring(int32_t led, uint32_t color, int32_t writeBack)
{
    if (!reached())
        return 0;
    hw_log(Device, "ledColoring", "%d,%u,%s", led, color, hw_bool(writeBack));
    return 1;
}

unsigned char ledBrightness(int32_t led, int32_t brightness, int32_t writeBack)
{
    if (!reached())
        return 0;
    hw_log(Device, "ledBrightness", "%d,%d,%s", led, brightness, hw_bool(writeBack));
    return 1;
}
