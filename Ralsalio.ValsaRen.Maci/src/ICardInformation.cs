/*
 * COM interface reporting the CardType of a card.
 */
using System;
using System.Runtime.InteropServices;


namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("D83CE823-AAD9-421B-ABE9-4246106C59A7")]
    public interface ICardInformation
    {
        CardType GetCardType();
    }
}
