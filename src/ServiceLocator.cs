using System;
using System.Collections.Generic;

/// <summary>
/// Holds one service per type. The boot registers each service; any script fetches it by type.
/// </summary>
public static class ServiceLocator
{
    private static Dictionary<Type, object> m_services = new Dictionary<Type, object>();

    /// <summary>
    /// Registers a_service as the service of type T, replacing any earlier one.
    /// </summary>
    public static void RegisterService<T>(T a_service)
    {
        m_services[typeof(T)] = a_service;
    }

    /// <summary>
    /// The service registered as type T, or null when none is.
    /// </summary>
    public static T GetService<T>()
    {
        object service;
        if (m_services.TryGetValue(typeof(T), out service))
        {
            return (T)service;
        }

        return default(T);
    }
}
