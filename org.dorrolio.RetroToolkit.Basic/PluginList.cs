/*
 * List of plugin objects that can find one by plugin ID. It can also fill itself by scanning the
 * application's base directory for assemblies and creating every concrete type that implements a
 * given interface.
 */
using System;
using System.Collections.Generic;
using org.dorrolio.RetroToolkit.Data;
using System.IO;
using System.Reflection;

namespace org.dorrolio.RetroToolkit.Basic
{
    [Serializable]
    public class PluginList<T> : List<T>
    {

        /// <summary>
        /// Each element is cast to IPlugin, so items must implement it. Returns the first item with
        /// a matching ID, or default(T), which is null for reference types, when none match.
        /// </summary>
        public T FindID(int id)
        {
            foreach (T t in this)
            {
                IPlugin iplugin = (IPlugin)t;
                if (iplugin.getPluginID() == id)
                    return (T)iplugin;
            }
            return default(T);
        }

        #region Load Plugins From Disk
        static string pluginDir = AppDomain.CurrentDomain.BaseDirectory;
        public static PluginList<T> GetPlugins()
        {
            PluginList<T> pluginObjects = new PluginList<T>();
            // Files that are not .NET assemblies throw BadImageFormatException on load and are
            // skipped; any other load or creation error propagates out of the method.
            foreach (string file in Directory.GetFiles(pluginDir, "*.dll"))
            {
                try
                {
                    Assembly assembly = Assembly.LoadFrom(file);
                    foreach (Type type in assembly.GetTypes())
                    {
                        // Interfaces are matched by full name, so a same-named interface from
                        // another assembly also matches.
                        // Interfaces and abstract classes that match cannot be created, and are passed over.
                        if (!type.IsAbstract && type.GetInterface(typeof(T).FullName) != null)
                        {
                            // Activator.CreateInstance calls the public parameterless constructor,
                            // so each matching type needs one.
                            pluginObjects.Add((T)Activator.CreateInstance(type));
                        }
                    }
                }
                catch (BadImageFormatException)
                {
                }
            }
            return pluginObjects;
        }
        /// <summary>
        /// Same scan, with the interface chosen at run time; the objects found are cast to IPlugin,
        /// so matching types must also implement it.
        /// </summary>
        public static PluginList<IPlugin> GetPlugins(Type pluginType)
        {
            PluginList<IPlugin> pluginObjects = new PluginList<IPlugin>();
            foreach (string file in Directory.GetFiles(pluginDir, "*.dll"))
            {
                try
                {
                    Assembly assembly = Assembly.LoadFrom(file);
                    foreach (Type type in assembly.GetTypes())
                    {
                        if (!type.IsAbstract && type.GetInterface(pluginType.FullName) != null)
                        {
                            pluginObjects.Add((IPlugin)Activator.CreateInstance(type));
                        }
                    }
                }
                catch (BadImageFormatException)
                {
                }
            }
            return pluginObjects;
        }
        #endregion
    }
}
