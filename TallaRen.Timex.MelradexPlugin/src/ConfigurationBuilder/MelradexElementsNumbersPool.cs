/*
 * Tracks which element numbers are still free for each Melradex element type: inputs 0–11, readers
 * 0–3 and outputs 0–5. Every lookup goes through TranslateToMelradexType, so element types that
 * translate to the same Melradex type share one range. UpdateNumbers rebuilds the free lists from
 * a composite tree, while GetNumber, FreeNumber and ReplaceNumber adjust them as elements are
 * added, removed or renumbered. Types without a range are treated as unlimited: HasAnyNumber is
 * true for them and GetNumber gives 0.
 */
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.MelradexPlugin.Common;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Timex.MelradexPlugin.ConfigurationBuilder
{
    internal sealed class MelradexElementsNumbersPool
    {
        public const int InputsCount = 12;
        public const int ReadersCount = 4;
        public const int OutputsCount = 6;

        /// <summary>
        /// Keyed by the translated type; each list holds the numbers not yet used by any element of
        /// that type.
        /// </summary>
        private Dictionary<EType, List<byte>> unusedNumbers;

        public MelradexElementsNumbersPool(MelradexComposite composite)
        {
            UpdateNumbers(composite);
        }

        public void FreeNumber(EType type, byte number)
        {
            // Numbers that are already free are not added again, so the list never holds
            // duplicates.
            if (unusedNumbers.ContainsKey(type.TranslateToMelradexType()) && !unusedNumbers[type.TranslateToMelradexType()].Contains(number))
            {
                unusedNumbers[type.TranslateToMelradexType()].Add(number);
            }
        }

        public int GetNumber(EType type)
        {
            if (!unusedNumbers.ContainsKey(type.TranslateToMelradexType()))
            {
                return 0;
            }
            // The list is sorted in place so that the smallest free number is handed out; for free
            // {3,1,4} the call returns 1 and leaves {3,4}.
            var freeNums = unusedNumbers[type.TranslateToMelradexType()].Do(item => { item.Sort(); });

            // First throws on an empty list, so callers are expected to check HasAnyNumber before
            // asking for a number.
            return freeNums.First().Do(item => freeNums.Remove(item));
        }

        public void UpdateNumbers(MelradexComposite composite)
        {
            unusedNumbers = new Dictionary<EType, List<byte>>
            {
                { EType.MelradexInput, Enumerable.Range(0, InputsCount).Select(item => (byte)item).ToList() },
                { EType.MelradexReader, Enumerable.Range(0, ReadersCount).Select(item => (byte)item).ToList() },
                { EType.MelradexOutput, Enumerable.Range(0, OutputsCount).Select(item => (byte)item).ToList() },
            };

            // Every element of the tree, the root included, removes its own number from the list
            // for its type.
            EnumerableEx.Return(composite).Expand(item => item.Children.Cast<MelradexComposite>()).Where(item => unusedNumbers.ContainsKey(item.Type.TranslateToMelradexType())).ForEach(
                item => { unusedNumbers[item.Type.TranslateToMelradexType()].Remove(item.ElementNumber); });
        }

        public bool HasAnyNumber(EType type)
        {
            return !unusedNumbers.ContainsKey(type.TranslateToMelradexType()) || unusedNumbers[type.TranslateToMelradexType()].Any();
        }

        public IEnumerable<byte> GetFreeNumbers(EType type)
        {
            // Returns the live list rather than a copy, and throws for a type that has no range.
            return unusedNumbers[type.TranslateToMelradexType()];
        }

        public void ReplaceNumber(EType type, byte oldNum, byte newNum)
        {
            var melradexType = type.TranslateToMelradexType();
            // Only swaps when oldNum is in use and newNum is free; for free {2,5}, replacing 1
            // with 5 leaves {2,1}.
            if (!unusedNumbers.ContainsKey(melradexType) || unusedNumbers[melradexType].Contains(oldNum) || !unusedNumbers[melradexType].Contains(newNum))
            {
                return;
            }
            var list = unusedNumbers[melradexType];
            list.Add(oldNum);
            list.Remove(newNum);
        }
    }
}
