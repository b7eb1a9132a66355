/*
 * Wraps a task-type row as an entity and adds constant code sets for task category and direction.
 * It exposes typed settings parsed from the TaskTypeAttributes text through an AttributeHandler
 * keyed by the Attribute enum. The handler is built on first use from the attribute text current
 * at that moment and is reused afterwards. Boolean settings pass explicit defaults:
 * PromptForSecondStatus defaults to true and the others to false. Query handling follows the same
 * lazy, InitQuery-bound pattern as the item-type entity, and Load adopts a caller's query.
 */
using System;
using System.Data;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using Evvinia.Utils;

namespace BraneRio
{
	public class STaskType : esSTaskType
    {
        public class Category
        { 
            public const string System = "E";
            public const string Internal = "I";
        }

        public static class DirectionType
        {
            public const string On = "ON";
            public const string Off = "OFF";
            public const string Na = "NA";
            public const string Present = "PRESENT";

            /// <summary>
            /// Returns an up arrow for "ON" and a down arrow for "OFF". It returns an empty string
            /// for "NA", "PRESENT", null or any other value. The match is exact and case-sensitive,
            /// so "on" yields "".
            /// </summary>
            public static string Display(string direction)
            {
                switch (direction)
                {
                    case On: return "▲";
                    case Off: return "▼";
                }
                return "";
            }
        }

        #region Attributes

        /// <summary>
        /// Keys handed to the AttributeHandler. AdditionalItemDonePromptMessage is not read through
        /// this key by the properties below; the message comes from an attribute on the
        /// AdditionalItemDonePrompt element instead.
        /// </summary>
        public enum Attribute
        {
            AdditionalItemIdentifier,
            AdditionalItemsAllowed,
            AdditionalItemDonePrompt,
            AdditionalItemDonePromptMessage,
            AllowAdditionalItemsFromOtherTasks,
            AdditionalItemType,
            AdditionalItemMatchMode,
            SetStatusAllStatusCode,
            SetStatusAllMinimumItemsRequired,
            AutoStartTaskOverride,
            DoesntBlockFailJob,
            ItemType,
            PromptForSecondStatus,
            Questionnaire,
            SigneeSource,
            DisableEnterAsScan
        }

        /// <summary>
        /// Built once from TaskTypeAttributes. If TaskTypeAttributes is set after the first access
        /// to Attributes, this handler does not see the new value.
        /// </summary>
        private AttributeHandler<Attribute> attributeHandler;
        private STaskTypeQuery query;

        public AttributeHandler<Attribute> Attributes
        {
            get { return attributeHandler ?? (attributeHandler = new AttributeHandler<Attribute>(this.TaskTypeAttributes)); }
        }

        /// <summary>
        /// Uses Values rather than Value, so the result is a sequence of item-type entries for the
        /// ItemType key.
        /// </summary>
        public IEnumerable<string> IncludedItemTypes
        {
            get { return Attributes.Values(Attribute.ItemType); }
        }

        public string AdditionalItemsAllowed
        {
            get { return Attributes.Value(Attribute.AdditionalItemsAllowed); }
        }

        public IList<string> AdditionalItemTypes
        {
            // ToList copies the values into a new list on each call, so callers may modify the
            // returned list without touching the handler.
            get { return Attributes.Values(Attribute.AdditionalItemType).ToList(); }
        }

        public string AdditionalItemMatchMode
        {
            get { return Attributes.Value(Attribute.AdditionalItemMatchMode); }
        }

        public string AdditionalItemIdentifier
        {
            get { return Attributes.Value(Attribute.AdditionalItemIdentifier); }
        }

        public bool AdditionalItemDonePrompt
        {
            get { return Attributes.BoolValue(Attribute.AdditionalItemDonePrompt, false); }
        }

        public string AdditionalItemDonePromptMessage
        {
            // Takes the Message attribute of the AdditionalItemDonePrompt element; there is no
            // separate lookup for the message.
            get { return Xml.AttributeValue(Attributes.Element(Attribute.AdditionalItemDonePrompt), "Message"); }
        }

        public bool AdditionalItemDonePromptIfNone
        {
            // A missing IfNone attribute comes back as null, and the ?? turns it into an empty
            // string before ConvertBool sees it.
            get { return ConvertBool(Xml.AttributeValue(Attributes.Element(Attribute.AdditionalItemDonePrompt), "IfNone") ?? string.Empty); }
        }

        public string AllowAdditionalItemsFromOtherTasks
        {
            get { return Attributes.Value(Attribute.AllowAdditionalItemsFromOtherTasks); }
        }

        public string SetStatusAllStatusCode
        {
            get { return Attributes.Value(Attribute.SetStatusAllStatusCode); }
        }

        public string SetStatusAllMinimumItemsRequired
        {
            get { return Attributes.Value(Attribute.SetStatusAllMinimumItemsRequired); }
        }

        public bool DoesntBlockFailJob
        {
            get { return Attributes.BoolValue(Attribute.DoesntBlockFailJob, false); }
        }

        /// <summary>
        /// Returns the raw XML element and leaves interpreting the questionnaire to the caller.
        /// </summary>
        public XmlElement Questionnaire
        {
            get { return Attributes.Element(Attribute.Questionnaire); }
        }

        public string SigneeSource
        {
            get { return Attributes.Value(Attribute.SigneeSource); }
        }

        public bool AutoStartTaskOverride
        {
            get { return Attributes.BoolValue(Attribute.AutoStartTaskOverride, false); }
        }

        public bool PromptForSecondStatus
        {
            // The only setting here that defaults to true, so the prompt applies unless the
            // attributes turn it off.
            get { return Attributes.BoolValue(Attribute.PromptForSecondStatus, true); }
        }

        public bool DisableEnterAsScan
        {
            get { return Attributes.BoolValue(Attribute.DisableEnterAsScan, false); }
        }

        #endregion

        #region Internal Methods
        protected override List<esPropertyDescriptor> GetHierarchicalProperties()
        {
            List<esPropertyDescriptor> properties = new List<esPropertyDescriptor>();
            return properties;
        }
        protected override void ApplyPreSaveKeys()
        {
        }
        protected override void ApplyPostSaveKeys()
        {
        }
        protected override void ApplyPostOneSaveKeys()
        {
        }
        #endregion

        #region Constructors
        public STaskType() : base()
        {
        }
        public STaskType(DataRow row) : base(row)
        {
        }
        #endregion

        #region Protected Members
        protected override IMetadata Meta
        {
            get
            {
                return STaskTypeMetadata.Meta();
            }
        }
        /// <summary>
        /// Builds the query on first call and caches it in the field that Query and Load also use.
        /// </summary>
        protected override esSTaskTypeQuery GetDynamicQuery()
        {
            if (this.query == null)
            {
                this.query = new STaskTypeQuery();
                this.InitQuery(query);
            }
            return this.query;
        }
        #endregion

        #region Public Members
        public STaskTypeQuery Query
        {
            get
            {
                if (this.query == null)
                {
                    this.query = new STaskTypeQuery();
                    InitQuery(query);
                }
                return this.query;
            }
        }
        public void QueryReset()
        {
            this.query = null;
        }
        /// <summary>
        /// Stores the caller's query, binds it to this entity's callback and connection, then loads
        /// through it.
        /// </summary>
        public bool Load(STaskTypeQuery query)
        {
            this.query = query;
            this.InitQuery(this.query);
            return this.Query.Load();
        }
        #endregion
    }
}
