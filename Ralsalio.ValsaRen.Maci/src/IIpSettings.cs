/*
 * Declares COM-visible network settings with a getter and setter for each value. Addresses, host
 * name and both DNS servers are strings, and a single string member holds the net mask or prefix
 * length; the IP version, the channel and a bool DHCP mode are kept alongside.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("D94103CD-A9A2-4C86-A05C-9116B094198C")]
    public interface IIpSettings
    {
        string GetAlternateDnsAddress();

        string GetGatewayAddress();

        string GetHostName();

        IpChannel GetIpChannel();

        IpVersion GetIpVersion();

        bool GetIsDhcpMode();

        string GetNetMaskOrPrefixLength();

        string GetPreferredDnsAddress();

        string GetIpAddress();

        void SetAlternateDnsAddress(string value);

        void SetGatewayAddress(string value);

        void SetHostName(string value);

        void SetIpChannel(IpChannel value);

        void SetIpVersion(IpVersion value);

        void SetIsDhcpMode(bool value);

        void SetNetMaskOrPrefixLength(string value);

        void SetPreferredDnsAddress(string value);

        void SetIpAddress(string value);
    }
}
