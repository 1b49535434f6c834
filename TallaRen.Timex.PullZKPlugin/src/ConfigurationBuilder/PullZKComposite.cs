using Newtonsoft.Json;

using TallaRen.ArmoGet.ArmoLib.LinqEx;
using TallaRen.Timex.Common.Others;
using TallaRen.Timex.PullZKPlugin.Plugin.Properties;
using TallaRen.Timex.SDK.ExternalSystem;

using System;

namespace TallaRen.Timex.PullZKPlugin.ConfigurationBuilder
{
    /// <summary>
    /// Обертка над базовым <see cref="ConfigurationContainer"/> для удобства использования.
    /// </summary>
    internal sealed class PullZKComposite : ConfigurationContainer
    {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public PullZKComposite()
        {
        }
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="name">Имя элемента</param>
        /// <param name="type">Тип элемента</param>
        /// <param name="settings">Настройки элемента в формате json</param>
        public PullZKComposite(string name, EType type, string settings)
        {
            // Each element built with this constructor gets a fresh Guid as its id, so two
            // elements never share one.
            ElementId = Guid.NewGuid().ToString();
            Name = name;
            Type = type;
            Settings = settings;
        }
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="name">Имя элемента</param>
        /// <param name="type">Тип элемента</param>
        /// <param name="elementNumber">Номер элемента</param>
        /// <param name="settings">Настройки элемента в формате json</param>
        /// <param name="parent">Родительский элемент</param>
        public PullZKComposite(string name, EType type, int elementNumber, string settings, PullZKComposite parent = null)
            : this(name, type, settings)
        {
            // The number is set before attaching, so the parent already sees a numbered child.
            ElementNumber = elementNumber;
            // With no parent the element stays detached and counts as a root.
            parent.IfNotNull(item => item.AddChild(this));
        }
        /// <summary>
        /// Номер элемента в устройстве
        /// </summary>
        public int ElementNumber { get;set; }
        /// <summary>
        /// Возвращает корневой элемент структуры
        /// </summary>
        public PullZKComposite Root => Parent == null ? this : (Parent as PullZKComposite).Root;
        /// <summary>
        /// Добавить к текущему элементу дочерний - <paramref name="child"/>
        /// </summary>
        /// <param name="child">Дочерний элемент</param>
        public void AddChild(ConfigurationContainer child)
        {
            // Sets the back-reference first; Root and the rule checks climb through Parent.
            child.Parent = this;
            Children.Add(child);
        }
        /// <summary>
        /// Удаление дочернего элемента - <paramref name="child"/> 
        /// </summary>
        /// <param name="child">Удаляемый элемент</param>
        public void RemoveChild(PullZKComposite child)
        {
            Children.Remove(child);
            // Clears Parent so the detached element becomes the root of its own subtree.
            child.Parent = null;
        }
        /// <summary>
        /// Перемещение текущего элемента в элемент верхнего уровня
        /// </summary>
        /// <param name="composite">Элемент, куда перемещается текущий элемент. <see cref="Parent"/> текущего элемента перестает быть элементом верхнего уровня</param>
        public void Move(PullZKComposite composite)
        {
            (Parent as PullZKComposite).RemoveChild(this);
            // Detaches from the current parent before attaching to the new one, so the element is
            // never listed under two parents.
            composite.AddChild(this);
        }

        /// <summary>
        /// Создание копии <see cref="ConfigurationContainer"/>, с копированием его элементов и настроек
        /// </summary>
        /// <param name="srcContainer"><see cref="ConfigurationContainer"/> с которой будут скопированны значения</param>
        /// <returns>Копия <see cref="ConfigurationContainer"/></returns>
        public static PullZKComposite CreateComposite(ConfigurationContainer srcContainer)
        {
            var elementContainer = new PullZKComposite();
            elementContainer.CopyCompositeSettings(srcContainer);
            // Elements without settings keep ElementNumber 0.
            if (elementContainer.Settings != null)
                elementContainer.ElementNumber = JsonConvert.DeserializeObject<PullZKChildrenProperties>(elementContainer.Settings).Number;
            srcContainer.Children.ForEach(item =>
            {
                // Recursive: the whole subtree is copied, and each copy is attached to the new
                // parent.
                elementContainer.AddChild(CreateComposite(item));
            });
            return elementContainer;
        }
    }
}
