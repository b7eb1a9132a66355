/* Stand-in for SCN_HAL.DLL, the scanner hardware abstraction layer of the device (imported by
 * 004_Device/src/cs/wce/scanning/cf2/ScanHAL.cs under its MSVC-decorated names, mapped to these symbols by the
 * dllmap entries in App.config). It keeps the scanner's state as the device does: initialised, enabled, the target
 * window, the parameters set per symbology and the last scan. This machine has no scan engine: a scan is handed
 * in with SCN_STUB_InjectScan, after which the target window is sent WM_USER+567 from managed code
 * (MessageWindow.PostMessage) as the engine would send it. Strings arrive as UTF-8 (Mono's default marshalling). */
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define SCN_SUCCESS 0
#define SCN_ERROR 1
#define MAX_PARAMETERS 128
#define MAX_TEXT 64
#define MAX_BARCODE 4096

typedef struct
{
    char ident[MAX_TEXT];
    char setting[MAX_TEXT];
    char value[MAX_TEXT];
} parameter_t;

static int initialised;
static int enabled;
static void *target_window;
static parameter_t parameters[MAX_PARAMETERS];
static int parameter_count;
static char last_barcode[MAX_BARCODE];
static char last_symbology[MAX_TEXT];
static char error_code[MAX_TEXT] = "0";
static char error_description[256] = "No error";

static void copy_text(char *target, size_t size, const char *source)
{
    if (size == 0)
        return;
    strncpy(target, source ? source : "", size - 1);
    target[size - 1] = '\0';
}

static uint32_t fail(const char *code, const char *description)
{
    copy_text(error_code, sizeof error_code, code);
    copy_text(error_description, sizeof error_description, description);
    return SCN_ERROR;
}

static uint32_t succeed(void)
{
    copy_text(error_code, sizeof error_code, "0");
    copy_text(error_description, sizeof error_description, "No error");
    return SCN_SUCCESS;
}

uint32_t scn_hal_initialise_device(void)
{
    initialised = 1;
    enabled = 0;
    return succeed();
}

uint32_t scn_hal_uninitialise_device(void)
{
    if (!initialised)
        return fail("NOT_INITIALISED", "The scanner is not initialised");
    initialised = 0;
    enabled = 0;
    target_window = 0;
    return succeed();
}

uint32_t scn_hal_enable_device(void)
{
    if (!initialised)
        return fail("NOT_INITIALISED", "The scanner is not initialised");
    enabled = 1;
    return succeed();
}

uint32_t scn_hal_disable_device(void)
{
    if (!initialised)
        return fail("NOT_INITIALISED", "The scanner is not initialised");
    enabled = 0;
    return succeed();
}

/* Disables every decoder: forgets the ENABLED settings of all symbologies. */
uint32_t scn_hal_disable_all_decoders(void)
{
    if (!initialised)
        return fail("NOT_INITIALISED", "The scanner is not initialised");
    for (int i = 0; i < parameter_count; i++)
        if (strcmp(parameters[i].setting, "ENABLED") == 0)
            copy_text(parameters[i].value, MAX_TEXT, "FALSE");
    return succeed();
}

uint32_t scn_hal_set_parameter(const char *ident, const char *setting, const char *value)
{
    if (!initialised)
        return fail("NOT_INITIALISED", "The scanner is not initialised");
    if (!ident || !setting)
        return fail("BAD_PARAMETER", "No symbology or setting given");
    int i;
    for (i = 0; i < parameter_count; i++)
        if (strcmp(parameters[i].ident, ident) == 0 && strcmp(parameters[i].setting, setting) == 0)
            break;
    if (i == parameter_count)
    {
        if (parameter_count == MAX_PARAMETERS)
            return fail("TOO_MANY_PARAMETERS", "No room for another parameter");
        parameter_count++;
        copy_text(parameters[i].ident, MAX_TEXT, ident);
        copy_text(parameters[i].setting, MAX_TEXT, setting);
    }
    copy_text(parameters[i].value, MAX_TEXT, value);
    return succeed();
}

/* A soft trigger fires the beam; without an engine nothing is read. */
uint32_t scn_hal_soft_trigger(int32_t trigger)
{
    if (!initialised)
        return fail("NOT_INITIALISED", "The scanner is not initialised");
    return succeed();
}

uint32_t scn_hal_set_target_wnd(void *window)
{
    if (!initialised)
        return fail("NOT_INITIALISED", "The scanner is not initialised");
    target_window = window;
    return succeed();
}

uint32_t scn_hal_get_last_error(char *code, uint32_t code_length, char *description, uint32_t description_length)
{
    if (code)
        copy_text(code, code_length, error_code);
    if (description)
        copy_text(description, description_length, error_description);
    return SCN_SUCCESS;
}

uint32_t scn_hal_get_last_scan_details(char *barcode, uint32_t barcode_length, char *symbology, uint32_t symbology_length,
                                       uint32_t *characters)
{
    if (!initialised)
        return fail("NOT_INITIALISED", "The scanner is not initialised");
    if (barcode)
        copy_text(barcode, barcode_length, last_barcode);
    if (symbology)
        copy_text(symbology, symbology_length, last_symbology);
    if (characters)
        *characters = (uint32_t)strlen(last_barcode);
    return succeed();
}

int32_t scn_hal_device_enabled(void)
{
    return initialised && enabled;
}

/* --- Not in the device's library: what the scan engine does when a code is read. --- */

/* Records a decoded scan as the engine would; returns the window to notify (zero when the scanner is not ready). */
void *SCN_STUB_InjectScan(const char *barcode, const char *symbology)
{
    if (!initialised || !enabled || !target_window)
        return 0;
    copy_text(last_barcode, sizeof last_barcode, barcode);
    copy_text(last_symbology, sizeof last_symbology, symbology);
    return target_window;
}

/* The value of a parameter as last set (for example "CODE128", "ENABLED"), or NULL. */
const char *SCN_STUB_GetParameter(const char *ident, const char *setting)
{
    for (int i = 0; i < parameter_count; i++)
        if (strcmp(parameters[i].ident, ident) == 0 && strcmp(parameters[i].setting, setting) == 0)
            return parameters[i].value;
    return 0;
}
