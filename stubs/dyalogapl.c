/* Stand-in for the decQuad functions of dyalogapl.dll (the interpreter's own
   library) that the bridge calls: IEEE 754 decimal128 arithmetic handed on to
   Intel's BID library, so apldecf128 holds BID-encoded values. The context is
   unused: arithmetic rounds half-even. */
#include <stdio.h>
#include <string.h>
#include <stdlib.h>
#include <bid_conf.h>
#include <bid_functions.h>

typedef BID_UINT128 dq;

static _IDEC_flags flags;

dq *decQuadAdd(dq *r, dq *a, dq *b, void *ctx) { *r = bid128_add(*a, *b, BID_ROUNDING_TO_NEAREST, &flags); return r; }
dq *decQuadSubtract(dq *r, dq *a, dq *b, void *ctx) { *r = bid128_sub(*a, *b, BID_ROUNDING_TO_NEAREST, &flags); return r; }
dq *decQuadMultiply(dq *r, dq *a, dq *b, void *ctx) { *r = bid128_mul(*a, *b, BID_ROUNDING_TO_NEAREST, &flags); return r; }
dq *decQuadDivide(dq *r, dq *a, dq *b, void *ctx) { *r = bid128_div(*a, *b, BID_ROUNDING_TO_NEAREST, &flags); return r; }
dq *decQuadRemainder(dq *r, dq *a, dq *b, void *ctx) { *r = bid128_fmod(*a, *b, &flags); return r; }
dq *decQuadMinus(dq *r, dq *a, void *ctx) { *r = bid128_negate(*a); return r; }
dq *decQuadFromInt32(dq *r, int i) { *r = bid128_from_int32(i); return r; }
unsigned decQuadIsZero(dq *a) { return bid128_isZero(*a); }
unsigned decQuadIsNaN(dq *a) { return bid128_isNaN(*a); }

/* b is a whole number: a times ten to the b */
dq *decQuadScaleB(dq *r, dq *a, dq *b, void *ctx)
{
    *r = bid128_scalbn(*a, bid128_to_int32_int(*b, &flags), BID_ROUNDING_TO_NEAREST, &flags);
    return r;
}

/* rounding: decNumber's enum (0 ceiling, 1 up, 2 half up, 3 half even, 4 half down, 5 down, 6 floor) */
dq *decQuadToIntegralValue(dq *r, dq *a, void *ctx, int rounding)
{
    switch (rounding)
    {
    case 0: *r = bid128_round_integral_positive(*a, &flags); break;
    case 2: *r = bid128_round_integral_nearest_away(*a, &flags); break;
    case 5: *r = bid128_round_integral_zero(*a, &flags); break;
    case 6: *r = bid128_round_integral_negative(*a, &flags); break;
    default: *r = bid128_round_integral_nearest_even(*a, &flags); break;
    }
    return r;
}

int decNumCompare(dq *a, dq *b, unsigned char tolerant)
{
    return bid128_quiet_less(*a, *b, &flags) ? -1 : bid128_quiet_equal(*a, *b, &flags) ? 0 : 1;
}

dq *decQuadFromString(dq *r, char *s, void *ctx)
{
    *r = bid128_from_string(s, BID_ROUNDING_TO_NEAREST, &flags);
    return r;
}

/* decNumber's to-scientific-string: plain notation while the exponent is not
   positive and the adjusted exponent is at least -6 */
char *decQuadToString(dq *a, char *s)
{
    char b[64], digits[40];
    char *e, *p = b;
    int exp, n, ae;
    bid128_to_string(b, *a, &flags);
    if (bid128_isNaN(*a) || bid128_isInf(*a))
        return strcpy(s, bid128_isNaN(*a) ? "NaN" : bid128_isSigned(*a) ? "-Infinity" : "Infinity");
    if (*p == '+' || *p == '-')
        p++;
    e = strchr(p, 'E');
    exp = atoi(e + 1);
    n = (int)(e - p);
    memcpy(digits, p, n);
    digits[n] = 0;
    ae = exp + n - 1;
    p = s;
    if (b[0] == '-')
        *p++ = '-';
    if (exp > 0 || ae < -6)
        sprintf(p, "%c%s%s%s%d", digits[0], n > 1 ? "." : "", digits + 1, ae >= 0 ? "E+" : "E", ae);
    else if (ae >= 0)
        sprintf(p, "%.*s%s%s", ae + 1, digits, n > ae + 1 ? "." : "", digits + ae + 1);
    else
    {
        p += sprintf(p, "0.");
        for (n = ae; ++n < 0;)
            *p++ = '0';
        strcpy(p, digits);
    }
    return s;
}
