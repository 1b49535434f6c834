/*
 * Marks whether biometric data is a duress sample, read and written through IBioData's duress
 * accessors; zero means no duress.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("DE812093-BF62-4952-AD86-AF4806B45E7C")]
    public enum BioDataDuress
    {
        NO_DURESS = 0,
        DURESS = 1
    }
}
