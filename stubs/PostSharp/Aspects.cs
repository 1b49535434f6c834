// Stand-in for PostSharp's aspect base types (PostSharp.Aspects). No weaver exists here, so an aspect's
// OnEntry/OnSuccess/OnException are never woven into the methods it marks; the types let the aspects compile.
using System;
using System.Reflection;

namespace PostSharp.Aspects
{
    /// <summary>
    /// An aspect that runs code when a marked method starts and when it returns.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct |
                    AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property, AllowMultiple = true)]
    public abstract class OnMethodBoundaryAspect : Attribute
    {
        public virtual void OnEntry(MethodExecutionArgs args)
        {
        }

        public virtual void OnSuccess(MethodExecutionArgs args)
        {
        }

        /// <summary>
        /// Runs when the marked method throws; what follows is told by args.FlowBehavior.
        /// </summary>
        public virtual void OnException(MethodExecutionArgs args)
        {
        }
    }

    /// <summary>
    /// What the woven code does after the aspect: rethrow the caught exception, or throw
    /// args.Exception in its place.
    /// </summary>
    public enum FlowBehavior
    {
        Default,
        RethrowException,
        ThrowException
    }

    /// <summary>
    /// The call that an aspect is running for.
    /// </summary>
    public class MethodExecutionArgs
    {
        public MethodBase Method { get; set; }

        public object Instance { get; set; }

        public Arguments Arguments { get; set; }

        public object ReturnValue { get; set; }

        public Exception Exception { get; set; }

        public FlowBehavior FlowBehavior { get; set; }
    }

    /// <summary>
    /// The arguments of the call, by position.
    /// </summary>
    public abstract class Arguments
    {
        public abstract object GetArgument(int index);
    }
}
