/*
 * Holds identifier type definitions and their subtypes in one process-wide instance. Initialise
 * creates that instance once and refills it on every call. A refill converts every type and its
 * filtered subtypes from the reference data into a dictionary keyed by upper-case type name, which
 * GetIdentifier serves. Instance is null until Initialise has run.
 */
using System;
using System.Collections.Generic;
using BraneRio;
using Evvinia.CEApp;
using Evvinia.Controls;

namespace Evvinia.CEApp
{
    public class IdentifiersSource : IIdentifierSource
    {
        static IdentifiersSource _instance;

        public static void Initialise(bool ReferenceDataAvailable)
        {
            _instance = _instance ?? new IdentifiersSource();

            _instance.ReloadIdentifiers(ReferenceDataAvailable);
        }

        public static IIdentifierSource Instance { get { return _instance; } }

        /// <summary>
        /// Reloads and lookups share this dictionary, so both lock it; a reload overwrites entries
        /// of the same type but never removes entries for types no longer present.
        /// </summary>
        private Dictionary<string, IdentifierType> cached = new Dictionary<string, IdentifierType>();

        /// <summary>
        /// Copies each subtype's check digit algorithm, regex and substitutions onto a new subtype,
        /// and as a side effect caches the result under its upper-cased type name.
        /// </summary>
        private IdentifierType ConvertItemToType(SIdentifierTypes itype, SIdentifierSubTypesCollection stcoll)
        {
            IdentifierType result = new IdentifierType(itype.IdentifierType.ToUpper(), itype.InputMask, itype.Attributes);

            List<IdentifierSubType> subtypes = new List<IdentifierSubType>();

            foreach (SIdentifierSubTypes sub in stcoll)
            {
                IdentifierSubType st = new IdentifierSubType(sub.IdentifierSubType, sub.Symbologies);
                st.CheckDigitAlgorithm = sub.CheckDigitAlgo;
                st.Regex = sub.Regex;
                st.Substitutions = sub.Substitutions;

                subtypes.Add(st);
            }

            result.SubTypes = subtypes.ToArray();

            lock (cached)
            {
                cached[result.Type] = result;
            }

            return result;
        }

        private void ReloadIdentifiers(bool ReferenceDataAvailable)
        {
            // When no reference data is available, the cache keeps whatever it already holds.
            if (ReferenceDataAvailable)
            {
                using (SIdentifierTypesCollection typecoll = new SIdentifierTypesCollection())
                {
                    typecoll.LoadAll();

                    using (SIdentifierSubTypesCollection stcoll = new SIdentifierSubTypesCollection())
                    {
                        stcoll.LoadAll();

                        foreach (SIdentifierTypes itype in typecoll)
                        {
                            // Filter the subtypes collection
                            stcoll.Filter = string.Format("IdentifierType = '{0}'", itype.IdentifierType);
                            this.ConvertItemToType(itype, stcoll);
                        }
                    }
                }
            }
        }

        #region Implementation of Evvinia.Controls.IIdentifierSource

        /// <summary>
        /// Lookup ignores case because both keys and queries are upper-cased, so ean13 finds EAN13;
        /// a type missing from the cache throws ArgumentException rather than returning null.
        /// </summary>
        public IdentifierType GetIdentifier(string IdentifierType)
        {
            string type = IdentifierType.ToUpper();

            lock (cached)
            {
                if (!cached.ContainsKey(type))
                    throw new ArgumentException(string.Format("Missing data for Identifier Type {0}", type));

                return cached[type];
            }
        }

        #endregion
    }
}
