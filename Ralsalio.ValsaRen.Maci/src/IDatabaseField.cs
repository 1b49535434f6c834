/*
 * Declares a COM-visible field definition with a name, a size and a private flag; the two
 * SetDatabaseField overloads differ only in whether the flag is passed.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("9BB5D12D-F485-48D4-9269-F393DE332F99")]
    public interface IDatabaseField
    {
        void SetDatabaseField(string name, uint size);

        void SetDatabaseField(string name, uint size, bool isPrivate);

        string GetName();

        uint GetSize();

        bool IsPrivate();
    }
}
