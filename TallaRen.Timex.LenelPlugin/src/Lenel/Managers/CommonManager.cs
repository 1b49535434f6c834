/*
 * Base for the Lenel managers. It holds the unit of work, the reader and the system id it is
 * given. It computes the Lenel object count once, on the first read of LenelObjectsCount, through
 * the subclass's CalcLenelObjectsCount.
 */
using TallaRen.Timex.Common.Others;
using System;

namespace TallaRen.Timex.LenelPlugin.Lenel.Managers
{
    internal abstract class CommonManager
    {
        private readonly Lazy<int> lazyLenelObjectsCount;
        protected readonly LinqReader LenelReader;
        protected readonly string SystemId;
        protected readonly TimexUnitOfWork Uow;

        protected CommonManager(TimexUnitOfWork unitOfWork, LinqReader lenelReader, string systemId)
        {
            Uow = unitOfWork;
            LenelReader = lenelReader;
            SystemId = systemId;

            lazyLenelObjectsCount = new Lazy<int>(CalcLenelObjectsCount);
        }

        protected abstract int CalcLenelObjectsCount();


        public int LenelObjectsCount
        {
            get { return lazyLenelObjectsCount.Value; }
        }
    }
}
