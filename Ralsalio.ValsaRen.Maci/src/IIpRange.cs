/*
 * Declares a COM-visible IP range whose start and end addresses are plain strings, each with a
 * getter and setter.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("449B34B3-7677-4539-AF33-3AC693F7C939")]
    public interface IIpRange
    {
        string GetEndIp();

        string GetStartIp();

        void SetEndIp(string value);

        void SetStartIp(string value);
    }
}
