/* A stand-in for the PC/SC card reader (WinScard) with a workshop tachograph card, for running the program without hardware. */
/*
 * Exports the SCard functions SmartCardsCommandsClass declares, with the Windows widths it uses:
 * DWORD and LONG are 32-bit, SCARDCONTEXT/SCARDHANDLE and the active protocol are pointer-sized.
 * One reader, "Stub PC/SC Reader 0", holds one card whose data is read at SCardConnect from the
 * file named by $PCSC_STUB_CARD, or else card.txt beside this library.
 *
 * Card file format: '#' starts a comment. A line starting with a keyword begins an item; hex bytes
 * (two digits each, spaces allowed) on that line and the following lines are its data.
 *   ATR         the answer to reset
 *   PIN         the PIN as ASCII digits
 *   CARDNUMBER  the 18 bytes returned by GET DATA 00 45
 *   KEYID       a 16-byte key id that MSE SET accepts (may appear several times)
 *   FILE xxxx   an elementary file with the hex file id xxxx, in the tachograph DF
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <ctype.h>

#define SCARD_S_SUCCESS             0x00000000
#define SCARD_E_INVALID_HANDLE      0x80100003
#define SCARD_E_INSUFFICIENT_BUFFER 0x80100008
#define SCARD_E_UNKNOWN_READER      0x80100009
#define SCARD_E_NO_SMARTCARD        0x8010000C
#define SCARD_E_PROTO_MISMATCH      0x8010000F
#define SCARD_E_INVALID_PARAMETER   0x80100004
#define SCARD_E_UNSUPPORTED_FEATURE 0x80100022
#define SCARD_ATTR_ATR_STRING       0x00090303

#define CONTEXT ((intptr_t)0x1000)
#define HANDLE  ((intptr_t)0x2000)
#define READERS "Stub PC/SC Reader 0\0"   /* the literal adds the second NUL */
#define MAX_TRIES 3

typedef struct { uint32_t dwProtocol, cbPciLength; } SCARD_IO_REQUEST;

enum { K_ATR, K_PIN, K_CARDNUMBER, K_KEYID, K_FILE };
typedef struct { int kind; unsigned id; unsigned char *data; size_t len; } Item;
typedef struct { unsigned char *data; size_t len; } Buf;

/* Card contents (loaded at connect) */
static Item *items;
static int nitems;
static int connected;
static int tries_left = MAX_TRIES;   /* process memory only */

/* Session state, reset on disconnect */
static int pin_ok;
static int df_selected;   /* the tachograph DF; the card starts in the MF */
static Item *cur_ef;
static Buf chain;
static unsigned char pending[8];
static size_t pending_len;
static unsigned char challenge[16];
static int have_challenge;
static int key_set;
static Buf *certs;
static int ncerts;

static void buf_add(Buf *b, const unsigned char *p, size_t n)
{
    b->data = realloc(b->data, b->len + n + 1);
    memcpy(b->data + b->len, p, n);
    b->len += n;
}

static void reset_session(void)
{
    int i;
    pin_ok = 0;
    df_selected = 0;
    cur_ef = NULL;
    free(chain.data);
    chain.data = NULL;
    chain.len = 0;
    pending_len = 0;
    have_challenge = 0;
    key_set = 0;
    for (i = 0; i < ncerts; i++) free(certs[i].data);
    free(certs);
    certs = NULL;
    ncerts = 0;
}

static void free_card(void)
{
    int i;
    for (i = 0; i < nitems; i++) free(items[i].data);
    free(items);
    items = NULL;
    nitems = 0;
}

static Item *find(int kind, unsigned id)
{
    int i;
    for (i = 0; i < nitems; i++)
        if (items[i].kind == kind && items[i].id == id) return &items[i];
    return NULL;
}

static void card_path(char *out, size_t size)
{
    const char *env = getenv("PCSC_STUB_CARD");
    Dl_info info;
    const char *slash;
    if (env && *env) {
        snprintf(out, size, "%s", env);
        return;
    }
    if (dladdr((void *)card_path, &info) && info.dli_fname && (slash = strrchr(info.dli_fname, '/')))
        snprintf(out, size, "%.*s/card.txt", (int)(slash - info.dli_fname), info.dli_fname);
    else
        snprintf(out, size, "card.txt");
}

static int hexval(int c)
{
    return isdigit(c) ? c - '0' : tolower(c) - 'a' + 10;
}

/* Reads the card file into items; returns 0 on success. */
static int load_card(void)
{
    char path[4096], line[1024];
    FILE *f;
    int lineno = 0, ok = 1;
    Item *cur = NULL;

    card_path(path, sizeof path);
    f = fopen(path, "r");
    if (!f) {
        fprintf(stderr, "winscard stub: cannot open card file %s\n", path);
        return -1;
    }
    free_card();
    while (ok && fgets(line, sizeof line, f)) {
        char *p = line, *hash = strchr(line, '#');
        lineno++;
        if (hash) *hash = 0;
        while (isspace((unsigned char)*p)) p++;
        if (isalpha((unsigned char)*p)) {
            /* keywords contain letters that are not hex digits, so they never look like data */
            char word[16];
            int n = 0;
            Item it = { 0, 0, NULL, 0 };
            while (isalpha((unsigned char)p[n]) && n < 15) { word[n] = p[n]; n++; }
            word[n] = 0;
            if (!strcmp(word, "ATR")) it.kind = K_ATR;
            else if (!strcmp(word, "PIN")) it.kind = K_PIN;
            else if (!strcmp(word, "CARDNUMBER")) it.kind = K_CARDNUMBER;
            else if (!strcmp(word, "KEYID")) it.kind = K_KEYID;
            else if (!strcmp(word, "FILE")) it.kind = K_FILE;
            else n = 0; /* hex data */
            if (n) {
                p += n;
                if (it.kind == K_FILE) it.id = (unsigned)strtoul(p, &p, 16);
                items = realloc(items, (nitems + 1) * sizeof *items);
                items[nitems] = it;
                cur = &items[nitems++];
            }
        }
        while (ok && *p) {
            unsigned char b;
            if (isspace((unsigned char)*p)) { p++; continue; }
            if (!cur || !isxdigit((unsigned char)p[0]) || !isxdigit((unsigned char)p[1])) { ok = 0; break; }
            b = (unsigned char)(hexval(p[0]) * 16 + hexval(p[1]));
            cur->data = realloc(cur->data, cur->len + 1);
            cur->data[cur->len++] = b;
            p += 2;
        }
    }
    fclose(f);
    if (!ok || !find(K_ATR, 0)) {
        fprintf(stderr, "winscard stub: bad card file %s (line %d)\n", path, lineno);
        free_card();
        return -1;
    }
    return 0;
}

static void random_bytes(unsigned char *p, size_t n)
{
    FILE *f = fopen("/dev/urandom", "rb");
    if (!f || fread(p, 1, n, f) != n) {
        size_t i;
        for (i = 0; i < n; i++) p[i] = (unsigned char)rand();
    }
    if (f) fclose(f);
}

static int contains(const Buf *b, const unsigned char *p, size_t n)
{
    size_t i;
    for (i = 0; i + n <= b->len; i++)
        if (!memcmp(b->data + i, p, n)) return 1;
    return 0;
}

/* Handles one APDU: fills out (data) and returns the status word; *outlen is the data length. */
static unsigned apdu(const unsigned char *s, size_t n, unsigned char *out, size_t *outlen)
{
    unsigned cla, ins, p1, p2, lc = 0, le = 0;
    const unsigned char *data = s + 5;
    Item *it;
    int i, was_pending = pending_len > 0;

    *outlen = 0;
    if (n < 4) return 0x6700;
    cla = s[0]; ins = s[1]; p1 = s[2]; p2 = s[3];
    if (n > 5) lc = s[4];
    if (n == 5) le = s[4] ? s[4] : 256;
    if (n > 5 && n != 5 + lc) return 0x6700;
    if (cla != 0x00 && cla != 0x10) return 0x6E00;
    if (cla == 0x10 && ins != 0x2A) return 0x6884;
    if (ins != 0xC0) pending_len = 0;

    switch (ins) {
    case 0xA4: /* SELECT */
        if (p1 == 0x04) {
            static const unsigned char tacho[] = { 0xFF, 0x54, 0x41, 0x43, 0x48, 0x4F };
            if (lc != sizeof tacho || memcmp(data, tacho, lc)) return 0x6A82;
            df_selected = 1;
            cur_ef = NULL;
            return 0x9000;
        }
        if (p1 == 0x02 && lc == 2) {
            it = find(K_FILE, data[0] * 256u + data[1]);
            if (!it || !df_selected) return 0x6A82;
            cur_ef = it;
            return 0x9000;
        }
        return 0x6A86;

    case 0xB0: { /* READ BINARY */
        size_t off = p1 * 256u + p2, cnt;
        if (n != 5) return 0x6700;
        if (!cur_ef) return 0x6986;
        if (off >= cur_ef->len) return 0x6B00;
        cnt = cur_ef->len - off < le ? cur_ef->len - off : le;
        memcpy(out, cur_ef->data + off, cnt);
        *outlen = cnt;
        return 0x9000;
    }

    case 0xD6: { /* UPDATE BINARY (in memory until the next connect) */
        size_t off = p1 * 256u + p2;
        if (!cur_ef) return 0x6986;
        if (lc == 0 || off + lc > cur_ef->len) return 0x6B00;
        memcpy(cur_ef->data + off, data, lc);
        return 0x9000;
    }

    case 0x20: { /* VERIFY */
        unsigned char want[8];
        it = find(K_PIN, 0);
        if (lc != 8 || !it) return 0x6700;
        if (tries_left == 0) return 0x6983;
        memset(want, 0xFF, 8);
        memcpy(want, it->data, it->len < 8 ? it->len : 8);
        if (!memcmp(want, data, 8)) {
            tries_left = MAX_TRIES;
            pin_ok = 1;
            return 0x9000;
        }
        tries_left--;
        pin_ok = 0;
        return 0x63C0 | tries_left;
    }

    case 0xCA: /* GET DATA */
        it = find(K_CARDNUMBER, 0);
        if (p1 != 0x00 || p2 != 0x45 || !it) return 0x6A88;
        *outlen = it->len < le ? it->len : le;
        memcpy(out, it->data, *outlen);
        return 0x9000;

    case 0x84: /* GET CHALLENGE */
        if (le != 16) return 0x6700;
        random_bytes(challenge, 16);
        have_challenge = 1;
        memcpy(out, challenge, 16);
        *outlen = 16;
        return 0x9000;

    case 0x22: /* MSE SET */
        if (p1 != 0xC1 || p2 != 0xB6 || lc != 0x12 || data[0] != 0x83 || data[1] != 0x10) return 0x6A80;
        for (i = 0; i < nitems; i++)
            if (items[i].kind == K_KEYID && items[i].len == 16 && !memcmp(items[i].data, data + 2, 16)) break;
        if (i == nitems) {
            for (i = 0; i < ncerts; i++)
                if (contains(&certs[i], data + 2, 16)) break;
            if (i == ncerts) return 0x6A88;
        }
        key_set = 1;
        return 0x9000;

    case 0x2A: /* PSO VERIFY CERTIFICATE */
        if (p1 != 0x00 || p2 != 0xAE || lc == 0) return 0x6A86;
        buf_add(&chain, data, lc);
        if (cla == 0x10) return 0x9000;
        certs = realloc(certs, (ncerts + 1) * sizeof *certs);
        certs[ncerts++] = chain;
        chain.data = NULL;
        chain.len = 0;
        return 0x9000;

    case 0x82: /* MUTUAL AUTHENTICATE */
        if (lc != 0x50) return 0x6700;
        if (!key_set) return 0x6985;
        if (!have_challenge || memcmp(data, challenge, 16)) return 0x6300;
        random_bytes(pending, 8);
        pending_len = 8;
        return 0x6108;

    case 0xC0: /* GET RESPONSE */
        if (!was_pending) return 0x6985;
        *outlen = pending_len < le ? pending_len : le;
        memcpy(out, pending, *outlen);
        pending_len = 0;
        return 0x9000;
    }
    return 0x6D00;
}

int32_t SCardEstablishContext(uint32_t dwScope, void *r1, void *r2, intptr_t *phContext)
{
    if (!phContext) return (int32_t)SCARD_E_INVALID_PARAMETER;
    *phContext = CONTEXT;
    return SCARD_S_SUCCESS;
}

int32_t SCardReleaseContext(intptr_t hContext)
{
    return hContext == CONTEXT ? SCARD_S_SUCCESS : (int32_t)SCARD_E_INVALID_HANDLE;
}

int32_t SCardListReadersA(intptr_t hContext, const char *mszGroups, char *mszReaders, uint32_t *pcchReaders)
{
    if (hContext != CONTEXT) return (int32_t)SCARD_E_INVALID_HANDLE;
    if (!pcchReaders) return (int32_t)SCARD_E_INVALID_PARAMETER;
    if (mszReaders) {
        if (*pcchReaders < sizeof READERS) {
            *pcchReaders = sizeof READERS;
            return (int32_t)SCARD_E_INSUFFICIENT_BUFFER;
        }
        memcpy(mszReaders, READERS, sizeof READERS);
    }
    *pcchReaders = sizeof READERS;
    return SCARD_S_SUCCESS;
}

int32_t SCardConnect(intptr_t hContext, const char *szReader, uint32_t dwShareMode,
                     uint32_t dwPreferredProtocols, intptr_t *phCard, intptr_t *pdwActiveProtocol)
{
    if (hContext != CONTEXT) return (int32_t)SCARD_E_INVALID_HANDLE;
    if (!szReader || strcmp(szReader, READERS)) return (int32_t)SCARD_E_UNKNOWN_READER;
    if (!(dwPreferredProtocols & 1)) return (int32_t)SCARD_E_PROTO_MISMATCH;
    reset_session();
    connected = 0;
    if (load_card()) return (int32_t)SCARD_E_NO_SMARTCARD;
    connected = 1;
    if (phCard) *phCard = HANDLE;
    if (pdwActiveProtocol) *pdwActiveProtocol = 1; /* T=0 */
    return SCARD_S_SUCCESS;
}

int32_t SCardDisconnect(intptr_t hCard, int32_t dwDisposition)
{
    if (hCard != HANDLE || !connected) return (int32_t)SCARD_E_INVALID_HANDLE;
    reset_session();
    connected = 0;
    return SCARD_S_SUCCESS;
}

int32_t SCardReconnect(intptr_t hCard, uint32_t dwShareMode, uint32_t dwPreferredProtocols,
                       uint32_t dwInitialization, intptr_t *pdwActiveProtocol)
{
    if (hCard != HANDLE || !connected) return (int32_t)SCARD_E_INVALID_HANDLE;
    if (dwInitialization != 0) reset_session(); /* reset or unpower the card */
    if (pdwActiveProtocol) *pdwActiveProtocol = 1;
    return SCARD_S_SUCCESS;
}

int32_t SCardTransmit(intptr_t hCard, const SCARD_IO_REQUEST *pioSendPci, const unsigned char *pbSendBuffer,
                      uint32_t cbSendLength, void *pioRecvPci, unsigned char *pbRecvBuffer, int32_t *pcbRecvLength)
{
    unsigned char out[258];
    size_t outlen;
    unsigned sw;

    if (hCard != HANDLE || !connected) return (int32_t)SCARD_E_INVALID_HANDLE;
    if (!pbSendBuffer || !pbRecvBuffer || !pcbRecvLength) return (int32_t)SCARD_E_INVALID_PARAMETER;
    sw = apdu(pbSendBuffer, cbSendLength, out, &outlen);
    if (*pcbRecvLength < 0 || (size_t)*pcbRecvLength < outlen + 2) {
        *pcbRecvLength = (int32_t)(outlen + 2);
        return (int32_t)SCARD_E_INSUFFICIENT_BUFFER;
    }
    out[outlen] = (unsigned char)(sw >> 8);
    out[outlen + 1] = (unsigned char)sw;
    memcpy(pbRecvBuffer, out, outlen + 2);
    *pcbRecvLength = (int32_t)(outlen + 2);
    return SCARD_S_SUCCESS;
}

int32_t SCardGetAttrib(intptr_t hCard, uint32_t dwAttrId, unsigned char *pbAttr, int32_t *pcbAttrLen)
{
    Item *atr = find(K_ATR, 0);
    if (hCard != HANDLE || !connected) return (int32_t)SCARD_E_INVALID_HANDLE;
    if (dwAttrId != SCARD_ATTR_ATR_STRING || !atr) return (int32_t)SCARD_E_UNSUPPORTED_FEATURE;
    if (!pcbAttrLen) return (int32_t)SCARD_E_INVALID_PARAMETER;
    if (pbAttr && (*pcbAttrLen < 0 || (size_t)*pcbAttrLen < atr->len)) {
        *pcbAttrLen = (int32_t)atr->len;
        return (int32_t)SCARD_E_INSUFFICIENT_BUFFER;
    }
    if (pbAttr) memcpy(pbAttr, atr->data, atr->len);
    *pcbAttrLen = (int32_t)atr->len;
    return SCARD_S_SUCCESS;
}

int32_t SCardFreeMemory(intptr_t hContext, const void *pvMem)
{
    return SCARD_S_SUCCESS;
}
