/*
 * Creates objects from class names by reflection. A per-type convention format turns a short name
 * into a full type name, which is looked up in the registered assemblies, most recently added
 * first, and then through Type.GetType. AddConvention for T must run before Create<T>, which reads
 * the convention unchecked. With no match, Create falls back to the caller's default type, then
 * the convention's default, and otherwise logs a warning and returns default(T).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using log4net;

namespace Evvinia
{
    public static class FactoryX
    {
        static readonly ILog Log = LogManager.GetLogger(typeof (FactoryX));
        /// <summary>
        /// Being a stack, enumeration visits the last added assembly first, so its types shadow
        /// same-named types in earlier assemblies.
        /// </summary>
        static Stack<Assembly> applicationAssemblies = new Stack<Assembly>();

        class Convention
        {
            public readonly Type defaultType;
            public readonly string format;

            public Convention(string format, Type defaultType)
            {
                this.format = format;
                this.defaultType = defaultType;
            }

            /// <summary>
            /// This lets the two-argument AddConvention pass a plain format string, which gives a
            /// convention with no default type.
            /// </summary>
            public static implicit operator Convention(string format)
            {
                return new Convention(format, null);
            }
        };

        static Dictionary<Type, Convention> typeConventions = new Dictionary<Type, Convention>();

        public static void AddAssembly(Assembly assembly)
        {
            applicationAssemblies.Push(assembly);
        }

        public static void AddConvention(Type commonType, string conventionFormat)
        {
            // Dictionary.Add throws if the same type is registered twice.
            typeConventions.Add(commonType, conventionFormat);
        }

        public static void AddConvention(Type commonType, string conventionFormat, Type defaultT)
        {
            typeConventions.Add(commonType, new Convention(conventionFormat, defaultT));
        }

        public static T Create<T>(string className)
        {
            return Create<T>(className, null);
        }

        public static object CreateFromName(string fullClassName)
        {
            Type type = FindType(fullClassName);
            if (type == null) 
                return null;

            return Activator.CreateInstance(type);
        }

        public static T CreateFromName<T>(string fullClassName)
        {
            return (T)CreateFromName(fullClassName);
        }

        public static Type FindType(string fullClassName)
        {
            Type type = null;
            foreach (var assembly in applicationAssemblies)
            {
                type = assembly.GetType(fullClassName, false);
                if (type != null) break;
            }
            if (type == null)
                type = Type.GetType(fullClassName);
            return type;
        }

        public static T Create<T>(string className, Type defaultT)
        {
            // This throws KeyNotFoundException when no convention was added for T. For example, a
            // format "Evvinia.Views.{0}View" with className "Home" gives "Evvinia.Views.HomeView".
            var convention = typeConventions[typeof(T)];
            var fullClassName =string.Format(convention.format, className);
            
            var tt = FindType(fullClassName);
            if (tt != null)
                return (T)Activator.CreateInstance(tt);
            // The caller's default takes priority over the convention's default.
            if (defaultT != null)
                return (T)Activator.CreateInstance(defaultT);
            //Type hasnt been found - if a default object is found attempt to create that:
            if (convention.defaultType != null)
                return (T)Activator.CreateInstance(convention.defaultType);
            Log.WarnFormat("Could not create instance of {0}", fullClassName);
            return default(T);
        }

        public static IEnumerable<T> CreateAll<T>(params string[] classNames)
        {
            return CreateAll<T>((IEnumerable<string>)classNames);
        }

        public static IEnumerable<T> CreateAll<T>(IEnumerable<string> classNames)
        {
            // Nothing is created until the result is enumerated, and each enumeration creates
            // fresh instances. Names with no matching type yield default(T) entries.
            foreach (var className in classNames)
            {
                yield return Create<T>(className, null);
            }
        }
    }
}
