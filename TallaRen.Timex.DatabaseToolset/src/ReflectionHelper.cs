/*
 * Declares an empty marker attribute that may only be placed on classes, and a ResManager that
 * adds nothing to its shared base class.
 */
using System;

namespace TallaRen.Timex.DatabaseToolset
{
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class IntegrityCheckAttribute : Attribute
    {
        
    }

    internal class ResManager : global::TallaRen.Timex.Shared.CommonClasses.ResManager
    {
        public ResManager()
        {
            
        }
    }
}
