/*
 * Stand-in for the native ad library "adlib", the ad service's client that src/AdProvider.cs calls
 * through DllImport. It is not that library: it keeps the site id, the targeting preferences, the
 * banners and the one interstitial in memory, and plays the ad server and the player through the
 * adlib_stub_ exports, which only the example and the tests call. stubs/adlib/adlib.targets builds
 * it with gcc into libadlib.so beside the test and example outputs.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* The values of ErrorType, PluginResponseType and BannerAdSize in src/ADaaS-Plugin.cs. */
enum { ADLIB_AD_NO_ERROR = 0, ADLIB_AD_INTERNAL_ERROR = 1, ADLIB_AD_ADLIB_NOT_INITIALIZED = 2,
       ADLIB_AD_INVALID_AD_HANDLE = 3, ADLIB_AD_INVALID_PARAMETERS = 4, ADLIB_AD_INVALID_REQUEST = 5,
       ADLIB_AD_NO_FILL_ERROR = 7 };
enum { AD_LOADED = 1, AD_ERRORED = 2, AD_CLICKED = 3, AD_OPENED = 4, AD_CLOSED = 5 };
enum { BANNER_AD_SIZE_BIG = 10, BANNER_AD_SIZE_SMALL = 15 };
enum { BANNER_AD_POS_TOP_LEFT = 0, BANNER_AD_POS_BOTTOM_RIGHT = 6 };

typedef struct { void *handle; int32_t responsecode; int32_t error; } ad_response;
typedef void (*ad_callback)(ad_response response);
typedef struct { ad_callback callback; ad_response response; } ad_listener_request;

typedef struct banner {
    struct banner *next;
    void *handle;
    int size, position, x, y, visible, auto_refresh, refresh_duration, loaded;
    ad_callback callback;
} banner;

enum { INTERSTITIAL_EMPTY, INTERSTITIAL_LOADED, INTERSTITIAL_SHOWN };

static char *site_id; /* NULL while the library is stopped */
static int gender = -1, yob = -1, income = -1, education = -1, ethnicity = -1, marital = -1;
static banner *banners;
static struct { void *handle; ad_callback callback; int state; } interstitial;
static intptr_t last_handle;
static int server_has_ad = 1;
static char last_request[512];

static void call_back(ad_callback callback, void *handle, int responsecode, int error)
{
    ad_response response = { handle, responsecode, error };
    if (callback != NULL)
        callback(response);
}

static banner *find_banner(void *handle)
{
    banner *b;
    for (b = banners; b != NULL && b->handle != handle; b = b->next)
        ;
    return b;
}

/* Sends the ad request to the stand-in's ad server; answers whether it had an ad. */
static int request_ad(const char *ad)
{
    snprintf(last_request, sizeof last_request,
             "site=%s ad=%s gender=%d yob=%d income=%d education=%d ethnicity=%d marital=%d",
             site_id, ad, gender, yob, income, education, ethnicity, marital);
    printf("adlib stand-in: ad request %s\n", last_request);
    fflush(stdout);
    return server_has_ad;
}

int init_adlib(const char *site)
{
    if (site == NULL || site[0] == '\0')
        return ADLIB_AD_INVALID_PARAMETERS;
    free(site_id);
    site_id = strdup(site);
    return site_id != NULL ? ADLIB_AD_NO_ERROR : ADLIB_AD_INTERNAL_ERROR;
}

int deinit_adlib(void)
{
    if (site_id == NULL)
        return ADLIB_AD_ADLIB_NOT_INITIALIZED;
    while (banners != NULL) {
        banner *b = banners;
        banners = b->next;
        free(b);
    }
    memset(&interstitial, 0, sizeof interstitial);
    free(site_id);
    site_id = NULL;
    return ADLIB_AD_NO_ERROR;
}

void adlib_set_gender_pref(int value) { gender = value; }
void adlib_set_yob_pref(int value) { yob = value; }
void adlib_set_income_pref(int value) { income = value; }
void adlib_set_education_pref(int value) { education = value; }
void adlib_set_ethnicity_pref(int value) { ethnicity = value; }
void adlib_set_marital_pref(int value) { marital = value; }

void banner_adview_add(int size, void *window, ad_response *response)
{
    banner *b = NULL;
    (void)window;
    response->handle = NULL;
    if (site_id == NULL)
        response->error = ADLIB_AD_ADLIB_NOT_INITIALIZED;
    else if (size != BANNER_AD_SIZE_BIG && size != BANNER_AD_SIZE_SMALL)
        response->error = ADLIB_AD_INVALID_PARAMETERS;
    else if ((b = calloc(1, sizeof *b)) == NULL)
        response->error = ADLIB_AD_INTERNAL_ERROR;
    else {
        b->handle = (void *)++last_handle;
        b->size = size;
        b->visible = 1;
        b->next = banners;
        banners = b;
        response->handle = b->handle;
        response->error = ADLIB_AD_NO_ERROR;
    }
}

int banner_ad_setListener(void *handle, const ad_listener_request *request)
{
    banner *b = find_banner(handle);
    if (b == NULL)
        return ADLIB_AD_INVALID_AD_HANDLE;
    b->callback = request->callback;
    return ADLIB_AD_NO_ERROR;
}

int banner_adview_load(void *handle)
{
    char ad[32];
    banner *b = find_banner(handle);
    if (b == NULL)
        return ADLIB_AD_INVALID_AD_HANDLE;
    snprintf(ad, sizeof ad, "banner size=%d", b->size);
    b->loaded = request_ad(ad);
    if (b->loaded)
        call_back(b->callback, handle, AD_LOADED, ADLIB_AD_NO_ERROR);
    else
        call_back(b->callback, handle, AD_ERRORED, ADLIB_AD_NO_FILL_ERROR);
    return ADLIB_AD_NO_ERROR;
}

int banner_adview_setvisibility(void *handle, int value)
{
    banner *b = find_banner(handle);
    if (b == NULL)
        return ADLIB_AD_INVALID_AD_HANDLE;
    b->visible = value;
    return ADLIB_AD_NO_ERROR;
}

int banner_adview_enable_auto_refresh(void *handle, int value)
{
    banner *b = find_banner(handle);
    if (b == NULL)
        return ADLIB_AD_INVALID_AD_HANDLE;
    b->auto_refresh = value;
    return ADLIB_AD_NO_ERROR;
}

int banner_adview_set_refresh_duration(void *handle, int32_t duration)
{
    banner *b = find_banner(handle);
    if (b == NULL)
        return ADLIB_AD_INVALID_AD_HANDLE;
    b->refresh_duration = duration;
    return ADLIB_AD_NO_ERROR;
}

int banner_adview_ad_set_position(void *handle, int position)
{
    banner *b = find_banner(handle);
    if (b == NULL)
        return ADLIB_AD_INVALID_AD_HANDLE;
    if (position < BANNER_AD_POS_TOP_LEFT || position > BANNER_AD_POS_BOTTOM_RIGHT)
        return ADLIB_AD_INVALID_PARAMETERS;
    b->position = position;
    return ADLIB_AD_NO_ERROR;
}

int banner_adview_ad_move(void *handle, int x, int y)
{
    banner *b = find_banner(handle);
    if (b == NULL)
        return ADLIB_AD_INVALID_AD_HANDLE;
    b->x = x;
    b->y = y;
    return ADLIB_AD_NO_ERROR;
}

int banner_ad_destroy(void *handle)
{
    banner **link = &banners;
    while (*link != NULL && (*link)->handle != handle)
        link = &(*link)->next;
    if (*link == NULL)
        return ADLIB_AD_INVALID_AD_HANDLE;
    banner *b = *link;
    *link = b->next;
    free(b);
    return ADLIB_AD_NO_ERROR;
}

int interstitial_adview_add(void *window)
{
    (void)window;
    if (site_id == NULL)
        return ADLIB_AD_ADLIB_NOT_INITIALIZED;
    interstitial.handle = (void *)++last_handle;
    interstitial.state = INTERSTITIAL_EMPTY;
    return ADLIB_AD_NO_ERROR;
}

int interstitial_ad_setListener(const ad_listener_request *request)
{
    interstitial.callback = request->callback;
    return ADLIB_AD_NO_ERROR;
}

int interstitial_adview_load(void)
{
    if (interstitial.handle == NULL)
        return ADLIB_AD_INVALID_REQUEST;
    if (request_ad("interstitial")) {
        interstitial.state = INTERSTITIAL_LOADED;
        call_back(interstitial.callback, interstitial.handle, AD_LOADED, ADLIB_AD_NO_ERROR);
    } else {
        interstitial.state = INTERSTITIAL_EMPTY;
        call_back(interstitial.callback, interstitial.handle, AD_ERRORED, ADLIB_AD_NO_FILL_ERROR);
    }
    return ADLIB_AD_NO_ERROR;
}

int interstitial_adview_show(void)
{
    if (interstitial.state != INTERSTITIAL_LOADED)
        return ADLIB_AD_INVALID_REQUEST;
    interstitial.state = INTERSTITIAL_SHOWN;
    call_back(interstitial.callback, interstitial.handle, AD_OPENED, ADLIB_AD_NO_ERROR);
    return ADLIB_AD_NO_ERROR;
}

/* The player taps a loaded banner. */
int adlib_stub_tap_banner(void *handle)
{
    banner *b = find_banner(handle);
    if (b == NULL)
        return ADLIB_AD_INVALID_AD_HANDLE;
    if (!b->loaded)
        return ADLIB_AD_INVALID_REQUEST;
    call_back(b->callback, handle, AD_CLICKED, ADLIB_AD_NO_ERROR);
    return ADLIB_AD_NO_ERROR;
}

/* The player closes the shown interstitial. */
int adlib_stub_close_interstitial(void)
{
    if (interstitial.state != INTERSTITIAL_SHOWN)
        return ADLIB_AD_INVALID_REQUEST;
    interstitial.state = INTERSTITIAL_EMPTY;
    call_back(interstitial.callback, interstitial.handle, AD_CLOSED, ADLIB_AD_NO_ERROR);
    return ADLIB_AD_NO_ERROR;
}

/* Whether the stand-in's ad server has an ad for the next requests. */
void adlib_stub_set_fill(int has_ad)
{
    server_has_ad = has_ad;
}

/* Copies the last ad request, cut to size, into the caller's buffer. */
void adlib_stub_last_request(char *buffer, int size)
{
    snprintf(buffer, size, "%s", last_request);
}
