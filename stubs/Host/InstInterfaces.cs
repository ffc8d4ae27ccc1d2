// Stand-in for the instrument framework's service registry (Agilent.SA.InstInterfaces): the host,
// the example or a test registers its services here.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Agilent.SA.InstInterfaces
{
    public static class InstrumentServiceProvider
    {
        private static readonly Dictionary<Type, object> s_services = new Dictionary<Type, object>();

        public static void AddService(Type type, object service)
        {
            lock (s_services) { s_services[type] = service; }
        }

        public static void RemoveService(Type type)
        {
            lock (s_services) { s_services.Remove(type); }
        }

        /// <summary>The service registered under the type, or null.</summary>
        public static object GetService(Type type)
        {
            object service;
            lock (s_services) { return s_services.TryGetValue(type, out service) ? service : null; }
        }

        public static T GetService<T>() where T : class
        {
            return GetService(typeof(T)) as T;
        }
    }

    /// <summary>The instrument's main form, registered as a service.</summary>
    public interface IContainerForm
    {
    }

    /// <summary>Told of clicks on the graph controls.</summary>
    public interface IFormsPresentation
    {
        void ControlClicked(Control control, EventArgs e);
        void ControlDoubleClicked(Control control, EventArgs e);
    }
}
