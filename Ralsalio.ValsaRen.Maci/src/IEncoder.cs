/*
 * Declares COM-visible card operations: erase, write and read each take a CardProfileSet, ReadCard
 * returns a single CardProfile, and special cards are handled by type.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("2AE286B9-9A6E-4EF8-BF07-5925C9021A20")]
    public interface IEncoder
    {
        void EraseCard(CardProfileSet card_to_erase);

        void WriteCard(CardProfileSet card_to_write);

        CardProfile ReadCard(CardProfileSet card_to_read);

        CardInformation RetrieveCardInformation();

        void ProcessSpecialCard(SpecialCardType card_type);
    }
}
