/*
 * Categories of device state a factory reset can target, numbered contiguously 0 to 25 with one
 * member per category. They span network and serial settings, date and time, keys and passwords,
 * lists and schedules, logs and events, multimedia and language files, and the user database. Zero
 * selects the configuration parameters.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("DE77A8B2-4312-47E4-BF02-189A2E53085B")]
    public enum FactoryResetSettings
    {
        FACTORY_CONFIGURATION_PARAMETERS = 0,
        FACTORY_DATE_TIME = 1,
        FACTORY_ETHERNET = 2,
        FACTORY_SERIAL = 3,
        FACTORY_WIFI = 4,
        FACTORY_VIDEO_PHONE = 5,
        FACTORY_CRYPTO_KEYS = 6,
        FACTORY_PASSWORDS = 7,
        FACTORY_SSL_COMPONENTS = 8,
        FACTORY_STOLEN_CARD_LIST = 9,
        FACTORY_JOB_CODE_LISTS = 10,
        FACTORY_ACCESS_SCHEDULES = 11,
        FACTORY_HOLIDAY_SCHEDULES = 12,
        FACTORY_DOOR_SCHEDULE = 13,
        FACTORY_AUTHORIZED_IP_LIST = 14,
        FACTORY_LOGS = 15,
        FACTORY_PASSPHRASES = 16,
        FACTORY_LANGUAGES = 17,
        FACTORY_MULTIMEDIA_FILES = 18,
        FACTORY_USER_DB = 19,
        FACTORY_WHITE_LIST = 20,
        FACTORY_DYNAMIC_MSG = 21,
        FACTORY_VIP_LIST = 22,
        FACTORY_EVENTS = 23,
        FACTORY_MIFARE_KEYS = 24,
        FACTORY_DESFIRE_KEYS = 25
    }
}
