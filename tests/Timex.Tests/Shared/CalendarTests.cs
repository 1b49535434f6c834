/*
 * Builds a calendar in one unit of work, commits it and reloads it by Oid in fresh units of work,
 * so every answer is checked against what the store kept. The in-memory store is reset for each
 * test instance, because the DataStore collection shares it.
 */
using System;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using TallaRen.Timex.Shared.XPO;
using Xunit;

namespace Timex.Tests.Shared
{
    /// <summary>
    /// The calendar's holidays, pre-holidays and day swaps, kept with it in the store.
    /// </summary>
    [Collection("DataStore")]
    public class CalendarTests
    {
        public CalendarTests()
        {
            InMemoryDataStore.Default.Reset();
        }

        [Fact]
        public void AnswersHolidayPreHolidayAndDaySwapQuestions()
        {
            int oid;
            using (var uow = new UnitOfWork())
            {
                var calendar = new CalendarXPO(uow);
                // The same day added with and without a time of day must make one holiday: the
                // time part is dropped.
                calendar.AddPrazdnik(new DateTime(2021, 1, 7, 15, 30, 0));
                calendar.AddPrazdnik(new DateTime(2021, 1, 7));
                calendar.AddPrazdnik(new DateTime(2021, 3, 8));
                calendar.AddPredPrazdnik(new DateTime(2021, 3, 5));
                calendar.Perenosi.Add(new PerenosDnyaXPO(uow) { Otkuda = new DateTime(2021, 1, 2), Kuda = new DateTime(2021, 5, 10) });
                Assert.Single(calendar.Prazdniki, day => day.Date == new DateTime(2021, 1, 7));
                uow.CommitChanges();
                oid = calendar.Oid;
            }

            using (var uow = new UnitOfWork())
            {
                var calendar = uow.GetObjectByKey<CalendarXPO>(oid);
                // Lookups ignore the time of day too: a late-evening time counts as the holiday,
                // and a pre-holiday morning as the pre-holiday.
                Assert.True(calendar.IsPrazdnik(new DateTime(2021, 1, 7, 23, 59, 0)));
                Assert.False(calendar.IsPrazdnik(new DateTime(2021, 1, 8)));
                Assert.True(calendar.IsPredPrazdnik(new DateTime(2021, 3, 5, 9, 0, 0)));
                Assert.False(calendar.IsPredPrazdnik(new DateTime(2021, 3, 8)));

                // A swap answers in both directions, and a day in no swap comes back unchanged.
                Assert.True(calendar.IsPerenos(new DateTime(2021, 5, 10)));
                Assert.Equal(new DateTime(2021, 5, 10), calendar.GetPerenos(new DateTime(2021, 1, 2)));
                Assert.Equal(new DateTime(2021, 1, 2), calendar.GetPerenos(new DateTime(2021, 5, 10)));
                Assert.Equal(new DateTime(2021, 5, 11), calendar.GetPerenos(new DateTime(2021, 5, 11)));

                calendar.RemovePrazdnik(new DateTime(2021, 3, 8, 12, 0, 0));
                calendar.RemovePredPrazdnik(new DateTime(2021, 3, 5));
                uow.CommitChanges();
            }

            using (var uow = new UnitOfWork())
            {
                var calendar = uow.GetObjectByKey<CalendarXPO>(oid);
                Assert.Equal(new[] { new DateTime(2021, 1, 7) }, calendar.Prazdniki.Select(day => day.Date));
                Assert.Empty(calendar.PredPrazdniki);
                // SelectDeleted counts deleted records too: two holidays remain in the store, the
                // kept one and the removed one marked deleted.
                Assert.Equal(2, new XPCollection<PrazdnikXPO>(uow) { SelectDeleted = true }.Count);
            }
        }
    }
}
