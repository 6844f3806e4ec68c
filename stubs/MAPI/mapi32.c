/* Stand-in for the Simple MAPI library (MAPI32.DLL) that TalraBex.Common's EmailManager calls.
 * There is no mail client here: MAPISendMail writes each message into its own folder under the
 * outbox folder named by the MAPI_OUTBOX environment variable (default $HOME/MAPIOutbox), as
 * message.txt (recipients, subject, body) beside a copy of every attached file.
 * Build: gcc -shared -fPIC -o libMAPI32.so mapi32.c  (TalraBex.Common.dll.config maps MAPI32.DLL to it). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include <sys/stat.h>

#define SUCCESS_SUCCESS 0
#define MAPI_E_FAILURE 2
#define MAPI_E_ATTACHMENT_NOT_FOUND 11
#define MAPI_TO 1
#define MAPI_CC 2

typedef struct { int reserved, flags, position; char *path, *name; void *type; } MapiFileDesc;
typedef struct { int reserved, recipClass; char *name, *address; int idSize; void *entryID; } MapiRecipDesc;
typedef struct {
    int reserved; char *subject, *noteText, *messageType, *dateReceived, *conversationID;
    int flags; MapiRecipDesc *originator; int recipCount; MapiRecipDesc *recips;
    int fileCount; MapiFileDesc *files;
} MapiMessage;

static int session = 1;

int MAPILogon(void *hwnd, char *profile, char *password, int flags, int reserved, void **outSession)
{
    *outSession = &session;
    return SUCCESS_SUCCESS;
}

int MAPILogoff(void *s, void *hwnd, int flags, int reserved)
{
    return SUCCESS_SUCCESS;
}

static int copy_file(const char *from, const char *to)
{
    char buf[8192];
    size_t n;
    FILE *in = fopen(from, "rb"), *out;
    if (!in) return MAPI_E_ATTACHMENT_NOT_FOUND;
    out = fopen(to, "wb");
    if (!out) { fclose(in); return MAPI_E_FAILURE; }
    while ((n = fread(buf, 1, sizeof buf, in)) > 0) fwrite(buf, 1, n, out);
    fclose(in);
    return fclose(out) == 0 ? SUCCESS_SUCCESS : MAPI_E_FAILURE;
}

int MAPISendMail(void *s, void *hwnd, MapiMessage *m, int flags, int reserved)
{
    static int count = 0;
    char dir[4096], path[4200];
    const char *outbox = getenv("MAPI_OUTBOX"), *home = getenv("HOME");
    FILE *f;
    int i, result = SUCCESS_SUCCESS;

    if (outbox && *outbox) snprintf(dir, sizeof dir, "%s", outbox);
    else snprintf(dir, sizeof dir, "%s/MAPIOutbox", home ? home : ".");
    mkdir(dir, 0777);
    snprintf(dir + strlen(dir), sizeof dir - strlen(dir), "/%ld-%d-%d", (long)time(NULL), (int)getpid(), ++count);
    if (mkdir(dir, 0777) != 0) return MAPI_E_FAILURE;

    snprintf(path, sizeof path, "%s/message.txt", dir);
    if (!(f = fopen(path, "w"))) return MAPI_E_FAILURE;
    for (i = 0; i < m->recipCount; i++)
        fprintf(f, "%s: %s\n", m->recips[i].recipClass == MAPI_CC ? "Cc" : "To",
                m->recips[i].address ? m->recips[i].address : (m->recips[i].name ? m->recips[i].name : ""));
    fprintf(f, "Subject: %s\n\n%s\n", m->subject ? m->subject : "", m->noteText ? m->noteText : "");
    for (i = 0; i < m->fileCount; i++)
        fprintf(f, "Attachment: %s\n", m->files[i].name ? m->files[i].name : m->files[i].path);
    fclose(f);

    for (i = 0; i < m->fileCount && result == SUCCESS_SUCCESS; i++) {
        /* The program names its files with Windows separators: read them as '/'. */
        char from[4096], *p;
        const char *name = m->files[i].name, *slash;
        snprintf(from, sizeof from, "%s", m->files[i].path);
        for (p = from; *p; p++) if (*p == '\\') *p = '/';
        slash = strrchr(from, '/');
        if (!name || !*name) name = slash ? slash + 1 : from;
        snprintf(path, sizeof path, "%s/%s", dir, name);
        result = copy_file(from, path);
    }
    return result;
}
