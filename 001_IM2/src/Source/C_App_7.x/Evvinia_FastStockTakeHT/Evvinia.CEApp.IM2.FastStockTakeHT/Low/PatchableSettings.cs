/*
 * Key/value settings taken from add elements under a config node, with a second layer filled from
 * an optional patch node and from Override. Every lookup checks the patched layer first and then
 * the original, so a patched key hides its original value. Lookup throws when a key is in neither
 * layer, while OptionalLookup returns the caller's default. The typed helpers parse whichever
 * string is found. Export writes only the patched layer.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Evvinia.CEApp
{
    public class PatchableSettings
    {
        private readonly Dictionary<string, string> OriginalSettings;
        private readonly Dictionary<string, string> PatchedSettings;

        public PatchableSettings()
        {
            OriginalSettings = new Dictionary<string, string>();
            PatchedSettings = new Dictionary<string, string>();
        }

        // Read in the XML from config and the patch file
        public void Load(XmlNode Node, XmlNode PatchNode, string XPath)
        {
            // Start with the original config XML File
            foreach (XmlNode one in Node.SelectNodes(XPath + "add[@key and @value]"))
            {
                // XPath is placed in front of the element test, so an empty string selects add
                // children of the node itself. Elements missing key or value are skipped, and a
                // repeated key keeps its last value.
                OriginalSettings[one.Attributes["key"].Value] = one.Attributes["value"].Value;
            }

            // Now the Patch
            if (PatchNode != null)
            {
                foreach (XmlNode one in PatchNode.SelectNodes(XPath + "add[@key and @value]"))
                {
                    PatchedSettings[one.Attributes["key"].Value] = one.Attributes["value"].Value;
                }
            }
        }

        public string Lookup(string Key)
        {
            if (PatchedSettings.ContainsKey(Key))
            {
                return PatchedSettings[Key];
            }

            if (OriginalSettings.ContainsKey(Key))
            {
                return OriginalSettings[Key];
            }

            throw new ArgumentException(string.Format("Could not find key {0} in patch file (if it exists) or main configuration file", Key));
        }

        // Fetch a string, return it or its default value
        public string OptionalLookup(string Key, string DefaultValue)
        {
            // Same layer order as Lookup, but a missing key returns the default instead of
            // throwing.
            if (PatchedSettings.ContainsKey(Key))
            {
                return PatchedSettings[Key];
            }

            if (OriginalSettings.ContainsKey(Key))
            {
                return OriginalSettings[Key];
            }

            return DefaultValue;;
        }

        protected short LookupShort(string key)
        {
        	return LookupShort(key, 0);
        }

        protected short LookupShort(string key, short defaultValue)
        {
        	// The default goes through the same parse as a stored value. Stored text that is not a
        	// number makes Convert throw a FormatException, and a value outside the short range
        	// makes it throw an OverflowException.
        	return Convert.ToInt16(OptionalLookup(key, defaultValue.ToString()));
        }

        protected int LookupInt(string key)
        {
        	return LookupInt(key, 0);
        }
        
        protected int LookupInt(string key, int defaultValue)
        {
        	return Convert.ToInt32(OptionalLookup(key, defaultValue.ToString()));
        }

        public bool LookupBool(string key)
        {
        	return LookupBool(key, false);
        }
        
        public bool LookupBool(string key, bool defaultValue)
        {
        	// Only text equal to "True", in any letter case, counts as true, so "1" or "yes" give
        	// false. The default is turned into "True" or "False" by ToString and then matched the
        	// same way.
        	return OptionalLookup(key, defaultValue.ToString()).Equals(bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }
        
        public void Override(string Key, string Value)
        {
            // Overrides go into the patched layer, so they win over the original value and are
            // included by Export.
            PatchedSettings[Key] = Value;
        }

        public void Export(XmlNode rootNode)
        {
        	foreach (KeyValuePair<string, string> pair in PatchedSettings)
        	{
        		XmlElement element = rootNode.OwnerDocument.CreateElement("add");
        		element.SetAttribute("key", pair.Key);
        		element.SetAttribute("value", pair.Value);
        		rootNode.AppendChild(element);
        	}
        }
    }
}
