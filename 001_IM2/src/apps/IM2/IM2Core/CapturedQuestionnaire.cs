/*
 * Property bag holding a questionnaire's type, version, answers as XML, capture time, and photos
 * keyed by image group GUID, which is the shape RetrievePhotos returns.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public class CapturedQuestionnaire
    {
        public string CapturedType { get; set; }
        public string CapturedVersion { get; set; }
        public XmlDocument CapturedAnswers { get; set; }
        public Dictionary<Guid, List<Evvinia.CEApp.Forms.ImageCapture.CapturedImage>> CapturedPhotos { get; set; }
        public DateTime CapturedTime { get; set; }
    }
}
