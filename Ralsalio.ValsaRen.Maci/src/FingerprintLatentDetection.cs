/*
 * Latent fingerprint detection switch set through IBioManager, disabled at zero and therefore by
 * default.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("4FC70975-49FA-4ED4-9D74-7A4357634CED")]
    public enum FingerprintLatentDetection
    {
        LATENT_DETECTION_DISABLED = 0,
        LATENT_DETECTION_ENABLED = 1
    }
}
