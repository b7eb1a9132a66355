/* Stand-in for Alksdk.dll, the messaging SDK of the CoPilot navigator, for the functions CoPilotHAL
 * (001_IM2/src/IM2/CPAL/CoPilotHAL.cs, through SDK.Msg) calls: starting CoPilot from its folder and connecting to it,
 * building a one-stop trip from a postcode, sending it, and reading back the stop CoPilot geocoded. There is no
 * navigator here: "CoPilot" is the folder it was started from, and the trip it was sent is written there
 * (destination.txt) as the route it would now drive to. A postcode is geocoded when it has the form of a UK postcode. */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define MAX_TRIPS 16
#define FIELD 128

typedef void (*msg_callback)(uint32_t data, uint32_t bytes);

typedef struct
{
    int used;
    int stops;
    char city[FIELD], country[FIELD], postcode[FIELD], street[FIELD];
} trip_t;

static char copilot_dir[1024];
static int copilot_running, messaging_started;
static msg_callback load_finished;
static trip_t trips[MAX_TRIPS];

static void copy(char *to, const char *from)
{
    snprintf(to, FIELD, "%s", from ? from : "");
}

/* A UK postcode: outward code (letter, letter or digit, up to two more) and inward code (digit, two letters). */
static int is_postcode(const char *s)
{
    char p[FIELD];
    int n = 0, i;
    for (; *s && n < FIELD - 1; s++)
        if (!isspace((unsigned char)*s))
            p[n++] = (char)toupper((unsigned char)*s);
    p[n] = 0;
    if (n < 5 || n > 7 || !isalpha((unsigned char)p[0]))
        return 0;
    if (!isdigit((unsigned char)p[n - 3]) || !isalpha((unsigned char)p[n - 2]) || !isalpha((unsigned char)p[n - 1]))
        return 0;
    for (i = 1; i < n - 3; i++)
        if (!isalnum((unsigned char)p[i]))
            return 0;
    return isdigit((unsigned char)p[1]) || isdigit((unsigned char)p[2]);
}

static trip_t *trip(int id)
{
    return (id > 0 && id <= MAX_TRIPS && trips[id - 1].used) ? &trips[id - 1] : NULL;
}

int32_t ALK_StartCoPilot(const char *dir, int32_t show, void *connection, int32_t restarts)
{
    char program[1100];
    FILE *f;
    (void)show; (void)connection; (void)restarts;
    snprintf(copilot_dir, sizeof copilot_dir, "%s", dir ? dir : "");
    snprintf(program, sizeof program, "%s/Copilot.exe", copilot_dir);
    f = fopen(program, "rb");
    if (!f)
        return -1;
    fclose(f);
    copilot_running = 1;
    return 1;
}

int32_t ALK_ExitCoPilot(int32_t confirm)
{
    (void)confirm;
    copilot_running = 0;
    return 1;
}

int32_t Msg_StartUp(void *connection, const char *config, int32_t pro, int32_t sdk, int32_t connect, int32_t convention)
{
    (void)connection; (void)config; (void)pro; (void)sdk; (void)connect; (void)convention;
    messaging_started = 1;
    return 1;
}

int32_t Msg_ShutDown(void)
{
    messaging_started = 0;
    return 1;
}

int32_t Msg_HasStarted(void)
{
    return messaging_started;
}

int32_t Msg_IsConnected(void)
{
    return messaging_started && copilot_running;
}

int32_t Msg_SendGenericData(int32_t identifier, int32_t payload, int32_t dest, int32_t src)
{
    (void)identifier; (void)payload; (void)dest; (void)src;
    return copilot_running ? 1 : -1;
}

int32_t Msg_SendWindowMode(int32_t mode, int32_t dest)
{
    (void)mode; (void)dest;
    return copilot_running ? 1 : -1;
}

int32_t Msg_SetCallback(uint32_t msg, msg_callback callback, const char *description, int32_t convention)
{
    (void)description; (void)convention;
    if (msg == 1) /* GO_QUADRANTEVENT_LOAD_FINISHED */
        load_finished = callback;
    return 1;
}

int32_t Msg_TripLoad(int32_t action, int32_t id, uint32_t flags)
{
    int i;
    (void)action; (void)id; (void)flags;
    for (i = 0; i < MAX_TRIPS; i++)
        if (!trips[i].used)
        {
            memset(&trips[i], 0, sizeof trips[i]);
            trips[i].used = 1;
            return i + 1;
        }
    return -1;
}

int32_t Msg_TripAddStopWithHouseNum(int32_t id, const char *name, const char *house, const char *address, const char *city,
    const char *state, const char *postal, const char *jurisdiction, int32_t lat, int32_t lon, uint32_t flags,
    const char *northing, const char *easting, const char *grid, int32_t via)
{
    trip_t *t = trip(id);
    (void)name; (void)house; (void)jurisdiction; (void)lat; (void)lon; (void)flags; (void)northing; (void)easting;
    (void)grid; (void)via;
    if (!t)
        return -1;
    copy(t->street, address);
    copy(t->city, city);
    copy(t->country, state);
    copy(t->postcode, postal);
    t->stops = is_postcode(t->postcode) ? 1 : 0;
    return 1;
}

/* CoPilot loads the trip: a geocoded stop becomes its destination; then it reports the load as finished. */
int32_t Msg_SendTrip(int32_t id, int32_t dest, int32_t user, uint32_t flags)
{
    trip_t *t = trip(id);
    char file[1100];
    FILE *f;
    (void)dest; (void)user; (void)flags;
    if (!t || !copilot_running)
        return -1;
    if (t->stops > 0)
    {
        snprintf(file, sizeof file, "%s/destination.txt", copilot_dir);
        f = fopen(file, "w");
        if (f)
        {
            fprintf(f, "%s\n%s\n", t->postcode, t->country);
            fclose(f);
        }
    }
    if (load_finished)
        load_finished((uint32_t)id, (uint32_t)t->stops);
    return 1;
}

int32_t Msg_MultiStopParse(uint32_t data, uint32_t bytes)
{
    (void)bytes;
    return trip((int32_t)data) ? (int32_t)data : -1;
}

int32_t Msg_MultiStopGetHeader(uint32_t id, int32_t *error, uint32_t *stops)
{
    trip_t *t = trip((int32_t)id);
    *error = t ? 0 : -1;
    *stops = t ? (uint32_t)t->stops : 0;
    return t ? 1 : -1;
}

static void out(char *to, uint32_t len, const char *from)
{
    if (to && len > 0)
        snprintf(to, len, "%s", from);
}

int32_t Msg_MultiStopGetDetails(uint32_t id, uint32_t index, char *street, uint32_t street_len, char *city, uint32_t city_len,
    char *postcode, uint32_t postcode_len, char *state, uint32_t state_len, char *juris, uint32_t juris_len,
    int32_t *lat, int32_t *lon)
{
    trip_t *t = trip((int32_t)id);
    if (!t || index >= (uint32_t)t->stops)
        return -1;
    out(street, street_len, t->street);
    out(city, city_len, t->city);
    out(postcode, postcode_len, t->postcode);
    out(state, state_len, t->country);
    out(juris, juris_len, "");
    *lat = 0;
    *lon = 0;
    return 1;
}

void Msg_ParserDelete(int32_t id)
{
    trip_t *t = trip(id);
    if (t)
        t->used = 0;
}
