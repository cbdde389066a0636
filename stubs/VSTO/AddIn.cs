// Stand-in for the Office add-in runtime: the base class of an add-in's ThisAddIn. It raises
// Startup when the runtime finishes loading the add-in and Shutdown when the host unloads it.
using System;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.Office.Tools
{
    public class AddIn
    {
        /// <summary>The add-in reaches its host through its own runtime callback; the base keeps
        /// none of these.</summary>
        protected AddIn(IHostItemProvider hostItemProvider, IRuntimeServiceProvider runtimeCallback,
                        string primaryCookie, object container, string identifier)
        {
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        /// <summary>Called by the add-in once it is initialised; raises Startup.</summary>
        protected virtual void OnStartup()
        {
            EventHandler handler = Startup;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>Called by the runtime when the host unloads the add-in; raises Shutdown.</summary>
        public virtual void OnShutdown()
        {
            EventHandler handler = Shutdown;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>Bracket the add-in's initialisation; an add-in without host controls has
        /// nothing to hold back until EndInit.</summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
