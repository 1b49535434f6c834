/*
 * Extends ICardProfile with a uint page offset, book number and book layout, a diversification
 * algorithm and a data byte array, each exposed as a setter and getter pair.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("4DE900C2-603F-4DD7-8001-04E432BA0B8A")]
    public interface IIclassProfile : ICardProfile
    {
        void SetPageOffset(uint page_offset);

        uint GetPageOffset();

        void SetBookNumber(uint book_number);

        uint GetBookNumber();

        void SetBookLayout(uint book_layout);

        uint GetBookLayout();

        void SetDiversifyAlgo(ContactlessDiversifyAlgo algo);

        ContactlessDiversifyAlgo GetDiversifyAlgo();

        void SetData(byte[] data);

        byte[] GetData();
    }
}
