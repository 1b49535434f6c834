/*
 * Key diversification choice; the two algorithms take 0 and 1, and NOT_DIVERSIFY, at 2, turns
 * diversification off.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("6ECBD199-34F3-4A0B-9FD9-D6FC0B8044DE")]
    public enum ContactlessDiversifyAlgo
    {
        DIVERSIFY_RALSALIO = 0,
        DIVERSIFY_BIOSCRYPT = 1,
        NOT_DIVERSIFY = 2
    }
}
