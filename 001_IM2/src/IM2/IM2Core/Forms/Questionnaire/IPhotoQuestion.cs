using System;
using System.Collections.Generic;

using Evvinia.Controls;
using Evvinia.CEApp.Forms.ImageCapture;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    /// <summary>
    /// Subclass of IQuestion containing the members used for a question / image pair (PhotoQuestions) 
    /// </summary>
    public interface IPhotoQuestion
    {
        /// <summary>
        /// Indicates that this question should have the images captured as an additional ImageGroup 
        /// holds a valid Guid ready for inclusion on the XmlData file
        /// </summary>
        Guid? ImageGroupID { get;}

        /// <summary>
        /// The captured images
        /// </summary>
        List<CapturedImage> Images { get;}
    }
}
