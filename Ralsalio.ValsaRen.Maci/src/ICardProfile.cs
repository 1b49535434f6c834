/*
 * COM interface for a card profile: its CardProfileType, its read data as an object array, and an
 * equality test against another CardProfile.
 */
using System;
using System.Runtime.InteropServices;


namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("DE079B3E-19B5-46A6-9C67-79848F48643C")]
    public interface ICardProfile
    {
        CardProfileType GetProfileType();
        Object[] GetReadData();
        bool IsEqual(CardProfile card_profile);
    }
}
