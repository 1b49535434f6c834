/*
 * Checks and carries out edits to a tree of MelradexComposite elements, and hands out element
 * numbers from a MelradexElementsNumbersPool built from the same root. Create takes a number from
 * the pool, builds the element through ConfigurationBuilder and raises OnNumbersUpdated. Remove
 * detaches a subtree and returns the numbers of all its elements to the pool. When the whole root
 * is replaced, UpdateNumbers must be called so the pool again matches the tree; listeners are then
 * notified too.
 */
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.MelradexPlugin.ConfigurationBuilder.Rules;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Timex.MelradexPlugin.ConfigurationBuilder
{
    internal sealed class ConfigurationController
    {
        /// <summary>
        /// Shared by every check and edit here, so its free lists must stay in step with
        /// rootComposite.
        /// </summary>
        private readonly MelradexElementsNumbersPool pool;
        private MelradexComposite rootComposite;

        public ConfigurationController(MelradexComposite composite)
        {
            rootComposite = composite;
            pool = new MelradexElementsNumbersPool(composite);
        }

        public void UpdateNumbers(MelradexComposite composite)
        {
            rootComposite = composite;
            pool.UpdateNumbers(composite);
            OnNumbersUpdated?.Invoke();
        }

        public event Action OnNumbersUpdated;

        public bool CanCreate(EType type)
        {
            // Walks the root and all its descendants, and returns true as soon as any element
            // could accept a child of this type.
            return EnumerableEx.Return(rootComposite).Expand(item => item.Children.Cast<MelradexComposite>()).Any(item => CanAddChild(type, item));
        }

        public bool CanAddChild(EType type, MelradexComposite parent)
        {
            return RulesValidator.CanAdd(type, parent, pool);
        }

        public bool CanMove(EType type, MelradexComposite parent)
        {
            // Unlike CanAddChild, this passes no pool, because a moved element keeps the number it
            // already has.
            return RulesValidator.CanAdd(type, parent);
        }

        public IEnumerable<byte> GetFreeNums(EType type)
        {
            return pool.GetFreeNumbers(type);
        }

        public void ReplaceNumber(EType type, byte oldNum, byte newNum)
        {
            pool.ReplaceNumber(type, oldNum, newNum);
        }

        public MelradexComposite Create(EType type, MelradexComposite parent)
        {
            // A number is taken from the pool before the switch for every type, including
            // RegistrationPoint.
            var newNumber = (byte)pool.GetNumber(type);

            MelradexComposite composite;

            switch (type)
            {
                case EType.Output:
                    composite = ConfigurationBuilder.CreateOutput(newNumber, parent);
                    break;

                case EType.AccessPoint:
                    composite = ConfigurationBuilder.CreateAccessPoint(newNumber, parent);
                    break;

                case EType.ExitButton:
                    composite = ConfigurationBuilder.CreateExitButton(newNumber, parent);
                    break;

                case EType.DoorSensor:
                    composite = ConfigurationBuilder.CreateDoorSensor(newNumber, parent);
                    break;

                case EType.Input:
                    composite = ConfigurationBuilder.CreateInput(newNumber, parent);
                    break;

                case EType.RegistrationPoint:
                    // A registration point reuses its parent's element number instead of the
                    // number just taken from the pool.
                    composite = ConfigurationBuilder.CreateRegistrationPoint(parent.ElementNumber, parent);
                    break;

                case EType.Reader:
                    composite = ConfigurationBuilder.CreateReader(newNumber, parent);
                    break;

                default:
                    {
                        // Any type not listed above ends here with an exception, so no element is
                        // created and no event is raised.
                        throw new System.ArgumentOutOfRangeException("type", type, null);
                    }
            }

            // Raised after the element is built, so listeners can re-read the free numbers that
            // the element now uses.
            OnNumbersUpdated?.Invoke();

            return composite;
        }

        public void Remove(MelradexComposite obj)
        {
            ((MelradexComposite)obj.Parent).RemoveChild(obj);
            // Expand yields obj itself followed by all its descendants, so removing a reader with
            // two inputs under it frees three numbers; types the pool does not track are ignored
            // by FreeNumber.
            EnumerableEx.Return(obj).Expand(item => item.Children.Cast<MelradexComposite>()).ForEach(item =>
            {
                pool.FreeNumber(item.Type, item.ElementNumber);
            });

            OnNumbersUpdated?.Invoke();
        }
    }
}
