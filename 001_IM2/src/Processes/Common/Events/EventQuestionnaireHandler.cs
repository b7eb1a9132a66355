/*
 * Finds the start or end questionnaire configured for one event type and reports its type and
 * version. The event-type record is loaded on the first read of Type or Version and the result is
 * kept for later reads. It also lists the data sources a questionnaire can draw on.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Evvinia.CEApp.DataSources;
using BraneRio;

namespace Evvinia.CEApp.Processes.Events
{
    public class EventQuestionnaireHandler
    {
        private readonly bool isStart;
        private readonly SpanEvent eventType;
        private bool questionnaireConfigPopulated;
        private XmlElement questionnaireConfig;

        public EventQuestionnaireHandler(bool isStart, SpanEvent eventType)
        {
            this.isStart = isStart;
            this.eventType = eventType;
        }

        public string Type
        {
            get
            {
                // The flag, not a null check, guards the lookup, so a missing record or
                // questionnaire is looked up once and then gives empty strings.
                if (!this.questionnaireConfigPopulated)
                {
                    this.PopulateQuestionnaireConfig();
                }

                return this.questionnaireConfig != null
                           ? this.questionnaireConfig.GetAttribute("type")
                           : string.Empty;
            }
        }

        public string Version
        {
            get
            {
                if (!this.questionnaireConfigPopulated)
                {
                    this.PopulateQuestionnaireConfig();
                }

                return this.questionnaireConfig != null
                           ? questionnaireConfig.GetAttribute("version")
                           : string.Empty;
            }
        }

        /// <summary>
        /// Each enumeration builds new sources; Vehicle and GPS are created by FactoryX from their
        /// names.
        /// </summary>
        public IEnumerable<IDataInterchange> DataSources
        {
            get
            {
                yield return new Evvinia.CEApp.DataSources.User();
                yield return FactoryX.Create<IDataInterchange>("Vehicle");
                yield return FactoryX.Create<IDataInterchange>("GPS");
                yield return new SystemInformation();
            }
        }

        private void PopulateQuestionnaireConfig()
        {
            var eventInfo = new SEventType();
            // The enum's name is the record's primary key; isStart picks the startQuestionnaire
            // attribute, otherwise endQuestionnaire.
            if (eventInfo.LoadByPrimaryKey(this.eventType.ToString()))
            {
                questionnaireConfig = this.isStart
                    ? eventInfo.AttributeXml(SEventType.Attribute.startQuestionnaire)
                    : eventInfo.AttributeXml(SEventType.Attribute.endQuestionnaire);
            }

            this.questionnaireConfigPopulated = true;
        }
    }
}
