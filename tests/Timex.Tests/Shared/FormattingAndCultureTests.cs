/*
 * Checks static helpers that need no store, so this class stays out of the DataStore collection.
 * It covers splitting a card number into site and card codes, two custom format providers, and the
 * LocalCulture switch that sets the thread cultures and raises its events. The culture test
 * restores the thread cultures and unhooks its handlers so later tests see no change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using TallaRen.Timex.Shared.CommonClasses;
using Xunit;

namespace Timex.Tests.Shared
{
    /// <summary>
    /// Card arithmetic, the bool and time-span formats and the UI language switch.
    /// </summary>
    public class FormattingAndCultureTests
    {
        [Fact]
        public void SplitsAndJoinsSiteAndCardCodes()
        {
            // The full code is site * 65536 + card, so card 5 and site 1 give 65541, and the two
            // getters split it back.
            Assert.Equal(65541UL, Card.CalculateFullCode(5, 1));
            Assert.Equal((ushort?) 1, Card.CalculateSiteCode(65541));
            Assert.Equal((ushort?) 5, Card.CalculateCardCode(65541));
            Assert.Equal(ushort.MaxValue, Card.CalculateCardCode(Card.CalculateFullCode(ushort.MaxValue, ushort.MaxValue)));
            // A full code of 0 yields no card code at all rather than 0.
            Assert.Null(Card.CalculateCardCode(0));
            Assert.False(Card.IsBigCard(uint.MaxValue));
            // A big card is one above uint.MaxValue, and for such a value the site code is 0.
            Assert.True(Card.IsBigCard(uint.MaxValue + 1UL));
            Assert.Equal((ushort?) 0, Card.CalculateSiteCode(uint.MaxValue + 1UL));
        }

        [Fact]
        public void FormatsBoolsAsYesOrNoAndTimeSpansAsMinutes()
        {
            // The bool provider formats only bools and passes 5 through unchanged. The time-span
            // provider writes total minutes (90 minutes gives "90") and leaves strings as they
            // are.
            Assert.Equal("Да / Нет / 5", string.Format(new BoolFormatProvider(), "{0} / {1} / {2}", true, false, 5));
            Assert.Equal("90 / x", string.Format(new TimeSpanFormatProvider(), "{0} / {1}", TimeSpan.FromMinutes(90), "x"));
        }

        [Fact]
        public void SwitchingTheUiLanguageSetsTheThreadCultureThenTellsTheListeners()
        {
            var ui = Thread.CurrentThread.CurrentUICulture;
            var culture = Thread.CurrentThread.CurrentCulture;
            var calls = new List<string>();
            Action changed = () => calls.Add("Changed " + Thread.CurrentThread.CurrentUICulture.Name);
            Action afterChanged = () => calls.Add("AfterChanged");
            LocalCulture.Changed += changed;
            LocalCulture.AfterChanged += afterChanged;
            try
            {
                // Setting the same LCID twice raises the events only once. Changed already sees
                // the new UI culture, and AfterChanged follows it.
                LocalCulture.CultureInfo = 0x0409;
                LocalCulture.CultureInfo = 0x0409;
                Assert.Equal(new[] { "Changed en-US", "AfterChanged" }, calls);
                Assert.Equal("en", LocalCulture.CultureInfoString);
                Assert.False(LocalCulture.IsDefaultCulture);

                // 0x0419 is ru-RU. It equals LCIDruRU, counts as the default culture, and also
                // sets the thread's formatting culture.
                LocalCulture.CultureInfo = 0x0419;
                Assert.Equal(LocalCulture.LCIDruRU, LocalCulture.CultureInfo);
                Assert.True(LocalCulture.IsDefaultCulture);
                Assert.Equal("ru", Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName);
            }
            finally
            {
                // The handlers are removed before the reset below, so the reset does not append to
                // calls or reach these delegates.
                LocalCulture.Changed -= changed;
                LocalCulture.AfterChanged -= afterChanged;
                LocalCulture.CultureInfo = 0;
                Thread.CurrentThread.CurrentUICulture = ui;
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
