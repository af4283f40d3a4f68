/* Stand-in for TwoVodEx.dll: the soft decoder ("...Soft" names, SoftDecoderApi) and the movie-player engine
   (plain names, PlayerEngine.MoviePlayer), two independent players. It decodes, shows and sounds nothing:
   it keeps each player's state (open file, play/pause/stop, a position that follows the clock, volume, channel,
   pitch, audio track, mute). A media lasts one millisecond per byte of its file. A player plays only between
   InitDriver and FreeDriver. */
#include <string.h>
#include <sys/stat.h>
#include <time.h>

/* Media states as VodPlay reads them: 3 and 4 count as finished, 3 to 5 block pause and play. */
enum { PLAYING = 1, PAUSED = 2, FINISHED = 3, STOPPED = 4, NOMEDIA = 5 };

typedef struct {
    char file[4096], sound[4096];
    long long length, pos, since;   /* ms; pos was reached at clock time since */
    int state, volume, channel, pitch, track, mute, ready;
} Player;

static Player soft = { .state = NOMEDIA }, movie = { .state = NOMEDIA };

static long long now_ms(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec * 1000LL + t.tv_nsec / 1000000;
}

/* Moves the position on by the time played since the last look; the end of the media finishes it. */
static void update(Player *p)
{
    long long t = now_ms();
    if (p->state != PLAYING)
        return;
    p->pos += t - p->since;
    p->since = t;
    if (p->pos >= p->length) {
        p->pos = p->length;
        p->state = FINISHED;
    }
}

static int reset(Player *p)
{
    memset(p, 0, sizeof *p);
    p->state = NOMEDIA;
    return 0;
}

/* Finds a regular file by its name, or with '\' read as '/' (the code builds Windows paths). Returns its size or -1. */
static long long file_size(const char *name, char *found, size_t cap)
{
    struct stat st;
    size_t i;
    if (name == NULL || strlen(name) >= cap)
        return -1;
    strcpy(found, name);
    if (stat(found, &st) != 0 || !S_ISREG(st.st_mode)) {
        for (i = 0; found[i]; i++)
            if (found[i] == '\\')
                found[i] = '/';
        if (stat(found, &st) != 0 || !S_ISREG(st.st_mode))
            return -1;
    }
    return st.st_size;
}

/* 0 on success; -1 for a missing file, which also closes what was open. An opened file waits, paused at 0, on its
   first audio track. */
static int open_file(Player *p, const char *name)
{
    long long size = file_size(name, p->file, sizeof p->file);
    p->pos = 0;
    p->track = 0;
    if (size < 0) {
        p->file[0] = 0;
        p->length = 0;
        p->state = NOMEDIA;
        return -1;
    }
    p->length = size;
    p->state = PAUSED;
    return 0;
}

/* Starts or resumes; a stopped or finished media starts again from 0. A freed driver plays nothing. */
static int play(Player *p)
{
    update(p);
    if (p->state == NOMEDIA || !p->ready)
        return 0;
    if (p->state == FINISHED)
        p->pos = 0;
    p->state = PLAYING;
    p->since = now_ms();
    update(p);
    return 1;
}

static int pause_file(Player *p)
{
    update(p);
    if (p->state != PLAYING)
        return 0;
    p->state = PAUSED;
    return 1;
}

static int stop_file(Player *p)
{
    update(p);
    if (p->state == NOMEDIA)
        return 0;
    p->state = STOPPED;
    p->pos = 0;
    return 1;
}

/* Seeks within the media; seeking back into a finished media plays on from there. */
static int set_position(Player *p, int pos)
{
    update(p);
    if (p->state == NOMEDIA)
        return 0;
    p->pos = pos < 0 ? 0 : pos > p->length ? p->length : pos;
    if (p->state == FINISHED && p->pos < p->length)
        p->state = PLAYING;
    p->since = now_ms();
    update(p);
    return 1;
}

static int position(Player *p) { update(p); return (int)p->pos; }
static int state(Player *p) { update(p); return p->state; }

/* The soft decoder. */
int InitDriverSoft(int key) { reset(&soft); soft.ready = 1; return 0; }
int FreeDriverSoft(void) { return reset(&soft); }
int OpenFileSoft(const char *name) { return open_file(&soft, name); }
int PlayFileSoft(int key) { return play(&soft); }
int PauseFileSoft(void) { return pause_file(&soft); }
int StopFileSoft(void) { return stop_file(&soft); }
int GetMediaStateSoft(void) { return state(&soft); }
int GetPositionSoft(void) { return position(&soft); }
int GetMediaLengthSoft(void) { return (int)soft.length; }
int SetPositionSoft(int pos) { return set_position(&soft, pos); }
int SetVolumeSoft(int volume) { soft.volume = volume; return 1; }
int SelectAudioChannelSoft(int channel) { soft.channel = channel; return 1; }
int SetPitchScaleSoft(int pitch) { soft.pitch = pitch; return 1; }
int SetAudioTrackSoft(int track) { soft.track = track; return 1; }
int GetAudioTrackSoft(void) { return soft.track; }
int GetVolumeSoft(void) { return soft.volume; }
int GetAudioChannelSoft(void) { return soft.channel; }
int GetPitchScaleSoft(void) { return soft.pitch; }
int SetMuteSoft(int mute) { soft.mute = mute; return 1; }
int SetSnSoft(const char *sn) { return 1; }
int SetSoundCardIDSoft(int card) { return 1; }
int SetRenderModeSoft(int mode) { return 1; }
int SetVideoHandleSoft(int handle, int handle2) { return 1; }
int SetVideoWatchSoft(int handle, int watch) { return 1; }

/* The movie player. */
int InitDriver(int key) { reset(&movie); movie.ready = 1; return 0; }
int FreeDriver(void) { return reset(&movie); }
int OpenFile(const char *name) { return open_file(&movie, name); }
int PlayFile(int key) { return play(&movie); }
int PauseFile(void) { return pause_file(&movie); }
int StopFile(void) { return stop_file(&movie); }
int GetMediaState(void) { return state(&movie); }
int GetPosition(void) { return position(&movie); }
int GetMediaLength(void) { return (int)movie.length; }
int SetPosition(int pos) { return set_position(&movie, pos); }
int SetVolume(int volume) { movie.volume = volume; return 1; }
int SelectAudioChannel(int channel) { movie.channel = channel; return 1; }
int SetPitchScale(int pitch) { movie.pitch = pitch; return 1; }
int SetAudioTrack(int track) { movie.track = track; return 1; }
int GetAudioTrack(void) { return movie.track; }
int GetVolume(void) { return movie.volume; }
int GetAudioChannel(void) { return movie.channel; }
int GetPitchScale(void) { return movie.pitch; }
int SetMute(int mute) { movie.mute = mute; return 1; }
int SetSn(const char *sn) { return 1; }
int SetVideoHandle(int handle) { return 1; }
int SetVideoWatch(int watch) { return 1; }
/* The prompt sound: remembered when its file exists; "playing" it makes no sound. */
int LoadSoundFile(const char *name)
{
    if (file_size(name, movie.sound, sizeof movie.sound) >= 0)
        return 0;
    movie.sound[0] = 0;
    return -1;
}
int PlaySoundFile(void) { return movie.sound[0] ? 1 : 0; }
/* Stops the media and the prompt sound. */
int Stop(void) { movie.sound[0] = 0; return stop_file(&movie); }
