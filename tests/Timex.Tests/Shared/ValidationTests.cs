/*
 * Checks the editors' validation rules one value at a time, then a chain of rules that reports
 * only its first failure, then the quarter spinner's start and end dates as its value and buttons
 * change. Every rule is called with null as its first argument, so each outcome here comes from
 * the value alone.
 */
using System;
using DevExpress.XtraEditors.DXErrorProvider;
using TallaRen.Timex.Shared.CommonClasses;
using Xunit;

namespace Timex.Tests.Shared
{
    /// <summary>
    /// The editors' validation rules and the quarter spinner.
    /// </summary>
    public class ValidationTests
    {
        [Fact]
        public void RulesRefuseEmptyDuplicateAndOutOfRangeValues()
        {
            // The error text names the field passed to the constructor, and the rule raises a
            // warning rather than an error.
            var nonEmpty = new CustomValidationRuleNonEmpty("Фамилия");
            Assert.Equal(("Поле \"Фамилия\" не может быть пустым", ErrorType.Warning), (nonEmpty.ErrorText, nonEmpty.ErrorType));
            Assert.False(nonEmpty.Validate(null, null));
            // A value of only spaces fails just as null does.
            Assert.False(nonEmpty.Validate(null, "  "));
            Assert.True(nonEmpty.Validate(null, "Орлова"));

            // " Hall " fails because the value is compared after trimming. "hall" passes, so the
            // comparison is case-sensitive. An empty value also fails.
            var unique = new CustomValidationRuleUniqName<string>(new[] { "Hall", "Office" });
            Assert.False(unique.Validate(null, " Hall "));
            Assert.False(unique.Validate(null, ""));
            Assert.True(unique.Validate(null, "hall"));

            // Numbers up to int.MaxValue (2147483647) pass and 2147483648 fails. A null value has
            // no number and passes.
            var zk = new CustomValidationRuleCardNumberIsNotSupportedByZK();
            Assert.True(zk.Validate(null, null));
            Assert.True(zk.Validate(null, int.MaxValue.ToString()));
            Assert.False(zk.Validate(null, (int.MaxValue + 1L).ToString()));

            var wands = new CustomValidationRuleCardNumberIsNotSupportedByWands();
            // The spaces around the number are ignored. 16777215 is the largest value that passes,
            // and 16777216 fails.
            Assert.True(wands.Validate(null, " 16777215 "));
            Assert.False(wands.Validate(null, "16777216"));
            // Text that is not a number passes, so this rule rejects only numbers that parse and
            // are too large.
            Assert.True(wands.Validate(null, "no number"));
            Assert.True(wands.Validate(null, null));

            var host = new CustomValidationRuleUrl("Сервер");
            // A dotted host name with a hyphen and an IPv4 address both pass. Text with a space
            // and "!" fails.
            Assert.True(host.Validate(null, "server-01.example"));
            Assert.True(host.Validate(null, "127.0.0.1"));
            Assert.False(host.Validate(null, "bad host!"));
        }

        [Fact]
        public void AChainReportsItsFirstFailingRule()
        {
            // Rules run in the order they are added. ErrorText is the text of the first rule that
            // fails.
            var chain = new CustomValidationRules();
            chain.Rules.Add(new CustomValidationRuleNonEmpty("Карта"));
            chain.Rules.Add(new CustomValidationRuleCardNumberIsNotSupportedByWands());

            Assert.True(chain.Validate(null, "100"));
            Assert.False(chain.Validate(null, " "));
            Assert.Equal("Поле \"Карта\" не может быть пустым", chain.ErrorText);
            // "99999999" passes the non-empty rule, so the error text comes from the second rule.
            Assert.False(chain.Validate(null, "99999999"));
            Assert.Equal("Идентификатор не поддерживается устройствами обхода старых моделей", chain.ErrorText);
        }

        [Fact]
        public void TheQuarterSpinnerMovesByWholeQuarters()
        {
            using (var spin = new QuarterSpin { Value = new DateTime(2021, 5, 31) })
            {
                // 31 May lies in the second quarter, so the bounds are 1 April and 30 June.
                Assert.Equal((new DateTime(2021, 4, 1), new DateTime(2021, 6, 30)), (spin.GetStartOfQuater(), spin.GetEndOffQuarter()));
                spin.Value = new DateTime(2021, 12, 3);
                Assert.Equal((new DateTime(2021, 10, 1), new DateTime(2021, 12, 31)), (spin.GetStartOfQuater(), spin.GetEndOffQuarter()));

                // Up moves from the fourth quarter of 2021 into the first quarter of 2022. Two
                // Downs then land on the third quarter of 2021, so each press moves one whole
                // quarter across year boundaries.
                spin.UpButton();
                Assert.Equal((new DateTime(2022, 1, 1), new DateTime(2022, 3, 31)), (spin.GetStartOfQuater(), spin.GetEndOffQuarter()));
                spin.DownButton();
                spin.DownButton();
                Assert.Equal((new DateTime(2021, 7, 1), new DateTime(2021, 9, 30)), (spin.GetStartOfQuater(), spin.GetEndOffQuarter()));
            }
        }
    }
}
