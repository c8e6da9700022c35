/* Stand-in for Windows' user32.dll, built off Windows only for the example and the tests.
   SystemParametersInfo holds one FILTERKEYS record in memory for the life of the process. */
#include <stdint.h>
#include <string.h>

#define SPI_GETFILTERKEYS 0x32
#define SPI_SETFILTERKEYS 0x33

/* cbSize, dwFlags, iWaitMSec, iDelayMSec, iRepeatMSec, iBounceMSec: FilterKeys off. */
static uint32_t filterKeys[6] = { 24, 0, 0, 0, 0, 0 };

int SystemParametersInfo(uint32_t action, uint32_t param, void *vparam, uint32_t init)
{
    if (action == SPI_GETFILTERKEYS)
        memcpy(vparam, filterKeys, sizeof filterKeys);
    else if (action == SPI_SETFILTERKEYS)
        memcpy(filterKeys, vparam, sizeof filterKeys);
    else
        return 0;
    return 1;
}
