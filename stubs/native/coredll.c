/* Stand-in for coredll.dll, the Windows CE core library, for the functions the program imports from it directly:
 * the notification LED driver (NLed*, by 004_Device/src/Device/Feedback/GenericFeedback.cs) and SetLastError (by
 * the managed Evvinia.NativeMethods, to report ERROR_ALREADY_EXISTS as CE's CreateEvent does). This machine has no
 * notification LEDs or vibrator. Mono reads the last error of a call declared SetLastError from errno. */
#include <errno.h>
#include <stdint.h>

#define NLED_COUNT_INFO_ID 0

typedef struct
{
    int32_t leds;
} nled_count_info_t;

/* NLED_COUNT_INFO: the number of notification LEDs (the vibrator counts as one): none. */
int32_t NLedGetDeviceInfo(uint32_t id, void *output)
{
    if (id != NLED_COUNT_INFO_ID || !output)
        return 0;
    ((nled_count_info_t *)output)->leds = 0;
    return 1;
}

/* Sets an LED; there is no LED of any number here. */
int32_t NLedSetDevice(uint32_t id, void *settings)
{
    return 0;
}

void SetLastError(uint32_t error)
{
    errno = (int)error;
}
