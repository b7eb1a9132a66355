/*
 * Builds a case-insensitive string map of context values and seeds it, at construction, from a
 * static table of default entries read from data sources. The table starts with UserID from the
 * "User" source and with OperatingSiteID and SerialNo from the "SystemInformation" source, and
 * AddDefaultContext extends it for every later instance. Missing keys read as null, other contexts
 * can be merged in, and entries render as XML or as a "key = value" list, with keys named in the
 * table optionally left out.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Evvinia.Utils;

namespace Evvinia.CEApp
{
    public class Context : Dictionary<string, string>
    {
        /// <summary>
        /// Runs once per type, so these two source instances are shared by every Context built
        /// afterwards.
        /// </summary>
        static Context()
        {
            DataSources.IDataInterchange userDataSource = FactoryX.Create<DataSources.IDataInterchange>("User");
            DataSources.IDataInterchange systemDataSource = FactoryX.Create<DataSources.IDataInterchange>("SystemInformation");

            defaultContexts = new Dictionary<string, Pair<string, DataSources.IDataInterchange>> {
                { "UserID", new Pair<string, DataSources.IDataInterchange>("UserID", userDataSource) },
                { "OperatingSiteID", new Pair<string, DataSources.IDataInterchange>("OperatingSiteID", systemDataSource) },
                { "SerialNo", new Pair<string, DataSources.IDataInterchange>("SerialNo", systemDataSource) }
            };
        }

        public Context()
            : base(StringComparer.OrdinalIgnoreCase)
        {
            AddDefaults(false);
        }

        public Context(bool ignoreErrors)
            : base(StringComparer.OrdinalIgnoreCase)
        {
            AddDefaults(ignoreErrors);
        }

        /// <summary>
        /// Queries each default source, passing an empty path, and adds only non-empty results, so
        /// a source that returns null or an empty string leaves its key absent.
        /// </summary>
        private void AddDefaults(bool ignoreErrors)
        {
            foreach (KeyValuePair<string, Pair<string, Evvinia.CEApp.DataSources.IDataInterchange>> context in defaultContexts)
            {
                string value = string.Empty;
                try
                {
                    value = context.Value.Second.GetValue(context.Value.First, string.Empty);
                }
                catch
                {
                    // With ignoreErrors set, a failing source is skipped because value is still
                    // empty; otherwise the exception propagates and construction fails.
                    if (!ignoreErrors)
                    {
                        throw;
                    }
                }
                if (!string.IsNullOrEmpty(value)) 
                {
                    this.Add(context.Key, value);
                }
            } // foreach kvp
        }

        public static Context Inferred
        {
            get
            {
                return new Context();
            }
        }

        public static Context Empty
        {
            get
            {
                // Construction still queries every default source and can throw like the
                // parameterless constructor before Clear discards the results.
                Context ctx = new Context();
                ctx.Clear();
                return ctx;
            }
        }

        public new string this[string contextField]
        {
            get
            {
                // Returns null for an absent key instead of throwing; through a base Dictionary
                // reference the base indexer applies instead.
                return (this.ContainsKey(contextField)) ? base[contextField] : null;
            }
        }

        public void Merge(Context otherContext)
        {
            foreach (KeyValuePair<string, string> kvp in otherContext)
            {
                // On a clash this context's own value is kept.
                if (!this.ContainsKey(kvp.Key))
                {
                    this.Add(kvp.Key, kvp.Value);
                }
            }
        }

        public static void AddDefaultContext(
            string contextName, 
            string dataSourceName,
            Evvinia.CEApp.DataSources.IDataInterchange dataSource)
        {
            // Affects only Contexts constructed later, and Dictionary.Add throws on a name that is
            // already registered.
            defaultContexts.Add(contextName,
                new Pair<string, DataSources.IDataInterchange>(dataSourceName, dataSource));
        }

        public string ToXmlString()
        {
            return ToXmlString(true);
        }

        public string ToXmlString(bool includeDefaults)
        {
            Dictionary<string, string> clone = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> entry in this)
            {
                // The table lookup uses the default case-sensitive comparer, so only keys spelled
                // exactly as registered are filtered out.
                if (includeDefaults || !defaultContexts.ContainsKey(entry.Key))
                {
                    clone.Add(entry.Key, entry.Value);
                }
            }
            // Returns null only when the context itself is empty; if every entry was filtered out,
            // an empty clone is still converted.
            return (this.Count > 0) ? Evvinia.Utils.Xml.ConvertToString("context", clone) : null;
        }

        public string ToString(bool includeDefaults)
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> entry in this) {
                if (includeDefaults || !defaultContexts.ContainsKey(entry.Key)) {
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0} = {1}, ", entry.Key, entry.Value);
                }
            }
            // Cuts the trailing separator: with UserID=7 and SerialNo=A1 the builder holds "UserID
            // = 7, SerialNo = A1, " and loses its last two characters.
            return (sb.Length > 0) ? sb.ToString().Substring(0, sb.Length - 2) : string.Empty;
        }

        private static Dictionary<string, Pair<string, DataSources.IDataInterchange>> defaultContexts;
        

    } // Context

} // ns Evvinia.CEApp
