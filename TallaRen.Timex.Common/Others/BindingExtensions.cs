using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using TallaRen.Timex.Shared.CommonClasses;

namespace TallaRen.Timex.Common.Others
{
    public static class BindingExtensions
    {
        /// <summary>
        /// Binds the editor's value (EditValue) to the property of the object, in place of the binding
        /// of the value it had; the property is written as the value changes.
        /// </summary>
        public static void Redefine<T, TValue>(this ControlBindingsCollection bindings, T source, Expression<Func<T, TValue>> property)
        {
            const string EditValue = "EditValue";
            bindings.Cast<Binding>().Where(item => item.PropertyName == EditValue).ToList().ForEach(bindings.Remove);
            bindings.Add(new Binding(EditValue, source, ExpressionHelper.GetPropertyPath(property), true, DataSourceUpdateMode.OnPropertyChanged));
        }
    }
}
