/*
 * COM collection of CardProfile objects with add, remove, clear and contains, and a count returned
 * as uint; Remove returns a bool.
 */
using System;
using System.Runtime.InteropServices;


namespace Ralsalio.ValsaRen.Maci
{
    [ComVisible(true)]
    [Guid("8D8AD3D0-F86C-4DE2-BD03-85F680B778CB")]
    public interface ICardProfileSet
    {
        void Add(CardProfile profile);
        bool Remove(CardProfile profile);
        void Clear();
        uint Count();
        bool Contains(CardProfile profile);
    }
}
