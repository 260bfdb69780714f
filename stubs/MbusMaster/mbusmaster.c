/*
 * mbusmaster.c - a small stand-in for the Modbus master library MbusMaster.dll.
 *
 * Built as libMbusMaster.so, which Mono loads for DllImport("MbusMaster.dll") when it lies
 * beside the executable.  It does Modbus RTU over a serial device (or a pseudo-terminal) and
 * provides only the functions MyDrive calls: create/destroy of RTU protocol objects, opening
 * and closing a serial port, function codes 4, 6 and 16, custom function codes, the timeout /
 * poll delay / retry settings, the transaction counters and UTF-16 error texts.
 *
 * Handles are 1-based indexes into a small static table (0 = invalid).  Register references
 * count from one (reference 1 is address 0 on the wire); registers are big-endian on the
 * wire, the CRC-16 (poly 0xA001, init 0xFFFF) goes low byte first.
 */
#define _DEFAULT_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <pthread.h>
#include <stddef.h>
#include <stdint.h>
#include <string.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <time.h>
#include <uchar.h>
#include <unistd.h>

/* Return codes, equal to the ErrCode values of the C# declarations. */
enum {
    OK = 0, E_ARG = 1, E_STATE = 2, E_IO = 65, E_OPEN = 66, E_ALREADY = 67,
    E_CRC = 129, E_FRAME = 130, E_REPLY = 131, E_TIMEOUT = 132, E_EXC = 160
};

/* How the data part of a reply (after address and function code) is checked. */
enum { K_RAW, K_COUNT, K_ECHO };

#define MAX_PROTO 32
#define FRAME_MAX 260           /* 256 bytes for an RTU frame, plus a count byte of slack */

typedef struct {
    int used, mxInit;
    int fd;                     /* < 0 while the port is closed */
    int timeout, pollDelay, retryCnt;
    int total, success;
    int charUs;                 /* time one character takes on the wire, in microseconds */
    int64_t lastEnd;            /* monotonic ms at the end of the last transaction */
    pthread_mutex_t mx;         /* held for the whole of every call on this handle */
} Proto;

static Proto tbl[MAX_PROTO];
static pthread_mutex_t tblMx = PTHREAD_MUTEX_INITIALIZER;   /* lock order: tblMx, then mx */

static int64_t now_ms(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return (int64_t)t.tv_sec * 1000 + t.tv_nsec / 1000000;
}

static void sleep_ms(int64_t ms)
{
    struct timespec t = { (time_t)(ms / 1000), (long)(ms % 1000) * 1000000L };
    while (nanosleep(&t, &t) == -1 && errno == EINTR)
        ;
}

static uint16_t crc16(const uint8_t *b, int n)
{
    uint16_t c = 0xFFFF;
    while (n-- > 0) {
        c ^= *b++;
        for (int i = 0; i < 8; i++)
            c = (c & 1) ? (uint16_t)((c >> 1) ^ 0xA001) : (uint16_t)(c >> 1);
    }
    return c;
}

/* Returns the handle's object locked, or NULL if the handle is invalid. */
static Proto *lock_proto(uint32_t h)
{
    Proto *p = h >= 1 && h <= MAX_PROTO ? &tbl[h - 1] : NULL;
    int ready = 0;
    if (p) {
        pthread_mutex_lock(&tblMx);
        ready = p->mxInit;          /* set once, under tblMx; the mutex is never destroyed */
        pthread_mutex_unlock(&tblMx);
    }
    if (!ready)
        return NULL;
    pthread_mutex_lock(&p->mx);
    if (p->used)
        return p;
    pthread_mutex_unlock(&p->mx);
    return NULL;
}

/* Reads exactly n bytes before the deadline: OK, E_TIMEOUT or E_IO. */
static int rd(int fd, uint8_t *b, int n, int64_t deadline)
{
    while (n > 0) {
        int64_t left = deadline - now_ms();
        struct pollfd pf = { fd, POLLIN, 0 };
        ssize_t r;
        if (left <= 0)
            return E_TIMEOUT;
        r = poll(&pf, 1, (int)left);
        if (r < 0 && errno == EINTR)
            continue;
        if (r <= 0)
            return r < 0 ? E_IO : E_TIMEOUT;
        if (!(pf.revents & POLLIN))
            return E_IO;                /* hang-up, error or invalid descriptor */
        r = read(fd, b, (size_t)n);
        if (r < 0 && (errno == EINTR || errno == EAGAIN))
            continue;
        if (r <= 0)
            return E_IO;                /* error, or end of file although readable */
        b += r;
        n -= (int)r;
    }
    return OK;
}

/*
 * One request/reply exchange.  req holds address, function code and payload (reqLen bytes)
 * with room for the CRC.  The reply carries dlen data bytes after address and function code
 * (K_RAW), dlen bytes that must echo request bytes 2.. (K_ECHO), or a byte count that must
 * equal dlen followed by the data (K_COUNT).  rsp receives the whole frame, *got the number
 * of bytes after address and function code (without CRC).
 */
static int xact_once(Proto *p, uint8_t *req, int reqLen, uint8_t *rsp, int dlen, int kind,
                     int *got)
{
    int want = dlen, len = 2, hdrOk = -1, r = OK, n;
    int64_t deadline, wait = p->lastEnd + p->pollDelay - now_ms();
    uint16_t crc = crc16(req, reqLen);

    if (wait > 0)
        sleep_ms(wait);
    req[reqLen] = (uint8_t)(crc & 0xFF);
    req[reqLen + 1] = (uint8_t)(crc >> 8);
    tcflush(p->fd, TCIFLUSH);
    for (n = 0; n < reqLen + 2;) {
        ssize_t w = write(p->fd, req + n, (size_t)(reqLen + 2 - n));
        if (w < 0 && errno == EINTR)
            continue;
        if (w <= 0)
            return E_IO;
        n += (int)w;
    }
    *got = 0;
    if (req[0] == 0)
        return OK;                      /* broadcast: no reply */

    /* The timeout counts from the end of the request and the reply's time on the wire. */
    deadline = now_ms() + p->timeout
             + (int64_t)p->charUs * (reqLen + 2 + (kind == K_COUNT ? 3 : 2) + dlen + 2) / 1000;
    if ((r = rd(p->fd, rsp, 2, deadline)) == OK) {
        hdrOk = rsp[0] == req[0] && (rsp[1] & 0x7F) == req[1];
        if (rsp[1] & 0x80)
            dlen = 1;                   /* exception reply: one exception code byte */
        else if (kind == K_COUNT && (r = rd(p->fd, rsp + 2, 1, deadline)) == OK) {
            len = 3;
            dlen = rsp[2];
        }
        if (r == OK)
            r = rd(p->fd, rsp + len, dlen + 2, deadline);
    }
    if (r != OK)    /* a reply that went wrong from its header on is invalid, not late */
        return (r == E_TIMEOUT && hdrOk == 0) ? E_REPLY : r;
    len += dlen + 2;
    if (crc16(rsp, len) != 0)           /* CRC over data and CRC leaves zero */
        return E_CRC;
    if (!hdrOk)
        return E_REPLY;
    if (rsp[1] & 0x80)
        return E_EXC + rsp[2];
    if ((kind == K_COUNT && dlen != want) || (kind == K_ECHO && memcmp(rsp + 2, req + 2, 4)))
        return E_REPLY;
    *got = len - 4;
    return OK;
}

/* One caller-requested transaction with resends; updates the counters. */
static int transact(Proto *p, uint8_t *req, int reqLen, uint8_t *rsp, int dlen, int kind,
                    int *got)
{
    int r = E_STATE;
    p->total++;
    for (int i = 0; i <= p->retryCnt; i++) {
        r = xact_once(p, req, reqLen, rsp, dlen, kind, got);
        p->lastEnd = now_ms();
        if (r == OK) {
            p->success++;
            break;
        }
    }
    return r;
}

/* Runs one transaction on an open handle; a bad handle or closed port wins over bad args. */
static int call(uint32_t h, int argsOk, uint8_t *req, int reqLen, uint8_t *rsp, int dlen,
                int kind, int *got)
{
    Proto *p = lock_proto(h);
    int r = E_STATE;
    *got = 0;
    if (!p)
        return r;
    if (p->fd >= 0)
        r = argsOk ? transact(p, req, reqLen, rsp, dlen, kind, got) : E_ARG;
    pthread_mutex_unlock(&p->mx);
    return r;
}

/* Bad slave address or register range (references count from one). */
static int bad_regs(int slave, int minSlave, int ref, int cnt, int maxCnt)
{
    return slave < minSlave || slave > 255 || cnt < 1 || cnt > maxCnt
        || ref < 1 || ref - 1 + cnt > 65536;
}

static void put16(uint8_t *b, int v)
{
    b[0] = (uint8_t)((v >> 8) & 0xFF);
    b[1] = (uint8_t)(v & 0xFF);
}

uint32_t mbusMaster_createRtuProtocol(void)
{
    uint32_t h = 0;
    pthread_mutex_lock(&tblMx);
    for (int i = 0; i < MAX_PROTO && !h; i++) {
        Proto *p = &tbl[i];
        if (!p->mxInit) {
            pthread_mutex_init(&p->mx, NULL);
            p->mxInit = 1;
        }
        pthread_mutex_lock(&p->mx);
        if (!p->used) {
            p->fd = -1;
            p->timeout = 30000;             /* header comment: "Min 1, default 30s" */
            p->pollDelay = p->retryCnt = 0; /* "Min 0, default 0"; no resends by default */
            p->total = p->success = 0;
            p->charUs = 1000;
            p->lastEnd = 0;
            p->used = 1;
            h = (uint32_t)i + 1;
        }
        pthread_mutex_unlock(&p->mx);
    }
    pthread_mutex_unlock(&tblMx);
    return h;
}

void mbusMaster_destroyProtocol(uint32_t h)
{
    Proto *p;
    if (h == 0 || h > MAX_PROTO)
        return;
    p = &tbl[h - 1];
    pthread_mutex_lock(&tblMx);
    if (p->mxInit) {
        pthread_mutex_lock(&p->mx);
        if (p->used && p->fd >= 0)
            close(p->fd);
        p->fd = -1;
        p->used = 0;
        pthread_mutex_unlock(&p->mx);
    }
    pthread_mutex_unlock(&tblMx);
}

static speed_t baud_code(int baud)
{
    static const struct { int baud; speed_t code; } tab[] = {
        { 1200, B1200 }, { 2400, B2400 }, { 4800, B4800 }, { 9600, B9600 }, { 19200, B19200 },
#ifdef B28800
        { 28800, B28800 },
#endif
        { 38400, B38400 }, { 57600, B57600 }, { 115200, B115200 }, { 230400, B230400 },
#ifdef B460800
        { 460800, B460800 },
#endif
#ifdef B921600
        { 921600, B921600 },
#endif
    };
    for (size_t i = 0; i < sizeof tab / sizeof tab[0]; i++)
        if (tab[i].baud == baud)
            return tab[i].code;
    return B0;                                      /* none: set_other_baud sets the rate */
}

/* Linux's struct termios2 (asm-generic/termbits.h, whose header clashes with <termios.h>). */
struct termios2 {
    tcflag_t c_iflag, c_oflag, c_cflag, c_lflag;
    cc_t c_line;
    cc_t c_cc[19];
    speed_t c_ispeed, c_ospeed;
};
#define BOTHER 0010000

/* A rate without a B constant (28800): given in c_ospeed, input at the output rate. */
static int set_other_baud(int fd, int baud)
{
    struct termios2 t2;

    if (ioctl(fd, TCGETS2, &t2) != 0)
        return -1;
    t2.c_cflag = (t2.c_cflag & ~(tcflag_t)(CBAUD | CIBAUD)) | BOTHER;
    t2.c_ispeed = t2.c_ospeed = (speed_t)baud;
    return ioctl(fd, TCSETS2, &t2);
}

int mbusMaster_openSerialProtocol(uint32_t h, const char *portName, int baudRate, int dataBits,
                                  int stopBits, int parity)
{
    struct termios tio;
    Proto *p;
    int fd, r = E_OPEN;

    if (!portName || !(p = lock_proto(h)))
        return E_ARG;
    if (p->fd >= 0 || baudRate <= 0 || (dataBits != 7 && dataBits != 8)
        || (stopBits != 1 && stopBits != 2) || parity < 0 || parity > 2) {
        r = p->fd >= 0 ? E_ALREADY : E_ARG;
        pthread_mutex_unlock(&p->mx);
        return r;
    }
    /* O_NONBLOCK only so that open does not wait for carrier; cleared below. */
    fd = open(portName, O_RDWR | O_NOCTTY | O_NONBLOCK);
    if (fd >= 0 && tcgetattr(fd, &tio) == 0) {
        speed_t sp = baud_code(baudRate);
        cfmakeraw(&tio);
        tio.c_cflag &= ~(tcflag_t)(CSIZE | CSTOPB | PARENB | PARODD);
#ifdef CRTSCTS
        tio.c_cflag &= ~(tcflag_t)CRTSCTS;
#endif
        tio.c_cflag |= CLOCAL | CREAD | (dataBits == 7 ? CS7 : CS8)
                     | (stopBits == 2 ? CSTOPB : 0) | (parity ? PARENB : 0)
                     | (parity == 1 ? PARODD : 0);
        tio.c_cc[VMIN] = 0;
        tio.c_cc[VTIME] = 0;
        if (sp != B0) {
            cfsetispeed(&tio, sp);
            cfsetospeed(&tio, sp);
        }
        if (tcsetattr(fd, TCSANOW, &tio) == 0 && (sp != B0 || set_other_baud(fd, baudRate) == 0)
            && fcntl(fd, F_SETFL, 0) == 0) {
            tcflush(fd, TCIOFLUSH);
            p->fd = fd;
            p->charUs = (int)((1 + dataBits + (parity ? 1 : 0) + stopBits) * 1000000LL / baudRate);
            p->lastEnd = 0;
            r = OK;
        }
    }
    if (r != OK && fd >= 0)
        close(fd);
    pthread_mutex_unlock(&p->mx);
    return r;
}

void mbusMaster_closeProtocol(uint32_t h)
{
    Proto *p = lock_proto(h);
    if (!p)
        return;
    if (p->fd >= 0)
        close(p->fd);
    p->fd = -1;
    pthread_mutex_unlock(&p->mx);
}

int mbusMaster_readInputRegisters(uint32_t h, int slaveAddr, int startRef, int16_t *regArr,
                                  int refCnt)
{
    uint8_t req[FRAME_MAX], rsp[FRAME_MAX];
    int r, got, ok = regArr && !bad_regs(slaveAddr, 1, startRef, refCnt, 125);
    if (ok) {
        req[0] = (uint8_t)slaveAddr;
        req[1] = 4;
        put16(req + 2, startRef - 1);
        put16(req + 4, refCnt);
    }
    r = call(h, ok, req, 6, rsp, ok ? 2 * refCnt : 0, K_COUNT, &got);
    for (int i = 0; r == OK && i < refCnt; i++)
        regArr[i] = (int16_t)(uint16_t)(rsp[3 + 2 * i] << 8 | rsp[4 + 2 * i]);
    return r;
}

int mbusMaster_writeSingleRegister(uint32_t h, int slaveAddr, int regAddr, int16_t regVal)
{
    uint8_t req[FRAME_MAX], rsp[FRAME_MAX];
    int got, ok = !bad_regs(slaveAddr, 0, regAddr, 1, 1);
    if (ok) {
        req[0] = (uint8_t)slaveAddr;
        req[1] = 6;
        put16(req + 2, regAddr - 1);
        put16(req + 4, (uint16_t)regVal);
    }
    return call(h, ok, req, 6, rsp, 4, K_ECHO, &got);
}

int mbusMaster_writeMultipleRegisters(uint32_t h, int slaveAddr, int startRef, int16_t *regArr,
                                      int refCnt)
{
    uint8_t req[FRAME_MAX], rsp[FRAME_MAX];
    int got, ok = regArr && !bad_regs(slaveAddr, 0, startRef, refCnt, 123);
    if (ok) {
        req[0] = (uint8_t)slaveAddr;
        req[1] = 16;
        put16(req + 2, startRef - 1);
        put16(req + 4, refCnt);
        req[6] = (uint8_t)(2 * refCnt);
        for (int i = 0; i < refCnt; i++)
            put16(req + 7 + 2 * i, (uint16_t)regArr[i]);
    }
    return call(h, ok, req, ok ? 7 + 2 * refCnt : 0, rsp, 4, K_ECHO, &got);
}

/* Sends [addr][fc][request][crc]; the reply must be [addr][fc][*responseLen bytes][crc]. */
int mbusMaster_customFunction(uint32_t h, int slaveAddr, int functionCode, uint8_t *requestData,
                              int requestLen, uint8_t *responseData, int *responseLen)
{
    uint8_t req[FRAME_MAX], rsp[FRAME_MAX];
    int r, got, ok = responseLen && *responseLen >= 0 && *responseLen <= 252
        && (!*responseLen || responseData) && requestLen >= 0 && requestLen <= 252
        && (!requestLen || requestData) && slaveAddr >= 0 && slaveAddr <= 255
        && functionCode >= 1 && functionCode <= 127;
    if (ok) {
        req[0] = (uint8_t)slaveAddr;
        req[1] = (uint8_t)functionCode;
        if (requestLen)
            memcpy(req + 2, requestData, (size_t)requestLen);
    }
    r = call(h, ok, req, ok ? 2 + requestLen : 0, rsp, ok ? *responseLen : 0, K_RAW, &got);
    if (r == OK && got)
        memcpy(responseData, rsp + 2, (size_t)got);
    if (ok)
        *responseLen = got;
    return r;
}

static int set_int(uint32_t h, size_t off, int v, int lo, int hi)
{
    Proto *p;
    if (v < lo || v > hi || !(p = lock_proto(h)))
        return E_ARG;
    *(int *)((char *)p + off) = v;
    pthread_mutex_unlock(&p->mx);
    return OK;
}

int mbusMaster_setTimeout(uint32_t h, int ms)
{ return set_int(h, offsetof(Proto, timeout), ms, 1, 3600000); }
int mbusMaster_setPollDelay(uint32_t h, int ms)
{ return set_int(h, offsetof(Proto, pollDelay), ms, 0, 3600000); }
int mbusMaster_setRetryCnt(uint32_t h, int n)
{ return set_int(h, offsetof(Proto, retryCnt), n, 0, 100); }

/* Reads a counter and optionally resets it; 0 for a bad handle. */
static int counter(uint32_t h, size_t off, int reset)
{
    int v = 0;
    Proto *p = lock_proto(h);
    if (p) {
        v = *(int *)((char *)p + off);
        if (reset)
            *(int *)((char *)p + off) = 0;
        pthread_mutex_unlock(&p->mx);
    }
    return v;
}

int mbusMaster_getTotalCounter(uint32_t h) { return counter(h, offsetof(Proto, total), 0); }
void mbusMaster_resetTotalCounter(uint32_t h) { counter(h, offsetof(Proto, total), 1); }
int mbusMaster_getSuccessCounter(uint32_t h) { return counter(h, offsetof(Proto, success), 0); }
void mbusMaster_resetSuccessCounter(uint32_t h) { counter(h, offsetof(Proto, success), 1); }

/* Static NUL-terminated UTF-16 texts, read on the C# side with Marshal.PtrToStringUni. */
const uint16_t *mbusMaster_getErrorText(int errCode)
{
    static const struct { int code; const char16_t *text; } tab[] = {
        { OK, u"Operation was successful" },
        { E_ARG, u"Illegal argument error" },
        { E_STATE, u"Illegal state error (port not open or invalid handle)" },
        { E_IO, u"I/O error" },
        { E_OPEN, u"Port or socket open error" },
        { E_ALREADY, u"Port is already open" },
        { E_CRC, u"Checksum error" },
        { E_FRAME, u"Invalid frame error" },
        { E_REPLY, u"Invalid reply error" },
        { E_TIMEOUT, u"Reply time-out" },
        { E_EXC, u"Modbus exception response" },
        { E_EXC + 1, u"Illegal Function exception response" },
        { E_EXC + 2, u"Illegal Data Address exception response" },
        { E_EXC + 3, u"Illegal Data Value exception response" },
        { E_EXC + 4, u"Slave Device Failure exception response" },
        { E_EXC + 10, u"Gateway Path Unavailable exception response" },
        { E_EXC + 11, u"Gateway Target Device Failed exception response" },
    };
    for (size_t i = 0; i < sizeof tab / sizeof tab[0]; i++)
        if (tab[i].code == errCode)
            return (const uint16_t *)tab[i].text;
    if (errCode > E_EXC && errCode < E_EXC + 256)   /* other exception codes */
        return mbusMaster_getErrorText(E_EXC);
    return (const uint16_t *)u"Unknown error";
}
