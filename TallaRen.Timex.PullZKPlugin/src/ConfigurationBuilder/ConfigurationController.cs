using System;
using System.Linq;
using System.Reactive.Linq;

using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.ExternalSystems;
using TallaRen.Timex.PullZKPlugin.ConfigurationBuilder.Rules;
using TallaRen.Timex.SDK.ExternalSystem;

namespace TallaRen.Timex.PullZKPlugin.ConfigurationBuilder
{
    /// <summary>
    /// Управляющий конфигурацией
    /// </summary>
    internal sealed class ConfigurationController
    {
        private readonly IDeviceInfo deviceInfo;
        private readonly ElementsPool pool;

        private PullZKComposite rootComposite;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="composite">Корневой элемент конфигурации</param>
        /// <param name="deviceInfo">Информация об устройстве</param>
        public ConfigurationController(PullZKComposite composite, IDeviceInfo deviceInfo)
        {
            rootComposite = composite;
            this.deviceInfo = deviceInfo;
            pool = new ElementsPool(composite, deviceInfo);
        }
        /// <summary>
        /// Есть ли возможность добавить элемент производного типа - <paramref name="type"/>
        /// </summary>
        /// <param name="type">Тип элемента</param>
        /// <returns><see langword="true"/> - в конфигурации найдется подходящее место, где можно разместить элемент типа <paramref name="type"/></returns>
        public bool CanCreate(EType type)
        {
            // Walks the root and every descendant depth-first, so true as soon as any node in the
            // tree would accept an element of this type.
            return rootComposite.Return()
                .Expand(item => item.Children.Cast<PullZKComposite>())
                .Any(item => CanAddChild(type, item));
        }
        /// <summary>
        /// Есть ли возможность добавить заданному объекту - <paramref name="parent"/>, элемент заданного типа - <paramref name="type"/>
        /// </summary>
        /// <param name="type">Тип элемента</param>
        /// <param name="parent">К какие элемент добавить</param>
        /// <returns><see langword="true"/> - можно добавить</returns>
        public bool CanAddChild(EType type, PullZKComposite parent)
        {
            // Every rule along the chain from parent up to the root must agree; see
            // RulesValidator.CanAdd.
            return RulesValidator.CanAdd(type, parent, pool);
        }
        /// <summary>
        /// <see langword="true"/> - можно переместить элемент - <paramref name="type"/>, к указанному - <paramref name="parent"/>
        /// </summary>
        /// <param name="type">Тип перемещаемого элемента</param>
        /// <param name="parent">К какие элемент переместить</param>
        /// <returns><see langword="true"/> - можно переместить</returns>
        public bool CanMove(EType type, PullZKComposite parent)
        {
            // Uses the same check as adding, so a move is allowed exactly where a fresh element of
            // this type could be created.
            return RulesValidator.CanAdd(type, parent, pool);
        }
        /// <summary>
        /// Создать новый элемент указанного тип и присоединить его к элементу <paramref name="parent"/>
        /// </summary>
        /// <param name="type">Тип создаваемого элемента</param>
        /// <param name="parent">К какие элемент добавить</param>
        /// <returns>Созданный элемент</returns>
        public PullZKComposite Create(EType type, PullZKComposite parent)
        {
            PullZKComposite composite;
            // The number is taken from the pool before the element is built; types the pool does
            // not track get 0.
            var number = pool.GetNumber(type);

            switch (type)
            {
                case EType.Output:
                    composite = ConfigurationBuilder.CreateOutput(number, parent);
                    break;
                case EType.AccessPoint:
                    composite = ConfigurationBuilder.CreateAccessPoint(number, parent, deviceInfo);
                    break;
                case EType.ExitButton:
                    composite = ConfigurationBuilder.CreateExitButton(number, parent);
                    break;
                case EType.DoorSensor:
                    composite = ConfigurationBuilder.CreateDoorSensor(number, parent);
                    break;
                case EType.Input:
                    composite = ConfigurationBuilder.CreateInput(number, parent);
                    break;
                case EType.RegistrationPoint:
                    composite = ConfigurationBuilder.CreateRegistrationPoint(number, parent);
                    break;
                case EType.Reader:
                    composite = ConfigurationBuilder.CreateReader(number, parent, deviceInfo.RiDefault);
                    break;
                default:
                    // An unlisted type throws after a number has already been taken from the pool,
                    // and that number is not returned.
                    throw new ArgumentOutOfRangeException("type", type, null);
            }

            // Raised only after the new element is attached, so subscribers see the updated tree.
            OnConfigurationUpdated?.Invoke();

            return composite;
        }
        /// <summary>
        /// Сообщает об обновлении конфигурации в результат выполнения операций вставки, удаления и перемещения элементов
        /// </summary>
        public event Action OnConfigurationUpdated;
        /// <summary>
        /// Удалить элемент с корректировкой номеров оставшихся элементов
        /// </summary>
        /// <param name="obj">Удаляемый элемент</param>
        public void Remove(PullZKComposite obj)
        {
            (obj.Parent as PullZKComposite).RemoveChild(obj);
            // Frees the numbers of the removed element and all its descendants; the pool ignores
            // types it does not track and numbers already free.
            obj.Return().Expand(item => item.Children.Cast<PullZKComposite>())
                .ForEach(item =>
                {
                    pool.FreeNumber(item.Type, item.ElementNumber);
                });

            OnConfigurationUpdated?.Invoke();
        }
        /// <summary>
        /// Обновить конфигурацию
        /// </summary>
        /// <param name="composite">Корневой элемент конфигурации</param>
        public void UpdateNumbers(PullZKComposite composite)
        {
            // Replaces the root and rebuilds the pool from the new tree, so numbers held by
            // elements of the old tree are no longer counted.
            rootComposite = composite;
            pool.UpdatePool(composite);
            OnConfigurationUpdated?.Invoke();
        }
    }
}
