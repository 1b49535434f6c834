using System;
using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.SDK.ExternalSystem;
using TallaRen.Timex.Shared.CommonClasses;
using TallaRen.Timex.Shared.Convertors;
using TallaRen.Timex.MelradexPlugin.Common;
using TallaRen.Timex.MelradexPlugin.Plugin.Properties;
using Newtonsoft.Json;

namespace TallaRen.Timex.MelradexPlugin.ConfigurationBuilder
{
    /// <summary>
    /// Класс описывающий контейнер конфигурации
    /// </summary>
    internal sealed class MelradexComposite : ConfigurationContainer
    {
        /// <summary>
        /// Хранит типы дочерних элементов, номер которых записывается в настройки родителя
        /// </summary>
        private static readonly EType[] AccessPointSettingsChild = new[] {EType.Lock, EType.ExitButton, EType.DoorSensor, EType.Reader, EType.RegistrationPoint };
        /// <summary>
        /// Стандартный конструктор
        /// </summary>
        private MelradexComposite() { }

        /// <summary>
        /// Конструктор элемента дла составной конфигурации
        /// </summary>
        /// <param name="name"> имя </param>
        /// <param name="type"> тип</param>
        /// <param name="settings"> Настройки элемента полученные из реального контроллера</param>
        public MelradexComposite(string name, EType type, string settings)
        {
            Name = name;
            this.Type = type;
            this.Settings = settings;
        }
        /// <summary>
        /// Конструктор элемента дла составной конфигурации
        /// </summary>
        /// <param name="name"> имя </param>
        /// <param name="type"> тип</param>
        /// <param name="elementNumber"> Номер элемента</param>
        /// <param name="settings"> Настройки элемента полученные из реального контроллера</param>
        public MelradexComposite(string name, EType type, byte elementNumber, string settings, MelradexComposite parent = null) : this(name, type, settings)
        {
            this.elementNumber = elementNumber;
            ElementId = Guid.NewGuid().ToString();

            parent?.AddChild(this);
        }

        /// <summary>
        /// Получить и задать номер элемента
        /// </summary>
        public byte ElementNumber
        {
            get => elementNumber;
            set
            {
                if (elementNumber == value)
                    return;

                // A new number gives the element a new ElementId.
                ElementId = Guid.NewGuid().ToString();
                this.DoWithFieldInSettings((NumberProperties prop) => prop.Number = value);
                // The parent is updated while elementNumber still holds the old value;
                // ChangeReaderNum needs that old value to find which reader slot to replace.
                UpdateParentNumberSettings(value, elementNumber);
                elementNumber = value;
            }
        }


        /// <summary>
        /// Получить корневой элемент
        /// </summary>
        public MelradexComposite Root => Parent == null ? this : ((MelradexComposite) Parent).Root;
        private byte elementNumber;

        /// <summary>
        /// Если это элемент с номером - обновляет настройки родителя
        /// </summary>
        /// <param name="newVal"> Новое значени</param>
        /// <param name="oldVal"> Старое значение</param>
        public void UpdateParentNumberSettings(byte? newVal, byte? oldVal = null)
        {
            switch (Type)
            {
                default:
                    return;
                case EType.Lock:
                    // A lock's number is the access point's own number, so setting it renumbers
                    // the parent, which is then passed up to the parent's own parent.
                    if (newVal != null) ((MelradexComposite) Parent).ElementNumber = newVal.Value;
                    break;
                case EType.Reader:
                    // If neither reader slot holds oldVal, including when oldVal is null on add,
                    // Reader2 is the slot that gets overwritten.
                    ChangeReaderNum(oldVal, newVal);
                    break;
                case EType.ExitButton:
                    ((MelradexComposite) Parent).DoWithFieldInSettings((AccessPointProperties parent) => parent.ExitButton = newVal);
                    break;
                case EType.DoorSensor:
                    ((MelradexComposite) Parent).DoWithFieldInSettings((AccessPointProperties parent) => parent.DoorSensor = newVal);
                    break;
            }
        }

        /// <summary>
        /// Статическая ф-я обновления родительских настроек дочерним элементом
        /// </summary>
        private static void UpdateNumberSettings(MelradexComposite child, byte? newVal,
            byte? oldVal = null)
        {
            child.UpdateParentNumberSettings(newVal, oldVal);
        }

        /// <summary>
        /// Добавить дочерний элемент
        /// </summary>
        /// <param name="child"> дочерний элемент</param>
        /// <param name="changeParentSettings"> Надо ли менять настройки родителя</param>
        public void AddChild(MelradexComposite child, bool changeParentSettings = true)
        {
            child.Parent = this;
            Children.Add(child);

            // Numbers are written into the parent only for the types listed in
            // AccessPointSettingsChild; CreateComposite passes false because the loaded settings
            // already hold them.
            if (child.Type.IsAny(AccessPointSettingsChild) && changeParentSettings)
                UpdateNumberSettings(child, child.elementNumber);
        }
        /// <summary>
        /// Статическая ф-я для создания контейнера с настройками
        /// </summary>
        public static MelradexComposite CreateComposite(ConfigurationContainer srcContainer)
        {
            var elementContainer = new MelradexComposite();
            elementContainer.CopyCompositeSettings(srcContainer);

            byte? number = null;
            elementContainer.DoWithFieldInSettings((NumberProperties prop) => number = prop.Number);
            // Elements whose settings carry no number get 0.
            elementContainer.elementNumber = number ?? 0;
            srcContainer.Children.ForEach(item =>
            {
                elementContainer.AddChild(CreateComposite(item), false);
            });

            return elementContainer;
        }
        /// <summary>
        /// Убрать дочерний элемент
        /// </summary>
        /// <param name="child"> дочерний элемент</param>
        public void RemoveChild(MelradexComposite child)
        {
            // Removing a child clears its slot in the parent settings by passing null, before the
            // link to the parent is cut, because the update goes through Parent.
            if (child.Type.IsAny(AccessPointSettingsChild))
                UpdateNumberSettings(child, null, child.ElementNumber);

            Children.Remove(child);
            child.Parent = null;
        }

        /// <summary>
        /// Переместить элемент
        /// </summary>
        /// <param name="dst"> Назначение</param>
        public void Move(MelradexComposite dst)
        {
            ((MelradexComposite) Parent).RemoveChild(this);
            dst.AddChild(this);
        }

        private void ChangeReaderNum(byte? oldVal, byte? newVal)
        {
            // Works on a copy: the parent settings are read, changed and written back as a whole.
            var prop = JsonConvert.DeserializeObject<AccessPointProperties>(Parent.Settings);
            if (prop.Reader1 == oldVal) prop.Reader1 = newVal;
            else prop.Reader2 = newVal;

            Parent.Settings = JsonConvert.SerializeObject(prop);
        }
    }
}
