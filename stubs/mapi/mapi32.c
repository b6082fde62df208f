/* Stand-in for the mail client behind Simple MAPI (mapi32.dll), which Linux does not have.
 * MAPISendMail writes what it is handed into a folder of its own under the outbox that the
 * environment variable SUPPORTTOOL_OUTBOX names: message.txt with the recipients, subject and
 * body, and a copy of each attachment; then it returns success.
 * Build: gcc -shared -fPIC -o libmapi32.so mapi32.c  (Mono finds it for DllImport("mapi32.dll")
 * as libmapi32.so in the assembly's folder or on LD_LIBRARY_PATH). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <sys/stat.h>
#include <sys/time.h>
#include <unistd.h>

typedef uint32_t ULONG; /* Simple MAPI's ULONG is 32 bits wide */

#define SUCCESS_SUCCESS 0
#define MAPI_E_FAILURE 2
#define MAPI_E_ATTACHMENT_OPEN_FAILURE 12

typedef struct {
    ULONG ulReserved; ULONG ulRecipClass; char *lpszName; char *lpszAddress;
    ULONG ulEIDSize; void *lpEntryID;
} MapiRecipDesc;

typedef struct {
    ULONG ulReserved; ULONG flFlags; ULONG nPosition; char *lpszPathName; char *lpszFileName;
    void *lpFileType;
} MapiFileDesc;

typedef struct {
    ULONG ulReserved; char *lpszSubject; char *lpszNoteText; char *lpszMessageType;
    char *lpszDateReceived; char *lpszConversationID; ULONG flFlags; MapiRecipDesc *lpOriginator;
    ULONG nRecipCount; MapiRecipDesc *lpRecips; ULONG nFileCount; MapiFileDesc *lpFiles;
} MapiMessage;

static int copy_file(const char *from, const char *to)
{
    char buf[8192];
    size_t n;
    FILE *in = fopen(from, "rb"), *out;
    if (!in) return -1;
    out = fopen(to, "wb");
    if (!out) { fclose(in); return -1; }
    while ((n = fread(buf, 1, sizeof buf, in)) > 0) fwrite(buf, 1, n, out);
    fclose(in);
    return fclose(out);
}

ULONG MAPISendMail(uintptr_t session, uintptr_t uiParam, MapiMessage *msg, ULONG flags, ULONG reserved)
{
    static int counter;
    const char *outbox = getenv("SUPPORTTOOL_OUTBOX");
    char dir[4096], path[4096];
    struct timeval now;
    FILE *f;
    ULONG i;

    if (!outbox || !msg) return MAPI_E_FAILURE;
    mkdir(outbox, 0777);
    gettimeofday(&now, NULL);
    snprintf(dir, sizeof dir, "%s/%ld.%06ld-%d-%d", outbox, (long)now.tv_sec, (long)now.tv_usec, (int)getpid(), ++counter);
    if (mkdir(dir, 0777) != 0) return MAPI_E_FAILURE;

    snprintf(path, sizeof path, "%s/message.txt", dir);
    if (!(f = fopen(path, "w"))) return MAPI_E_FAILURE;
    for (i = 0; i < msg->nRecipCount; i++)
        fprintf(f, "To: %s <%s>\n", msg->lpRecips[i].lpszName ? msg->lpRecips[i].lpszName : "",
                msg->lpRecips[i].lpszAddress ? msg->lpRecips[i].lpszAddress : "");
    fprintf(f, "Subject: %s\n", msg->lpszSubject ? msg->lpszSubject : "");
    for (i = 0; i < msg->nFileCount; i++)
        fprintf(f, "Attachment: %s\n", msg->lpFiles[i].lpszPathName);
    fprintf(f, "\n%s", msg->lpszNoteText ? msg->lpszNoteText : "");
    fclose(f);

    for (i = 0; i < msg->nFileCount; i++) {
        const char *from = msg->lpFiles[i].lpszPathName;
        const char *name = msg->lpFiles[i].lpszFileName;
        if (!name || !*name) name = strrchr(from, '/') ? strrchr(from, '/') + 1 : from;
        snprintf(path, sizeof path, "%s/%s", dir, name);
        if (copy_file(from, path) != 0) return MAPI_E_ATTACHMENT_OPEN_FAILURE;
    }
    return SUCCESS_SUCCESS;
}
