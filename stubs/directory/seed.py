# Stand-in for the customer's Active Directory: writes the seed domain into the freshly provisioned
# Samba AD DC database (stubs/directory/start.sh runs it once, before the DC starts, with Debian's
# /usr/bin/python3 and Samba's own bindings). Users, groups (one nested in another), an OU, accounts
# that are disabled, locked out, password-expired and account-expired, the service account whose
# credentials start.sh writes to the registry, and anonymous read as a Windows member would have
# through its machine account.
import os, sys, time
import ldb
from samba.samdb import SamDB
from samba.param import LoadParm
from samba.auth import system_session
from samba.sd_utils import SDUtils

conf, private = sys.argv[1], sys.argv[2]
password = os.environ["SAM_AD_SEED_PASSWORD"]
lp = LoadParm(); lp.load(conf)
db = SamDB(url=os.path.join(private, "sam.ldb"), session_info=system_session(), lp=lp)
base = str(db.domain_dn())
ou = "OU=SAM Users," + base
db.add({"dn": ou, "objectClass": "organizationalUnit"})

def user(name, given, surname):
    db.newuser(name, password, givenname=given, surname=surname, userou="OU=SAM Users",
               mailaddress=name + "@" + os.environ["SAM_AD_REALM"])
    return str(db.search(ou, expression="(sAMAccountName=%s)" % name, attrs=[])[0].dn)

def group(name, members):
    db.newgroup(name, groupou="OU=SAM Users")
    db.add_remove_group_members(name, members, add_members_operation=True)

def replace(dn, attr, value):
    m = ldb.Message(); m.dn = ldb.Dn(db, dn)
    m[attr] = ldb.MessageElement(str(value), ldb.FLAG_MOD_REPLACE, attr)
    db.modify(m)

user("samadmin", "Sam", "Admin")
user("plainuser", "Pat", "Plain")
user("disableduser", "Dora", "Disabled")
locked = user("lockeduser", "Lou", "Locked")
expiredpw = user("expiredpwuser", "Ed", "Expiredpw")
expired = user("expireduser", "Eve", "Expired")
db.newuser(os.environ["SAM_AD_SERVICE_USER"], os.environ["SAM_AD_SERVICE_PASSWORD"])
group("SAM Helpdesk", ["samadmin", "plainuser"])
group("SAM Operators", ["SAM Helpdesk"])
db.disable_account("(sAMAccountName=disableduser)")

# Locked out now, for the domain's lockout duration (set long by start.sh's provisioning).
filetime_now = int((time.time() + 11644473600) * 10000000)
replace(locked, "lockoutTime", filetime_now)
# Password must be changed (pwdLastSet 0): the directory reports it as expired.
replace(expiredpw, "pwdLastSet", 0)
# Account expired a day ago.
replace(expired, "accountExpires", filetime_now - 864000000000)

# Anonymous read of the domain (dsHeuristics fLDAPBlockAnonOps off, read ACE for ANONYMOUS LOGON).
replace("CN=Directory Service,CN=Windows NT,CN=Services," + str(db.get_config_basedn()), "dSHeuristics", "0000002")
SDUtils(db).dacl_add_ace(base, "(A;CI;RPLCLORC;;;AN)")
