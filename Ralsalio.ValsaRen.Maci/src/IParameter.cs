/*
 * Declares a COM-visible key and value string pair; SetParameter sets both at once, while SetKey
 * and SetValue change one each.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("E6BB9347-A2F5-45B3-988E-AFE354CCFC53")]
    public interface IParameter
    {
        void SetParameter(String key, String value);

        String GetKey();

        void SetKey(String key);

        String GetValue();

        void SetValue(String value);
    }
}
