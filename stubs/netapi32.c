/* Stand-in for Windows' Netapi32.dll: the local share table in this process's memory, with the
   functions ShareNative.NativeMethods calls. Records are level 502 with UTF-16 strings. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <wctype.h>

typedef struct
{
    uint16_t *netname;
    uint32_t type;
    uint16_t *remark;
    uint32_t permissions;
    int32_t max_uses, current_uses;
    uint16_t *path, *passwd;
    uint32_t reserved;
    void *security_descriptor;
} share_info_502;

static share_info_502 *shares;
static uint32_t count;

static uint16_t *copy16(const uint16_t *s)
{
    size_t n = 0;
    if (!s)
        return NULL;
    while (s[n])
        n++;
    return memcpy(malloc((n + 1) * 2), s, (n + 1) * 2);
}

/* Index of the share named so, case-insensitively, or -1. */
static int64_t find(const uint16_t *name)
{
    for (uint32_t i = 0; i < count; i++)
    {
        const uint16_t *a = shares[i].netname, *b = name;
        while (*a && towlower(*a) == towlower(*b))
            a++, b++;
        if (towlower(*a) == towlower(*b))
            return i;
    }
    return -1;
}

uint32_t NetShareAdd(const uint16_t *server, uint32_t level, const share_info_502 *buf, uint32_t *parm_err)
{
    *parm_err = 0;
    if (level != 502)
        return 124; /* ERROR_INVALID_LEVEL */
    if (find(buf->netname) >= 0)
        return 2118; /* NERR_DuplicateShare */
    shares = realloc(shares, (count + 1) * sizeof *shares);
    share_info_502 *s = &shares[count++];
    *s = *buf;
    s->netname = copy16(buf->netname);
    s->remark = copy16(buf->remark);
    s->path = copy16(buf->path);
    return 0;
}

uint32_t NetShareDel(const uint16_t *server, const uint16_t *netname, uint32_t reserved)
{
    int64_t i = find(netname);
    if (i < 0)
        return 2310; /* NERR_NetNameNotFound */
    free(shares[i].netname);
    free(shares[i].remark);
    free(shares[i].path);
    shares[i] = shares[--count];
    return 0;
}

/* Level 502 only; the array points at the table's own strings, to be read before they change. */
uint32_t NetShareEnum(const uint16_t *server, uint32_t level, share_info_502 **bufptr, uint32_t prefmaxlen,
                      uint32_t *entriesread, uint32_t *totalentries, uint32_t *resume_handle)
{
    *bufptr = memcpy(malloc(count * sizeof **bufptr + 1), shares, count * sizeof **bufptr);
    *entriesread = *totalentries = count;
    *resume_handle = 0;
    return 0;
}

uint32_t NetApiBufferFree(void *buffer)
{
    free(buffer);
    return 0;
}
