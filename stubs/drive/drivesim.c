/*
 * drivesim.c - a plain stand-in for a drive, simulated, for trying MyDrive without hardware.
 *
 * It answers Modbus RTU as slave 1 on a pseudo-terminal, keeps the state the program reads
 * back and moves its axes in simulated time (CLOCK_MONOTONIC). Nothing is kept across runs.
 *
 *   K family (SVR_K111 SVR_K112 SVR_K221 STP_K111 STP_K112 STP_K221; *_K221 have 2 axes,
 *   SVR_* closed loop, STP_* open loop): identification in input registers 5..6, keep-alive
 *   write to register 1, custom functions 65 (bus / MSC control, current gains), 100/101
 *   (SDO read/write of a small CiA 402 object dictionary, per-axis objects every 800h),
 *   102 (scope segments, object 400Ah).
 *   M family (SVR_M111 SVR_M112, 1 axis, closed loop): identification in input registers
 *   1..3, TMCL command words written to holding register 1, replies read from input
 *   registers 5.. (3 registers per command).
 *
 * Usage: drivesim MODEL LINK
 *   Opens a pty, makes LINK a symbolic link to its slave side (use LINK as the port name in
 *   MyDrive), prints "drivesim MODEL ready on LINK -> /dev/pts/N" and answers until SIGINT or
 *   SIGTERM, then removes LINK. Unknown MODEL: usage message, exit status 2.
 *
 * Build: make -C stubs drive/drivesim
 */
#define _DEFAULT_SOURCE
#define _XOPEN_SOURCE 600
#include <errno.h>
#include <fcntl.h>
#include <math.h>
#include <poll.h>
#include <signal.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>

#define MAXAX 2
#define LAG 0.0005      /* closed-loop tracking lag in seconds: following error = velocity * LAG */
#define GAP_MS 4        /* silence that ends a request frame */

static volatile sig_atomic_t quit;
static int fam_k, naxes, closed, model_no;

static double now_s(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec * 1e-9;
}

static uint16_t crc16(const uint8_t *p, int n)
{
    uint16_t c = 0xFFFF;
    while (n--) {
        c ^= *p++;
        for (int i = 0; i < 8; i++)
            c = (c & 1) ? (c >> 1) ^ 0xA001 : c >> 1;
    }
    return c;
}

static uint32_t le32(const uint8_t *p) { return p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24; }
static void put_le(uint8_t *p, uint32_t v, int n) { while (n--) { *p++ = v & 0xFF; v >>= 8; } }
static uint16_t be16(const uint8_t *p) { return p[0] << 8 | p[1]; }
static void put_be16(uint8_t *p, uint16_t v) { p[0] = v >> 8; p[1] = v & 0xFF; }

/* ===================== motion profile (both families) ===================== */

/* Trapezoid from p0 to target: accelerate with a, cruise at vp, decelerate with d. */
typedef struct {
    int moving;
    double pos, vel, tlast, tidle;     /* demand position / velocity, last update, stop time */
    double t0, p0, target, dir, D, vp, a, d, ta, tc, T;
} Motion;

static void mv_stop(Motion *m) { if (m->moving) m->tidle = m->tlast; m->moving = 0; m->vel = 0; }

static void mv_start(Motion *m, double target, double v, double a, double d, double t)
{
    double D = fabs(target - m->pos), td;
    mv_stop(m);
    if (D == 0 || v <= 0) return;
    if (a <= 0) a = 1e12;           /* no ramp given: (almost) constant velocity */
    if (d <= 0) d = 1e12;
    m->t0 = t; m->p0 = m->pos; m->target = target; m->D = D; m->a = a; m->d = d;
    m->dir = target > m->pos ? 1 : -1;
    m->vp = v;
    if (v * v / (2 * a) + v * v / (2 * d) > D) m->vp = sqrt(2 * D * a * d / (a + d));
    m->ta = m->vp / a;
    td = m->vp / d;
    m->tc = (D - m->vp * m->ta / 2 - m->vp * td / 2) / m->vp;
    if (m->tc < 0) m->tc = 0;
    m->T = m->ta + m->tc + td;
    m->moving = 1;
    m->tlast = t;
}

static void mv_update(Motion *m, double t)
{
    double tau, s, v, r;
    if (t < m->tlast) return;
    m->tlast = t;
    if (!m->moving) return;
    tau = t - m->t0;
    if (tau >= m->T) {              /* finish exactly on target */
        m->pos = m->target; m->vel = 0; m->moving = 0; m->tidle = m->t0 + m->T;
        return;
    }
    if (tau < m->ta) { s = 0.5 * m->a * tau * tau; v = m->a * tau; }
    else if (tau < m->ta + m->tc) { s = 0.5 * m->vp * m->ta + m->vp * (tau - m->ta); v = m->vp; }
    else { r = m->T - tau; s = m->D - 0.5 * m->d * r * r; v = m->d * r; }
    m->pos = m->p0 + m->dir * s;
    m->vel = m->dir * v;
}

/* ===================== K family: CiA 402 over custom functions ===================== */

enum { RO = 1, SH = 2, PAR = 4 };   /* read-only, shared (no axis offset), saved parameter */
typedef struct { uint16_t idx; uint8_t sub, size, fl; int32_t def; } Obj;
static const Obj od[] = {
    {0x1010, 1, 4, SH, 1}, {0x1011, 1, 4, SH, 1},             /* read 1: save/restore on command */
    {0x1018, 1, 4, SH | RO, 0x00000539}, {0x1018, 2, 4, SH | RO, 0},
    {0x1018, 3, 4, SH | RO, 0x40330213}, {0x1018, 4, 4, SH | RO, 0},
    {0x4007, 0, 1, SH | RO, 0x12},
    {0x400A, 1, 1, SH, 0}, {0x400A, 2, 1, SH | RO, 0}, {0x400A, 3, 1, SH, 0},
    {0x400A, 4, 1, SH, 0}, {0x400A, 5, 1, SH, 0}, {0x400A, 6, 1, SH, 0}, {0x400A, 7, 1, SH, 1},
    {0x400A, 8, 1, SH, 0}, {0x400A, 9, 1, SH, 0}, {0x400A, 10, 4, SH, 0},
    {0x2005, 0, 1, PAR, 100}, {0x2008, 0, 2, RO, 0}, {0x200A, 0, 1, PAR, 0}, {0x2010, 0, 1, RO, 0},
    {0x2014, 0, 4, PAR, 1000},
    {0x2030, 1, 1, PAR, 255}, {0x2030, 2, 1, PAR, 51}, {0x2031, 1, 1, PAR, 10}, {0x2031, 2, 1, PAR, 16},
    {0x2032, 0, 4, PAR, 65536}, {0x2033, 1, 4, PAR, 5000}, {0x2033, 2, 4, PAR, 5000},
    {0x2034, 0, 1, RO, 0},
    {0x2040, 1, 1, PAR, 128}, {0x2040, 2, 1, PAR, 64}, {0x2041, 0, 1, PAR, 16}, {0x2044, 0, 1, RO, 0},
    {0x2045, 0, 2, PAR, 1000},
    {0x603F, 0, 2, RO, 0}, {0x6040, 0, 2, 0, 0}, {0x6041, 0, 2, RO, 0x0250},
    {0x6060, 0, 1, 0, 1}, {0x6061, 0, 1, RO, 1},
    {0x6062, 0, 4, RO, 0}, {0x6063, 0, 4, RO, 0}, {0x6064, 0, 4, RO, 0}, {0x6067, 0, 4, PAR, 50},
    {0x606C, 0, 4, RO, 0}, {0x607A, 0, 4, 0, 0}, {0x607C, 0, 4, PAR, 0},
    {0x607D, 1, 4, PAR, -2000000000}, {0x607D, 2, 4, PAR, 2000000000}, {0x607E, 0, 1, PAR, 0},
    {0x6081, 0, 4, PAR, 10000}, {0x6082, 0, 4, PAR, 0}, {0x6083, 0, 4, PAR, 50000}, {0x6084, 0, 4, PAR, 50000},
    {0x608F, 1, 4, PAR, 4000}, {0x608F, 2, 4, PAR, 1}, {0x6091, 1, 4, PAR, 1}, {0x6091, 2, 4, PAR, 1},
    {0x6092, 1, 4, PAR, 4000}, {0x6092, 2, 4, PAR, 1},
    {0x6098, 0, 1, PAR, 35}, {0x6099, 1, 4, PAR, 1000}, {0x6099, 2, 4, PAR, 1000},
    {0x609A, 0, 4, PAR, 10000}, {0x60EF, 0, 4, PAR, 3200},
    {0x60F4, 0, 4, RO, 0}, {0x60FC, 0, 4, RO, 0}, {0x60FD, 0, 4, RO, 0},
};
#define NOBJ ((int)(sizeof od / sizeof od[0]))
static uint32_t cur[MAXAX][NOBJ], sav[MAXAX][NOBJ];

enum { SOD, RTSO, SO, OE, FLT };    /* switch on disabled, ready, switched on, enabled, fault */
typedef struct { Motion m; int st, homed; uint16_t cw, err; } KAx;
static KAx kx[MAXAX];
static uint32_t bus_mode, msc_state;
static uint16_t k_hreg[8];
static struct { int32_t rec[2][1024]; int n, have_prev; int32_t prev; double next; } sc;

/* Value slot of object idx:sub of axis a (idx without the axis offset). */
static uint32_t *K(int a, uint16_t idx, uint8_t sub)
{
    static uint32_t dummy;
    for (int i = 0; i < NOBJ; i++)
        if (od[i].idx == idx && od[i].sub == sub) return &cur[(od[i].fl & SH) ? 0 : a][i];
    return &dummy;
}

/* Object number for a wire index (axis offset included); -1 with SDO status 5 or 6. */
static int k_find(uint16_t idx, uint8_t sub, int *ax, uint8_t *st)
{
    int seen = 0;
    for (int i = 0; i < NOBJ; i++) {
        int a = 0;
        if (od[i].fl & SH) { if (idx != od[i].idx) continue; }
        else {
            if (idx < od[i].idx || (idx - od[i].idx) % 0x800) continue;
            if ((a = (idx - od[i].idx) / 0x800) >= naxes) continue;
        }
        seen = 1;
        if (od[i].sub == sub) { *ax = a; return i; }
    }
    *st = seen ? 6 : 5;
    return -1;
}

static uint32_t k_def(int i)
{
    static const uint32_t product[6] = {0x00010111, 0x00010112, 0x00010221, 0x00020111, 0x00020112, 0x00020221};
    if (od[i].idx == 0x1018 && od[i].sub == 2) return product[model_no];
    if (od[i].idx == 0x1018 && od[i].sub == 4) return 0x20240001 + model_no;
    if (od[i].idx == 0x6092 && od[i].sub == 1 && !closed) return 3200;   /* feed = motor resolution */
    return (uint32_t)od[i].def;
}

static uint16_t k_statusword(int a)
{
    static const uint16_t base[] = {0x0250, 0x0231, 0x0233, 0x0237, 0x0218};
    KAx *x = &kx[a];
    uint16_t sw = base[x->st];
    int8_t mode = (int8_t)*K(a, 0x6061, 0);
    if (x->st == OE) {
        if (!x->m.moving) sw |= 0x0400;                             /* target reached */
        if (mode == 6 && x->homed) sw |= 0x1000;                    /* homing attained */
        if (mode == 1 && (x->cw & 0x10)) sw |= 0x1000;              /* set-point acknowledge */
    }
    return sw;
}

/* Bring the read-back objects of axis a in line with its simulated state at time t. */
static void k_refresh(int a, double t)
{
    KAx *x = &kx[a];
    Motion *m = &x->m;
    int32_t ferr = closed && m->moving ? (int32_t)lround(m->vel * LAG) : 0;
    int32_t dp = (int32_t)lround(m->pos);
    int en = x->st == OE;
    *K(a, 0x6062, 0) = *K(a, 0x60FC, 0) = (uint32_t)dp;
    *K(a, 0x6064, 0) = *K(a, 0x6063, 0) = (uint32_t)(dp - ferr);
    *K(a, 0x606C, 0) = (uint32_t)(int32_t)lround(m->vel);
    *K(a, 0x60F4, 0) = (uint32_t)ferr;
    *K(a, 0x6041, 0) = k_statusword(a);
    *K(a, 0x603F, 0) = x->err;
    *K(a, 0x2010, 0) = m->moving;
    *K(a, 0x2034, 0) = !en ? 0 : m->moving ? *K(a, 0x2030, 1) : *K(a, 0x2030, 2);
    *K(a, 0x2044, 0) = !en ? 0 : (m->moving || t - m->tidle < *K(a, 0x2045, 0) / 1000.0)
                                 ? *K(a, 0x2040, 1) : *K(a, 0x2040, 2);
    *K(a, 0x60FD, 0) = en && !m->moving ? 1u << 20 : 0;            /* INP */
}

static void k_axes(double t)
{
    for (int a = 0; a < naxes; a++) {
        KAx *x = &kx[a];
        uint32_t maxdev = *K(a, 0x2014, 0);
        mv_update(&x->m, t);
        if (closed && x->st == OE && x->m.moving && maxdev && fabs(x->m.vel * LAG) > maxdev) {
            mv_stop(&x->m);                     /* following error too large */
            x->st = FLT; x->err = 0x8611;
        }
        k_refresh(a, t);
    }
}

static int32_t k_channel(int c)
{
    static const uint16_t src[6] = {0x6062, 0x6064, 0x606C, 0x60F4, 0x2034, 0x60FD};
    uint32_t a = *K(0, 0x400A, 4 + 2 * c), type = *K(0, 0x400A, 5 + 2 * c);
    if (a >= (uint32_t)naxes || type > 5) return 0;
    if (type == 4 && !closed) return (int32_t)*K(a, 0x2044, 0);
    return (int32_t)*K(a, src[type], 0);
}

/* Step the simulation to t; the scope samples at its own period in simulated time. */
static void k_advance(double t)
{
    uint32_t *st = K(0, 0x400A, 2);
    while ((*st == 1 || *st == 2) && sc.next <= t) {
        int32_t v0, v1, v, cmp = (int32_t)*K(0, 0x400A, 10);
        k_axes(sc.next);
        v0 = k_channel(0); v1 = k_channel(1);
        if (*st == 1) {
            v = *K(0, 0x400A, 8) == 1 ? v0 : v1;
            if (sc.have_prev && (*K(0, 0x400A, 9) == 0 ? sc.prev < cmp && cmp <= v
                                                       : sc.prev > cmp && cmp >= v))
                *st = 2;
            sc.prev = v; sc.have_prev = 1;
        }
        if (*st == 2) {
            sc.rec[0][sc.n] = v0; sc.rec[1][sc.n] = v1;
            if (++sc.n >= 1024) *st = 3;
        }
        sc.next += (*K(0, 0x400A, 3) + 1) / 1000.0;
    }
    k_axes(t);
}

static void k_disable_all(void)
{
    for (int a = 0; a < naxes; a++) {
        mv_stop(&kx[a].m);
        if (kx[a].st != FLT) kx[a].st = SOD;
    }
}

/* Control word written to axis a: CiA 402 state machine, halt, new set-point, homing. */
static void k_controlword(int a, uint16_t v, double t)
{
    KAx *x = &kx[a];
    uint16_t old = x->cw;
    int was = x->st;
    int8_t mode = (int8_t)*K(a, 0x6061, 0);
    x->cw = v;
    if ((v & 0x80) && !(old & 0x80)) { x->st = SOD; x->err = 0; }   /* fault reset */
    else if (x->st != FLT && !(v & 0x80)) {
        if (!(v & 2) || (v & 6) == 2) x->st = SOD;                  /* disable voltage, quick stop */
        else if ((v & 7) == 6) x->st = RTSO;                        /* shutdown */
        else if ((v & 15) == 7) { if (x->st == RTSO || x->st == OE) x->st = SO; }
        else if ((v & 15) == 15) { if (x->st == SO || x->st == OE) x->st = OE; }
    }
    if (x->st != OE) { mv_stop(&x->m); return; }
    if (v & 0x100) { mv_stop(&x->m); return; }                      /* halt: stop where it is */
    if (was != OE || !(v & 0x10) || (old & 0x10)) return;          /* no rising edge of bit 4 */
    if (mode == 1) {
        double target = (int32_t)*K(a, 0x607A, 0);
        int32_t lo = (int32_t)*K(a, 0x607D, 1), hi = (int32_t)*K(a, 0x607D, 2);
        if (v & 0x40) target += lround(x->m.pos);                   /* relative */
        if (lo < hi) target = target < lo ? lo : target > hi ? hi : target;
        mv_start(&x->m, target, *K(a, 0x6081, 0), *K(a, 0x6083, 0), *K(a, 0x6084, 0), t);
    } else if (mode == 6) {
        /* No switches are simulated: every method homes on the current position (like 35). */
        mv_stop(&x->m);
        x->m.pos = (int32_t)*K(a, 0x607C, 0);
        x->homed = 1;
    }
}

static void k_scope_command(uint32_t v, double t)
{
    uint32_t *st = K(0, 0x400A, 2);
    if (!v) { *st = 0; return; }
    sc.n = 0; sc.have_prev = 0; sc.next = t;
    memset(sc.rec, 0, sizeof sc.rec);
    *st = *K(0, 0x400A, 8) == 0 ? 2 : 1;
}

/* SDO write of a writable object: check, store, side effects. Returns the SDO status. */
static uint8_t k_write(int a, int i, uint32_t v, double t)
{
    uint16_t idx = od[i].idx;
    uint8_t sub = od[i].sub;
    int b;
    if (od[i].size < 4) v &= (1u << 8 * od[i].size) - 1;
    if (idx == 0x1010 || idx == 0x1011) {                       /* commands, not stored */
        for (b = 0; b < naxes; b++)
            for (int j = 0; j < NOBJ; j++) {
                if (!(od[j].fl & PAR)) continue;
                if (idx == 0x1010 && v == 0x65766173) sav[b][j] = cur[b][j];
                if (idx == 0x1011 && v == 0x64616F6C) sav[b][j] = cur[b][j] = k_def(j);
            }
        return 0;
    }
    if (((idx == 0x2031 || idx == 0x2041) && v > 31) || (idx == 0x400A && sub == 3 && v > 9)
        || (idx == 0x400A && (sub == 5 || sub == 7) && v > 5)
        || (idx == 0x6060 && v != 0 && v != 1 && v != 6 && v != 8))
        return 2;                                               /* invalid parameter */
    cur[(od[i].fl & SH) ? 0 : a][i] = v;
    if (idx == 0x6040) k_controlword(a, (uint16_t)v, t);
    else if (idx == 0x6060) { *K(a, 0x6061, 0) = v; kx[a].homed = 0; }
    else if (idx == 0x607A && kx[a].st == OE && *K(a, 0x6061, 0) == 8) {
        mv_stop(&kx[a].m);                                      /* cyclic sync position: follow */
        kx[a].m.pos = (int32_t)v;
    } else if (idx == 0x400A && sub == 1) k_scope_command(v, t);
    k_refresh(a, t);
    return 0;
}

static void k_init(void)
{
    for (int a = 0; a < MAXAX; a++) {
        for (int i = 0; i < NOBJ; i++) cur[a][i] = sav[a][i] = k_def(i);
        memset(&kx[a], 0, sizeof kx[a]);
        kx[a].st = SOD;
        kx[a].m.tidle = -1e9;
    }
}

/* Function 65: opcode, index, value LE -> opcode, status, value LE. */
static int k_fc65(const uint8_t *q, int ql, uint8_t *r)
{
    uint8_t op = q[0], ix = q[1], st = 0;
    uint32_t v = le32(q + 2), rv = 0;
    if (ql != 6) return -3;
    switch (op) {
    case 1: bus_mode = rv = v; break;
    case 2: rv = bus_mode; break;
    case 3: msc_state = 0; k_disable_all(); break;
    case 4:                                               /* SAFEOP and OP not from INIT */
        if ((v == 2 || v == 4) && msc_state == 0) st = 2;
        else if (v == 0 || v == 1 || v == 2 || v == 4 || v == 8) {
            msc_state = rv = v;
            if (v == 0) k_disable_all();
        } else st = 2;
        break;
    case 5: rv = msc_state; break;
    case 6: case 7: case 8:
        if (ix >= naxes || v > 31) { st = 2; break; }
        *K(ix, op == 8 ? 0x2041 : 0x2031, op == 6 ? 1 : op == 7 ? 2 : 0) = rv = v;
        break;
    default: st = 2;
    }
    r[0] = op; r[1] = st;
    put_le(r + 2, rv, 4);
    return 6;
}

/* Function 100: index, sub, size -> status, length, index, sub, data (always size bytes). */
static int k_fc100(const uint8_t *q, int ql, uint8_t *r)
{
    uint16_t idx = q[0] | q[1] << 8, sub = q[2] | q[3] << 8;
    uint8_t size = q[4], st = 0, n = 0;
    int a = 0, i;
    if (ql != 5 || size > 246) return -3;
    memset(r, 0, 6 + size);
    if ((i = k_find(idx, (uint8_t)sub, &a, &st)) >= 0 && sub < 256) {
        n = size < od[i].size ? size : od[i].size;
        put_le(r + 6, cur[a][i], n);
    } else if (i >= 0) st = 6;
    r[0] = st; r[1] = n;
    put_le(r + 2, idx, 2); put_le(r + 4, sub, 2);
    return 6 + size;
}

/* Function 101: index, sub, size, data -> status, index, sub. */
static int k_fc101(const uint8_t *q, int ql, uint8_t *r, double t)
{
    uint16_t idx = q[0] | q[1] << 8, sub = q[2] | q[3] << 8;
    uint8_t st = 0, tmp[4] = {0};
    int a = 0, i;
    if (ql < 5 || ql != 5 + q[4]) return -3;
    memcpy(tmp, q + 5, q[4] < 4 ? q[4] : 4);
    if ((i = k_find(idx, (uint8_t)sub, &a, &st)) < 0 || sub > 255) { if (i >= 0) st = 6; }
    else if (od[i].fl & RO) st = 9;
    else st = k_write(a, i, le32(tmp), t);
    r[0] = st;
    put_le(r + 1, idx, 2); put_le(r + 3, sub, 2);
    return 5;
}

/* Function 102: channel, segment, byteCount -> status, segment, byteCount, records. */
static int k_fc102(const uint8_t *q, int ql, uint8_t *r)
{
    uint8_t ch = q[0], seg = q[1], bc = q[2];
    if (ql != 3 || bc > 249) return -3;
    memset(r, 0, 3 + bc);
    r[0] = (ch > 1 || seg > 16) ? 2 : 0; r[1] = seg; r[2] = bc;
    if (!r[0])
        for (int k = 0; k < bc / 4 && 62 * seg + k < 1024; k++)
            put_le(r + 3 + 4 * k, (uint32_t)sc.rec[ch][62 * seg + k], 4);
    return 3 + bc;
}

/* ===================== M family: TMCL over holding/input registers ===================== */

typedef struct { uint8_t num, ro; int32_t def, lo, hi; } Par;   /* lo == hi: unchecked */
static const Par mp[] = {
    {0, 0, 0, 0, 0}, {1, 0, 0, 0, 0}, {4, 0, 51200, 0, 0}, {5, 0, 51200, 0, 0}, {6, 0, 128, 0, 255},
    {7, 0, 8, 0, 255}, {20, 0, 0, 0, 0}, {21, 0, 1, 0, 1}, {22, 0, 4000, 401, 51200},
    {23, 0, 4000, 401, 51200}, {24, 0, 640, 0, 0}, {25, 0, 16, 0, 0}, {26, 0, 0, 0, 1},
    {27, 1, 0, 0, 0}, {28, 0, 0, 0, 0}, {29, 0, 10, 0, 31}, {30, 0, 16, 0, 31},
    {31, 0, 65536, 0, 0xFFFFFF}, {32, 0, 51, 0, 255}, {33, 0, 255, 0, 255},
    {34, 0, 6000, 0, 0xFFFFFF}, {35, 0, 6000, 0, 0xFFFFFF}, {36, 0, 0, 0, 0}, {37, 1, 0, 0, 0},
    {38, 0, 0, 0, 0}, {39, 0, 0, 0, 0}, {40, 0, 0, 0, 0}, {41, 0, 0, 0, 65535}, {42, 1, 0, 0, 0},
    {43, 1, 0, 0, 0}, {44, 1, 0, 0, 0}, {130, 0, 0, 0, 0}, {138, 0, 2, 0, 2}, {140, 0, 8, 0, 8},
    {179, 0, 0, 0, 1}, {180, 1, 0, 0, 0}, {200, 0, 0, 0, 255}, {208, 1, 0, 0, 0}, {209, 0, 0, 0, 0},
    {212, 0, 12800, 0, 0}, {214, 0, 200, 0, 65535},
};
#define NPAR ((int)(sizeof mp / sizeof mp[0]))

typedef struct {
    Motion m;
    int32_t par[256], sav[256], cbase[3], encoff;
    uint32_t reg[2][256];        /* STR/GTR bank, SFPR/GFPR bank */
    int init, alarm;             /* closed-loop init flag, alarm bits */
    double init_at;              /* pending servo-on completion time, 0 = none */
} MAx;
static MAx mx[MAXAX];
static uint16_t m_ireg[124];     /* input registers, wire 0.. (replies from wire 4) */

static const Par *m_par(int num)
{
    for (int i = 0; i < NPAR; i++) if (mp[i].num == num) return &mp[i];
    return NULL;
}

static void m_init(void)
{
    for (int a = 0; a < MAXAX; a++) {
        memset(&mx[a], 0, sizeof mx[a]);
        for (int i = 0; i < NPAR; i++) mx[a].par[mp[i].num] = mx[a].sav[mp[i].num] = mp[i].def;
        mx[a].m.tidle = -1e9;
    }
    m_ireg[0] = 0x2504; m_ireg[1] = 0x1149; m_ireg[2] = 0;
}

static int32_t m_ferr(MAx *x) { return x->init && x->m.moving ? (int32_t)lround(x->m.vel * LAG) : 0; }

static int32_t m_get(MAx *x, int num)
{
    int32_t pos = (int32_t)lround(x->m.pos), enc = pos - m_ferr(x) + x->encoff;
    switch (num) {
    case 1: return pos;
    case 209: return enc;
    case 27: return x->init;
    case 36: return (x->init ? 1 | 1 << 14 : 0) | (x->alarm ? 2 : 0) | (x->m.moving ? 0 : 1 << 13);
    case 37: return x->alarm;
    case 38: return x->par[0] - x->cbase[0];
    case 39: return pos - x->cbase[1];
    case 40: return enc - x->cbase[2];
    case 43: return m_ferr(x);
    case 180: return !x->init ? 0 : x->m.moving ? x->par[33] : x->par[32];
    default: return x->par[num];
    }
}

static void m_move(MAx *x, int32_t target, double t)
{
    x->par[0] = target;
    mv_start(&x->m, target, x->par[4], x->par[5], x->par[20] ? x->par[20] : x->par[5], t);
}

static void m_servo_off(MAx *x) { x->init = 0; x->init_at = 0; mv_stop(&x->m); }

static int m_set(MAx *x, int num, int32_t v, double t)
{
    const Par *p = m_par(num);
    if (!p || p->ro) return 3;
    if (p->lo != p->hi && (v < p->lo || v > p->hi)) return 4;
    switch (num) {
    case 0: if (x->init) m_move(x, v, t); else x->par[0] = v; break;
    case 1: mv_stop(&x->m); x->m.pos = v; x->par[0] = v; break;
    case 209: x->encoff = v - (m_get(x, 209) - x->encoff); break;
    case 26:
        x->par[26] = v;
        if (!v) m_servo_off(x);
        else if (!x->par[21]) x->alarm |= 1;            /* driver shut down: init fails */
        else if (!x->alarm && !x->init && !x->init_at) x->init_at = t + 0.3;
        break;
    case 36: x->alarm = 0; break;
    case 38: case 39: case 40: x->cbase[num - 38] = m_get(x, num) + x->cbase[num - 38] - v; break;
    default: x->par[num] = v;
    }
    return 100;
}

static void m_advance(double t)
{
    for (int a = 0; a < naxes; a++) {
        MAx *x = &mx[a];
        if (x->init_at && t >= x->init_at) {
            mv_update(&x->m, x->init_at);
            x->init = 1; x->init_at = 0;
        }
        mv_update(&x->m, t);
        if (x->init && x->m.moving && x->par[212] > 0 && fabs(x->m.vel * LAG) > x->par[212]) {
            x->alarm |= 0x20;                          /* deviation error */
            m_servo_off(x);
        }
    }
}

/* One TMCL command word (+ value); returns the TMCL return code, *rv the reply value. */
static int m_command(uint16_t w, uint32_t val, uint32_t *rv, double t)
{
    int op = w & 0x3F, ax = (w >> 6) & 3, type = w >> 8;
    MAx *x;
    *rv = 0;
    if (op != 3 && op != 4 && op != 5 && op != 6 && op != 9 && (op < 50 || op > 53) && op != 56)
        return 2;
    if (ax >= naxes) return 4;
    x = &mx[ax];
    switch (op) {
    case 3: mv_stop(&x->m); x->par[0] = (int32_t)lround(x->m.pos); return 100;      /* MST */
    case 4:                                                                           /* MVP */
        if (type > 1) return 3;
        if (!x->init) return 4;
        m_move(x, type == 1 ? (int32_t)lround(x->m.pos) + (int32_t)val : (int32_t)val, t);
        return 100;
    case 5: return m_set(x, type, (int32_t)val, t);                                  /* SAP */
    case 6: if (!m_par(type)) return 3; *rv = (uint32_t)m_get(x, type); return 100;  /* GAP */
    case 9: if (type != 0) return 3; memcpy(x->sav, x->par, sizeof x->par); return 100;
    case 50: case 52: x->reg[op == 52][type] = val; return 100;                      /* STR SFPR */
    case 51: case 53: *rv = x->reg[op == 53][type]; return 100;                      /* GTR GFPR */
    default: *rv = 0x01020304; return 100;                                            /* firmware */
    }
}

static void m_reply(int i, int ret, int op, uint32_t v)
{
    m_ireg[4 + 3 * i] = (uint16_t)(ret << 8 | op);
    m_ireg[5 + 3 * i] = ret == 100 ? v & 0xFFFF : 0;
    m_ireg[6 + 3 * i] = ret == 100 ? v >> 16 : 0;
}

/* Function 16 data (cnt words from addr) for the M family; 0 or a Modbus exception code. */
static int m_write(int addr, int cnt, const uint8_t *d, double t)
{
    uint32_t rv;
    if (addr == 50 || addr == 51) return addr + cnt <= 52 ? 0 : 2;   /* bootloader request */
    if (addr != 0) return 2;
    int op = be16(d) & 0x3F;
    if (op == 6 || op == 51 || op == 53) {                           /* queries: one reply each */
        if (cnt > 40) return 3;
        for (int i = 0; i < cnt; i++) {
            uint16_t w = be16(d + 2 * i);
            int ret = m_command(w, 0, &rv, t);
            m_reply(i, ret, w & 0x3F, rv);
        }
    } else {
        uint32_t val = (cnt > 1 ? be16(d + 2) : 0) | (uint32_t)(cnt > 2 ? be16(d + 4) : 0) << 16;
        int ret = m_command(be16(d), val, &rv, t);
        m_reply(0, ret, op, rv);
    }
    return 0;
}

/* ===================== Modbus RTU frame handling ===================== */

static int mfd = -1;

static void send_frame(uint8_t *f, int n)
{
    uint16_t c = crc16(f, n);
    f[n] = c & 0xFF; f[n + 1] = c >> 8;
    if (write(mfd, f, n + 2) < 0 && errno != EAGAIN) perror("drivesim: write");
}

static void handle(const uint8_t *f, int n, double t)
{
    uint8_t r[300];
    const uint8_t *q = f + 2;
    int ql = n - 4, fc, len = -1;            /* len: reply data length, < 0: -exception */
    if (n < 4 || f[0] != 1 || crc16(f, n - 2) != (f[n - 2] | f[n - 1] << 8)) return;
    fc = f[1];
    r[0] = 1; r[1] = fc;
    if (fc == 4) {
        int addr = be16(q), cnt = be16(q + 2), top = fam_k ? 16 : 124;
        if (ql != 4 || cnt < 1 || cnt > 125) len = -3;
        else if (addr + cnt > top) len = -2;
        else {
            r[2] = 2 * cnt;
            for (int i = 0; i < cnt; i++) {
                int w = addr + i;
                put_be16(r + 3 + 2 * i, fam_k ? (w == 4 ? 0x2504 : w == 5 ? 0x1149 : 0) : m_ireg[w]);
            }
            len = 1 + 2 * cnt;
        }
    } else if (fc == 6 && fam_k) {
        if (ql != 4) len = -3;
        else if (be16(q) >= 8) len = -2;
        else { k_hreg[be16(q)] = be16(q + 2); memcpy(r + 2, q, 4); len = 4; }
    } else if (fc == 16) {
        int addr = be16(q), cnt = be16(q + 2);
        if (ql < 5 || q[4] != 2 * cnt || ql != 5 + q[4] || cnt < 1 || cnt > 123) len = -3;
        else if (fam_k) {
            if (addr + cnt > 8) len = -2;
            else for (int i = 0; i < cnt; i++) k_hreg[addr + i] = be16(q + 5 + 2 * i);
        } else len = -m_write(addr, cnt, q + 5, t);
        if (len == 0 || len == -1) { memcpy(r + 2, q, 4); len = 4; }
    } else if (fam_k && fc == 65) len = ql == 6 ? k_fc65(q, ql, r + 2) : -3;
    else if (fam_k && fc == 100) len = ql == 5 ? k_fc100(q, ql, r + 2) : -3;
    else if (fam_k && fc == 101) len = ql >= 5 ? k_fc101(q, ql, r + 2, t) : -3;
    else if (fam_k && fc == 102) len = ql == 3 ? k_fc102(q, ql, r + 2) : -3;
    if (len < 0) {
        r[1] = fc | 0x80;
        r[2] = len == -1 ? 1 : -len;
        len = 1;
    }
    send_frame(r, 2 + len);
}

static void on_signal(int s) { (void)s; quit = 1; }

int main(int argc, char **argv)
{
    static const char *models[] = {"SVR_K111", "SVR_K112", "SVR_K221", "STP_K111",
                                   "STP_K112", "STP_K221", "SVR_M111", "SVR_M112"};
    char spath[128];
    const char *link;
    uint8_t buf[512];
    int sfd, len = 0, i;
    struct termios tio;
    struct sigaction sa;

    model_no = -1;
    for (i = 0; argc == 3 && i < 8; i++) if (!strcmp(argv[1], models[i])) model_no = i;
    if (model_no < 0) {
        fprintf(stderr, "usage: drivesim MODEL LINK\n  MODEL: SVR_K111 SVR_K112 SVR_K221 STP_K111 "
                        "STP_K112 STP_K221 SVR_M111 SVR_M112\n  LINK: symlink to create for the pty\n");
        return 2;
    }
    link = argv[2];
    fam_k = model_no < 6;
    naxes = (model_no == 2 || model_no == 5) ? 2 : 1;
    closed = model_no < 3 || model_no > 5;
    if (fam_k) k_init(); else m_init();

    if ((mfd = posix_openpt(O_RDWR | O_NOCTTY)) < 0 || grantpt(mfd) || unlockpt(mfd) || !ptsname(mfd)) {
        perror("drivesim: pty");
        return 1;
    }
    snprintf(spath, sizeof spath, "%s", ptsname(mfd));
    /* Our own slave fd: set raw, never read, keeps the master free of EIO/HUP between clients. */
    if ((sfd = open(spath, O_RDWR | O_NOCTTY)) < 0 || tcgetattr(sfd, &tio)) {
        perror("drivesim: slave");
        return 1;
    }
    cfmakeraw(&tio);
    tcsetattr(sfd, TCSANOW, &tio);
    fcntl(mfd, F_SETFL, fcntl(mfd, F_GETFL) | O_NONBLOCK);
    unlink(link);
    if (symlink(spath, link)) {
        perror("drivesim: symlink");
        return 1;
    }
    memset(&sa, 0, sizeof sa);
    sa.sa_handler = on_signal;
    sigaction(SIGINT, &sa, NULL);
    sigaction(SIGTERM, &sa, NULL);
    printf("drivesim %s ready on %s -> %s\n", argv[1], link, spath);
    fflush(stdout);

    while (!quit) {
        struct pollfd p = {mfd, POLLIN, 0};
        int r = poll(&p, 1, len ? GAP_MS : 10);
        double t = now_s();
        if (r > 0 && (p.revents & POLLIN)) {
            ssize_t k = read(mfd, buf + len, sizeof buf - len);
            if (k > 0 && (len += k) >= (int)sizeof buf) len = 0;   /* overlong: drop */
            continue;
        }
        if (r > 0) usleep(10000);                                  /* HUP/ERR: should not happen */
        if (fam_k) k_advance(t); else m_advance(t);
        if (r == 0 && len) { handle(buf, len, t); len = 0; }
    }
    unlink(link);
    close(sfd);
    close(mfd);
    return 0;
}
