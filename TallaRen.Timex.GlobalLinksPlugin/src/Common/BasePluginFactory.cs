using System;
using TallaRen.ArmoGet.ArmoLib.LinqEx;

namespace TallaRen.Timex.GlobalLinksPlugin.Common
{
    /// <summary>
    /// Creates a plugin for a type name that names a value of the enum.
    /// </summary>
    internal abstract class BasePluginFactory<TEnum, TPlugin>
        where TEnum : struct
    {
        /// <summary>
        /// A name that is no value of the enum throws ArgumentException.
        /// </summary>
        public TPlugin CreateByType(string type)
        {
            return this.CreateByEnum(type.Parse<TEnum>());
        }

        protected abstract TPlugin CreateByEnum(TEnum type);
    }
}
