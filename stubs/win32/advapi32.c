/*
 * Stand-in for the Windows advapi32.dll calls the product makes, as a Linux library that Mono's
 * DllImport loads (libadvapi32.so). LogonUser checks the password with an LDAP simple bind to the
 * directory stand-in (stubs/directory, a Samba AD DC on SAM_HOST) and hands back the current uid as
 * the token, which is what Mono's WindowsIdentity(IntPtr) expects; DuplicateToken copies it. The SID
 * calls convert between S-1-... strings and binary SIDs and name an account by asking the directory
 * for the object with that objectSid (or that sAMAccountName). Strings are UTF-8, as Mono marshals
 * them on Linux. SAM_HOST, SAM_AD_REALM and SAM_AD_DOMAIN come from stack.env at build time.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>
#include <ldap.h>

#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_SID 1337
#define ERROR_NONE_MAPPED 1332
#define ERROR_LOGON_FAILURE 1326
#define ERROR_ACCOUNT_LOCKED_OUT 1909
#define ERROR_NO_LOGON_SERVERS 1311

/* Mono reads errno as the last Win32 error of a SetLastError=true call. */
static int fail(int code) { errno = code; return 0; }

static LDAP *connect_dc(int port)
{
    char url[256];
    LDAP *ld = NULL;
    int version = LDAP_VERSION3;
    snprintf(url, sizeof url, "ldap://%s:%d", SAM_HOST, port);
    if (ldap_initialize(&ld, url) != LDAP_SUCCESS) return NULL;
    ldap_set_option(ld, LDAP_OPT_PROTOCOL_VERSION, &version);
    ldap_set_option(ld, LDAP_OPT_REFERRALS, LDAP_OPT_OFF);
    return ld;
}

/* Mono stops the process's threads with signals for its garbage collector; one that arrives while
   libldap connects or waits for the answer makes the call fail with EINTR (LDAP_SERVER_DOWN), and
   the caller then tries again on a new connection. */
static int interrupted(int rc, int *tries)
{
    return rc == LDAP_SERVER_DOWN && errno == EINTR && ++*tries < 20;
}

/* BOOL LogonUser(user, domain, password, logonType, provider, out token). A name without a domain
   and without '@' is taken to be in the stand-in's domain. */
int LogonUser(const char *user, const char *domain, const char *password, int type, int provider, int32_t *token)
{
    char name[512];
    struct berval cred;
    int rc, tries = 0;
    LDAP *ld;
    char *info = NULL;
    if (!user || !*user || !password || !*password) return fail(ERROR_LOGON_FAILURE);
    if (domain && *domain && strcmp(domain, ".") != 0)
        snprintf(name, sizeof name, "%s\\%s", domain, user);
    else if (strchr(user, '@') || strchr(user, '\\'))
        snprintf(name, sizeof name, "%s", user);
    else
        snprintf(name, sizeof name, "%s\\%s", SAM_AD_DOMAIN, user);
    cred.bv_val = (char *)password;
    cred.bv_len = strlen(password);
    do {
        if (tries) ldap_unbind_ext_s(ld, NULL, NULL);
        if (!(ld = connect_dc(389))) return fail(ERROR_NO_LOGON_SERVERS);
        rc = ldap_sasl_bind_s(ld, name, LDAP_SASL_SIMPLE, &cred, NULL, NULL, NULL);
    } while (interrupted(rc, &tries));
    if (rc == LDAP_INVALID_CREDENTIALS)
        ldap_get_option(ld, LDAP_OPT_DIAGNOSTIC_MESSAGE, &info);
    ldap_unbind_ext_s(ld, NULL, NULL);
    if (rc == LDAP_SERVER_DOWN || rc == LDAP_CONNECT_ERROR) return fail(ERROR_NO_LOGON_SERVERS);
    if (rc != LDAP_SUCCESS) {
        /* the directory's "data 775" is Windows' account-locked-out code */
        int locked = info && strstr(info, "data 775");
        ldap_memfree(info);
        return fail(locked ? ERROR_ACCOUNT_LOCKED_OUT : ERROR_LOGON_FAILURE);
    }
    if (token) *token = (int32_t)getuid();
    return 1;
}

int DuplicateToken(intptr_t existing, int level, intptr_t *duplicate)
{
    if (duplicate) *duplicate = existing;
    return 1;
}

/* Binary SID layout: revision, sub-authority count, 6-byte big-endian authority, 32-bit
   little-endian sub-authorities. */
static int sid_length(const unsigned char *sid) { return 8 + 4 * sid[1]; }

int ConvertStringSidToSid(const char *text, unsigned char **sid)
{
    unsigned long long authority;
    uint32_t sub[15];
    int count = 0, i;
    const char *p;
    char *end;
    unsigned char *out;
    if (!text || strncmp(text, "S-1-", 4) != 0) return fail(ERROR_INVALID_SID);
    authority = strtoull(text + 4, &end, 10);
    for (p = end; *p == '-' && count < 15; p = end) {
        sub[count++] = (uint32_t)strtoul(p + 1, &end, 10);
        if (end == p + 1) return fail(ERROR_INVALID_SID);
    }
    if (*p) return fail(ERROR_INVALID_SID);
    out = malloc(8 + 4 * count);
    out[0] = 1;
    out[1] = (unsigned char)count;
    for (i = 0; i < 6; i++) out[2 + i] = (unsigned char)(authority >> (8 * (5 - i)));
    for (i = 0; i < count; i++) {
        out[8 + 4 * i] = sub[i] & 0xff;
        out[9 + 4 * i] = (sub[i] >> 8) & 0xff;
        out[10 + 4 * i] = (sub[i] >> 16) & 0xff;
        out[11 + 4 * i] = (sub[i] >> 24) & 0xff;
    }
    *sid = out;
    return 1;
}

int ConvertSidToStringSid(const unsigned char *sid, char **text)
{
    unsigned long long authority = 0;
    char buf[256];
    int i, n;
    if (!sid || sid[0] != 1) return fail(ERROR_INVALID_SID);
    for (i = 0; i < 6; i++) authority = (authority << 8) | sid[2 + i];
    n = snprintf(buf, sizeof buf, "S-1-%llu", authority);
    for (i = 0; i < sid[1]; i++)
        n += snprintf(buf + n, sizeof buf - n, "-%u", (unsigned)(sid[8 + 4 * i] | sid[9 + 4 * i] << 8 |
                      sid[10 + 4 * i] << 16 | (uint32_t)sid[11 + 4 * i] << 24));
    *text = strdup(buf);
    return 1;
}

/* Finds one object in the directory (the global catalog, so every domain of the forest is seen,
   and the configuration partition's well-known principals) and copies its sAMAccountName (or cn)
   and, when asked, its objectSid. Returns 1 when found. */
static int find_account(const char *filter, char *name, size_t name_size, unsigned char *sid, int *sid_size, char *dn, size_t dn_size)
{
    char *attrs[] = { "sAMAccountName", "cn", "name", "objectSid", NULL };
    LDAPMessage *res = NULL, *e;
    struct berval **v;
    int found = 0, rc, tries = 0;
    LDAP *ld = NULL;
    do {
        if (ld) {
            if (res) ldap_msgfree(res);
            res = NULL;
            ldap_unbind_ext_s(ld, NULL, NULL);
        }
        if (!(ld = connect_dc(3268))) return 0;
        rc = ldap_search_ext_s(ld, "", LDAP_SCOPE_SUBTREE, filter, attrs, 0, NULL, NULL, NULL, 1, &res);
    } while (interrupted(rc, &tries));
    if (rc == LDAP_SUCCESS && (e = ldap_first_entry(ld, res)) != NULL) {
        char *d = ldap_get_dn(ld, e);
        snprintf(dn, dn_size, "%s", d ? d : "");
        ldap_memfree(d);
        if ((v = ldap_get_values_len(ld, e, "sAMAccountName")) || (v = ldap_get_values_len(ld, e, "cn")) || (v = ldap_get_values_len(ld, e, "name"))) {
            snprintf(name, name_size, "%.*s", (int)v[0]->bv_len, v[0]->bv_val);
            ldap_value_free_len(v);
            found = 1;
        }
        if (sid && (v = ldap_get_values_len(ld, e, "objectSid"))) {
            *sid_size = (int)v[0]->bv_len;
            memcpy(sid, v[0]->bv_val, v[0]->bv_len);
            ldap_value_free_len(v);
        }
    }
    if (res) ldap_msgfree(res);
    ldap_unbind_ext_s(ld, NULL, NULL);
    return found;
}

/* The domain part of an account name, as Windows gives it: BUILTIN for S-1-5-32, NT AUTHORITY
   for the other S-1-5 principals outside a domain, none for S-1-1-0 and the like, else the
   stand-in's domain. */
static const char *domain_of(const unsigned char *sid)
{
    uint32_t first = sid[1] ? (uint32_t)(sid[8] | sid[9] << 8 | sid[10] << 16 | (uint32_t)sid[11] << 24) : 0;
    if (sid[7] != 5) return "";
    if (first == 32) return "BUILTIN";
    if (first == 21) return SAM_AD_DOMAIN;
    return "NT AUTHORITY";
}

/* Principals that Windows names without a directory object: Everyone, NETWORK, SYSTEM, LOCAL SERVICE,
   NETWORK SERVICE. */
static int well_known(const unsigned char *sid, char *name, size_t name_size)
{
    static const struct { int authority, rid; const char *name; } table[] = {
        { 1, 0, "Everyone" }, { 5, 2, "NETWORK" }, { 5, 18, "SYSTEM" }, { 5, 19, "LOCAL SERVICE" }, { 5, 20, "NETWORK SERVICE" } };
    size_t i;
    for (i = 0; i < sizeof table / sizeof table[0]; i++)
        if (sid[1] == 1 && sid[7] == table[i].authority && sid[8] == table[i].rid && !sid[9] && !sid[10] && !sid[11]) {
            snprintf(name, name_size, "%s", table[i].name);
            return 1;
        }
    return 0;
}

static int copy_out(const char *value, char *buf, int *size)
{
    int needed = (int)strlen(value) + 1;
    if (!buf || *size < needed) { *size = needed; return 0; }
    memcpy(buf, value, needed);
    *size = needed - 1;
    return 1;
}

int LookupAccountSid(const char *system, const unsigned char *sid, char *name, int *name_size,
                     char *domain, int *domain_size, int *use)
{
    char filter[200], account[256], dn[512];
    int i, n, ok;
    if (!sid || sid[0] != 1) return fail(ERROR_INVALID_SID);
    n = snprintf(filter, sizeof filter, "(objectSid=");
    for (i = 0; i < sid_length(sid); i++) n += snprintf(filter + n, sizeof filter - n, "\\%02x", sid[i]);
    snprintf(filter + n, sizeof filter - n, ")");
    if (!find_account(filter, account, sizeof account, NULL, NULL, dn, sizeof dn) && !well_known(sid, account, sizeof account))
        return fail(ERROR_NONE_MAPPED);
    ok = copy_out(account, name, name_size);
    ok = copy_out(domain_of(sid), domain, domain_size) && ok;
    if (!ok) return fail(ERROR_INSUFFICIENT_BUFFER);
    /* SidTypeUser 1, SidTypeGroup 2, SidTypeAlias 4, SidTypeWellKnownGroup 5 */
    *use = domain_of(sid)[0] == 'B' ? 4 : strstr(dn, "OU=") || strstr(dn, "CN=Users,") ? 1 : 5;
    return 1;
}

int LookupAccountName(const char *system, const char *account, unsigned char *sid, int *sid_size,
                      char *domain, int *domain_size, int *use)
{
    char filter[600], escaped[256], found_name[256], dn[512];
    unsigned char found_sid[68];
    int found_size = 0, i, n = 0, ok;
    const char *user = strchr(account ? account : "", '\\') ? strchr(account, '\\') + 1 : account;
    if (!user || !*user) return fail(ERROR_NONE_MAPPED);
    for (i = 0; user[i] && n < (int)sizeof escaped - 4; i++)
        n += strchr("*()\\", user[i]) ? snprintf(escaped + n, sizeof escaped - n, "\\%02x", (unsigned char)user[i])
                                      : snprintf(escaped + n, sizeof escaped - n, "%c", user[i]);
    if (!strcasecmp(user, SAM_AD_DOMAIN) || !strcasecmp(user, SAM_AD_REALM))
        snprintf(filter, sizeof filter, "(objectClass=domainDNS)");  /* the domain itself: SidTypeDomain */
    else
        snprintf(filter, sizeof filter, "(|(sAMAccountName=%s)(userPrincipalName=%s))", escaped, escaped);
    if (!find_account(filter, found_name, sizeof found_name, found_sid, &found_size, dn, sizeof dn) || !found_size)
        return fail(ERROR_NONE_MAPPED);
    ok = *sid_size >= found_size && sid;
    if (ok) memcpy(sid, found_sid, found_size);
    *sid_size = found_size;
    ok = copy_out(domain_of(found_sid), domain, domain_size) && ok;
    if (!ok) return fail(ERROR_INSUFFICIENT_BUFFER);
    *use = found_sid[1] == 4 ? 3 : domain_of(found_sid)[0] == 'B' ? 4 : strstr(dn, "OU=") || strstr(dn, "CN=Users,") ? 1 : 5;
    return 1;
}
