/*
 * Extends ICardProfile with a block range given by a starting block and a number of blocks, a
 * SecurityPolicy, cipher and diversification algorithms, and the data bytes, each as a setter and
 * getter pair.
 */
using Ralsalio.ValsaRen.Maci;
using System;
using System.Runtime.InteropServices;

namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true), Guid("1683648D-BEB2-4B93-8F9F-137EBDC373EA")]
    public interface IMifareProfile : ICardProfile
    {
        void SetStartingBlock(uint starting_block);

        uint GetStartingBlock();


        void SetNumberOfBlocks(uint number_of_blocks);

        uint GetNumberOfBlocks();


        void SetSecurityPolicy(SecurityPolicy policy);

        SecurityPolicy GetSecurityPolicy();


        void SetCipherAlgo(ContactlessCipherAlgo algo);

        ContactlessCipherAlgo GetCipherAlgo();


        void SetDiversifyAlgo(ContactlessDiversifyAlgo algo);

        ContactlessDiversifyAlgo GetDiversifyAlgo();


        void SetData(byte[] data);


        byte[] GetData();
    }
}
