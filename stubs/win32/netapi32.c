/*
 * Stand-in for the Windows netapi32.dll calls the product makes (libnetapi32.so for Mono's
 * DllImport): DsGetDcName answers with the directory stand-in (stubs/directory, a Samba AD DC on
 * SAM_HOST) for its own domain, named by its NetBIOS name (SAM_AD_DOMAIN), its DNS name
 * (SAM_AD_REALM) or no name at all, and NetApiBufferFree frees what it handed out. The domain
 * controller's name is its address, so that paths built from it reach it. Strings are UTF-8, as
 * Mono marshals them on Linux. The values come from stack.env at build time.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define ERROR_NO_SUCH_DOMAIN 1355
#define DS_DS_FLAG 0x10
#define DS_GC_FLAG 0x4
#define DS_LDAP_FLAG 0x8
#define DS_DNS_CONTROLLER_FLAG 0x20000000
#define DS_DNS_DOMAIN_FLAG 0x40000000
#define DS_DNS_FOREST_FLAG 0x80000000

typedef struct {
    char *DomainControllerName;
    char *DomainControllerAddress;
    uint32_t DomainControllerAddressType;
    unsigned char DomainGuid[16];
    char *DomainName;
    char *DnsForestName;
    uint32_t Flags;
    char *DcSiteName;
    char *ClientSiteName;
} DOMAIN_CONTROLLER_INFO;

/* One block holds the structure and its strings, so that NetApiBufferFree frees it whole. */
int DsGetDcName(const char *computer, const char *domain, const void *guid, const char *site, int flags, DOMAIN_CONTROLLER_INFO **info)
{
    const char *dc = "\\\\" SAM_HOST, *site_name = "Default-First-Site-Name";
    size_t size = sizeof(DOMAIN_CONTROLLER_INFO) + 2 * (strlen(dc) + 1) + 2 * (strlen(SAM_AD_REALM) + 1) + 2 * (strlen(site_name) + 1);
    DOMAIN_CONTROLLER_INFO *out;
    char *p;
    if (domain && *domain && strcasecmp(domain, SAM_AD_DOMAIN) != 0 && strcasecmp(domain, SAM_AD_REALM) != 0)
        return ERROR_NO_SUCH_DOMAIN;
    out = calloc(1, size);
    p = (char *)(out + 1);
#define PUT(field, value) (out->field = strcpy(p, value), p += strlen(value) + 1)
    PUT(DomainControllerName, dc);
    PUT(DomainControllerAddress, dc);
    PUT(DomainName, SAM_AD_REALM);
    PUT(DnsForestName, SAM_AD_REALM);
    PUT(DcSiteName, site_name);
    PUT(ClientSiteName, site_name);
    out->DomainControllerAddressType = 1; /* DS_INET_ADDRESS */
    out->Flags = DS_DS_FLAG | DS_GC_FLAG | DS_LDAP_FLAG | DS_DNS_CONTROLLER_FLAG | DS_DNS_DOMAIN_FLAG | DS_DNS_FOREST_FLAG;
    *info = out;
    return 0;
}

int NetApiBufferFree(void *buffer)
{
    free(buffer);
    return 0;
}
