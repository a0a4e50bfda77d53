/*
 * Stand-in for the licensing library Enigmadll.dll that ixvevo.sam.License (015 shared.cs) calls, as a Linux
 * library for Mono's DllImport (libEnigmadll.so). It is a licence server that ALWAYS REFUSES: it holds no key
 * and accepts none. ASMDecodeKey, ASMEnumerateKeys and ASMLockKeyUse return 1, the library's "key file holds
 * no valid key data" (lics_Err1 in LicenseVerification.EnigmadllError), for every key and index, and so does
 * ASMGetHelpAbout, with an empty about. Nothing that looks like an accepted key (key text, key type, seats,
 * duration, dates) is written back; the out structures are zeroed.
 */
#include <stdint.h>
#include <string.h>

#define ERR_NO_VALID_KEY 1

/* License.KEYDATA: thirteen 32-bit ints */
typedef struct {
    int32_t ProductID1, ProductVer1, ProductID2, ProductVer2, ProductID3, ProductVer3;
    int32_t LicenseType, TransactionDate, TransactionNum, SeatsDemo, FeatureMask, Reserved, CRC;
} KEYDATA;

/* License.ABOUT: six 128-char ANSI fields, then Seats at offset 768. Mono copies this explicit-layout struct's
   bytes into its char[] fields as they are, so only zeros (empty fields) come back safely. */
typedef struct {
    char Version[128], ID[128], Group[128], KeyRef[128], Date[128], KeyDate[128];
    int32_t Seats;
} ABOUT;

int ASMDecodeKey(char *key, int keySize, int *keyVersion, KEYDATA *kd, int *seats, int *dur)
{
    memset(kd, 0, sizeof *kd);
    return ERR_NO_VALID_KEY;
}

int ASMEnumerateKeys(char *key, int keySize, int *keyVersion, int productId, int productVer, int keyIndex,
                     int *keyType, int *seats, int *dur, int *rtr, char *keyDate, char *certDate, int *lock)
{
    return ERR_NO_VALID_KEY;
}

int ASMLockKeyUse(int lock, int freeSeat, char *key, int keySize, int *keyVersion, int productId, int productVer,
                  int *userCount, int *rtr, char *productName, char *productVersion)
{
    return ERR_NO_VALID_KEY;
}

int ASMGetHelpAbout(ABOUT *ab, char *key, int keySize, int *keyVersion, int productId, int productVer, int *rtr)
{
    memset(ab, 0, sizeof *ab);
    return ERR_NO_VALID_KEY;
}
