using System;

namespace Evvinia.CEApp
{
    public class EventData
    {
        public string EventText
        {
            get;
            set;
        }

        public string Additional1
        {
            get;
            set;
        }

        public string Additional2
        {
            get;
            set;
        }

        public readonly Guid? QuestionnaireId;

        /// <summary>
        /// Returns an instance of EventData with no data.
        /// </summary>
        public static EventData Empty { get; private set; }

        static EventData()
        {
            Empty = new EventData();
        }

        /// <summary>
        /// Initialises an instance of EventData with the EventText property
        /// initialised to the specified value.
        /// </summary>
        public EventData(string eventText)
            : this(eventText, string.Empty, string.Empty, null)
        { }
        
        /// <summary>
        /// Initialises an instance of EventData with the Additional1/2 properties
        /// initialised to the specified values.
        /// </summary>
        public EventData(string additional1, string additional2)
            : this(string.Empty, additional1, additional2, null)
        { }
        
        /// <summary>
        /// Initialises an instance of EventData with the QuestionnaireId property
        /// initialised to the specified value.
        /// </summary>
        public EventData(Guid? questionnaireId)
            : this(string.Empty, string.Empty, string.Empty, questionnaireId)
        { }
        
        
        /// <summary>
        /// Initialises an instance of EventData with the EventText and Additional1/2 properties
        /// initialised to the specified values.
        /// </summary>
        public EventData(string eventText, string additional1, string additional2)
            : this(eventText, additional1, additional2, null)
        { }

        /// <summary>
        /// Initialises an instance of EventData with the specified property values.
        /// </summary>
        public EventData(string eventText, string additional1, string additional2, Guid? questionnaireId)
        {
            EventText = eventText;
            Additional1 = additional1;
            Additional2 = additional2;
            QuestionnaireId = questionnaireId;
        }

        private EventData() : this(string.Empty, string.Empty, string.Empty, null)
        { }
    }
}
