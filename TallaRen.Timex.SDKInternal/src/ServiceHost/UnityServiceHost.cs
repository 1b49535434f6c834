namespace TallaRen.Timex.SDKInternal.ServiceHost
{
    #region Using

    using System;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;

    using Unity;

    #endregion

    /// <summary>
    ///     The unity service host.
    /// </summary>
    public sealed class UnityServiceHost : ServiceHost
    {
        #region Members

        /// <summary>
        ///     The child container.
        /// </summary>
        private readonly IUnityContainer childContainer;

        #endregion

        #region Nested Types

        /// <summary>
        ///     The unity instance provider.
        /// </summary>
        private sealed class UnityInstanceProvider : IInstanceProvider, IContractBehavior
        {
            #region Members

            /// <summary>
            ///     The container.
            /// </summary>
            private readonly IUnityContainer container;

            #endregion

            #region Constructors and Destructors

            /// <summary>
            ///     Initializes a new instance of the <see cref="UnityInstanceProvider" /> class.
            /// </summary>
            /// <param name="container">
            ///     The container.
            /// </param>
            /// <exception cref="ArgumentNullException">
            /// </exception>
            public UnityInstanceProvider(IUnityContainer container)
            {
                // A null container would only fail later, when the first request needs a service
                // instance.
                if (container == null)
                {
                    throw new ArgumentNullException("container");
                }

                this.container = container;
            }

            #endregion

            #region Public Methods and Operators

            /// <summary>
            /// The add binding parameters.
            /// </summary>
            /// <param name="contractDescription">
            /// The contract description.
            /// </param>
            /// <param name="endpoint">
            /// The endpoint.
            /// </param>
            /// <param name="bindingParameters">
            /// The binding parameters.
            /// </param>
            public void AddBindingParameters(
                ContractDescription contractDescription,
                ServiceEndpoint endpoint,
                BindingParameterCollection bindingParameters)
            {
            }

            /// <summary>
            /// The apply client behavior.
            /// </summary>
            /// <param name="contractDescription">
            /// The contract description.
            /// </param>
            /// <param name="endpoint">
            /// The endpoint.
            /// </param>
            /// <param name="clientRuntime">
            /// The client runtime.
            /// </param>
            public void ApplyClientBehavior(
                ContractDescription contractDescription,
                ServiceEndpoint endpoint,
                ClientRuntime clientRuntime)
            {
            }

            /// <summary>
            /// The apply dispatch behavior.
            /// </summary>
            /// <param name="contractDescription">
            /// The contract description.
            /// </param>
            /// <param name="endpoint">
            /// The endpoint.
            /// </param>
            /// <param name="dispatchRuntime">
            /// The dispatch runtime.
            /// </param>
            public void ApplyDispatchBehavior(
                ContractDescription contractDescription,
                ServiceEndpoint endpoint,
                DispatchRuntime dispatchRuntime)
            {
                // Makes the dispatcher call this provider for every new service instance on the
                // endpoints of the contract.
                dispatchRuntime.InstanceProvider = this;
            }

            /// <summary>
            /// The get instance.
            /// </summary>
            /// <param name="instanceContext">
            /// The instance context.
            /// </param>
            /// <param name="message">
            /// The message.
            /// </param>
            /// <returns>
            /// The <see cref="object"/>.
            /// </returns>
            public object GetInstance(InstanceContext instanceContext, Message message)
            {
                return this.GetInstance(instanceContext);
            }

            /// <summary>
            /// The get instance.
            /// </summary>
            /// <param name="instanceContext">
            /// The instance context.
            /// </param>
            /// <returns>
            /// The <see cref="object"/>.
            /// </returns>
            public object GetInstance(InstanceContext instanceContext)
            {
                // Resolves the host's service type rather than a fixed type, so one provider
                // serves any hosted service and its dependencies come from the container.
                return this.container.Resolve(instanceContext.Host.Description.ServiceType);
            }

            /// <summary>
            /// The release instance.
            /// </summary>
            /// <param name="instanceContext">
            /// The instance context.
            /// </param>
            /// <param name="instance">
            /// The instance.
            /// </param>
            public void ReleaseInstance(InstanceContext instanceContext, object instance)
            {
                // Teardown is paired with Resolve so the container can release what it built for
                // this instance when the instance context ends.
                this.container.Teardown(instance);
            }

            /// <summary>
            /// The validate.
            /// </summary>
            /// <param name="contractDescription">
            /// The contract description.
            /// </param>
            /// <param name="endpoint">
            /// The endpoint.
            /// </param>
            public void Validate(ContractDescription contractDescription, ServiceEndpoint endpoint)
            {
            }

            #endregion
        }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="UnityServiceHost" /> class.
        /// </summary>
        /// <param name="container">
        ///     The container.
        /// </param>
        /// <param name="serviceType">
        ///     The service type.
        /// </param>
        /// <param name="baseAddresses">
        ///     The base addresses.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        public UnityServiceHost(IUnityContainer container, Type serviceType, params Uri[] baseAddresses)
            : base(serviceType, baseAddresses)
        {
            // Checked before the child container is created, since creating it needs the
            // container.
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            // A child container keeps per-host registrations and lifetimes apart from the parent;
            // it is disposed in OnClosed.
            this.childContainer = container.CreateChildContainer();
            // The provider is added as a behavior of every implemented contract, so all endpoints
            // get their instances from the child container; contracts are already known here
            // because the base constructor has read the service type.
            this.ImplementedContracts.Values.ForEach(item => item.Behaviors.Add(new UnityInstanceProvider(this.childContainer)));
        }

        #endregion

        #region Methods

        /// <summary>
        /// The on closed.
        /// </summary>
        protected override void OnClosed()
        {
            // Base close runs first so no instance is resolved from the child container after it
            // has been disposed.
            base.OnClosed();
            this.childContainer.Dispose();
        }

        #endregion
    }
}
