// Stand-in for the Office add-in runtime: the interfaces between the runtime and an add-in, and
// the runtime's loading of an add-in (AddInRuntime). A host hands the runtime its application
// object; the runtime creates the add-in's startup class with itself as the service provider,
// runs Initialize, InitializeDataBindings and FinishInitialization (which raises Startup), and on
// unloading calls OnShutdown (which raises Shutdown).
using System;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    public interface IStartup
    {
        void Initialize();
        void FinishInitialization();
        void InitializeDataBindings();
        void OnShutdown();
    }

    public interface IRuntimeServiceProvider
    {
        object GetService(Type serviceType);
    }

    public interface IHostItemProvider
    {
        void GetHostObject(string primaryType, string primaryCookie, out object hostObject);
    }

    public interface ICachedDataProvider
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostItem);
        void StartCaching(object hostItem, string memberName);
        void StopCaching(object hostItem, string memberName);
        bool IsCached(object hostItem, string memberName);
        bool NeedsFill(object hostItem, string memberName);
    }

    /// <summary>Marks an add-in's startup class.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
    }

    /// <summary>Loads add-ins into a host whose application object it is given. It serves the host
    /// object and no cached data.</summary>
    public sealed class AddInRuntime : IRuntimeServiceProvider, IHostItemProvider
    {
        private readonly object application;
        private readonly List<IStartup> loaded = new List<IStartup>();

        public AddInRuntime(object application)
        {
            this.application = application;
        }

        /// <summary>Creates the add-in's startup class and starts it.</summary>
        public IStartup Load(Type startupClass)
        {
            IStartup addIn = (IStartup)Activator.CreateInstance(startupClass, this);
            addIn.Initialize();
            addIn.InitializeDataBindings();
            addIn.FinishInitialization();
            loaded.Add(addIn);
            return addIn;
        }

        /// <summary>Shuts the loaded add-ins down, the last loaded first.</summary>
        public void Unload()
        {
            for (int i = loaded.Count - 1; i >= 0; i--)
            {
                loaded[i].OnShutdown();
            }
            loaded.Clear();
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(IHostItemProvider) ? this : null;
        }

        /// <summary>The host's application object, when asked for by its type's name.</summary>
        public void GetHostObject(string primaryType, string primaryCookie, out object hostObject)
        {
            hostObject = application != null && application.GetType().FullName == primaryType ? application : null;
        }
    }
}
