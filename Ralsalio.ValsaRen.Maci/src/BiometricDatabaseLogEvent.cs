/*
 * Biometric database event codes. The first four are single bits 1, 2, 4 and 8, but the later ones
 * are decimal 10 to 200 and share those bits (10 is 8 plus 2), so members are told apart by
 * equality.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("7D95424A-DDC7-4CA0-A10B-88C4AE7A8A1C")]
    public enum BiometricDatabaseLogEvent
    {
        user_added = 0x1,
        user_updated = 0x2,
        user_removed = 0x4,
        contactless_card_encoded = 0x8,
        bio_database_created = 10,
        bio_database_exported = 20,
        bio_database_imported = 40,
        contactless_keys_generated = 80,
        contactless_admin_card_created = 100,
        contactless_keys_imported = 200
    }
}
