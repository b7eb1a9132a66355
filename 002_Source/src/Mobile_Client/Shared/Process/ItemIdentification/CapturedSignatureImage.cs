/*
 * Holds the data captured with a signature: the entered name, whether it was disputed and with
 * which status, a site identifier and the captured images, all as plain read-write properties with
 * no checks.
 */
using System.Collections.Generic;
using Evvinia.CEApp.Forms.ImageCapture;

namespace Evvinia.CEApp.Processes.ItemIdentification
{
    public class CapturedSignatureImage
    {
        private string enteredName;
        private bool disputed;
        private Status disputedStatus;
        private string siteID;
        private List<CapturedImage> images;

        public string EnteredName
        {
            get { return enteredName; }
            set { enteredName = value; }
        }

        public bool Disputed
        {
            get { return disputed; }
            set { disputed = value; }
        }

        public Status DisputedStatus
        {
            get { return disputedStatus; }
            set { disputedStatus = value; }
        }

        public string SiteID
        {
            get { return siteID; }
            set { siteID = value; }
        }

        /// <summary>
        /// The list is not created here, so it stays null until a caller assigns one.
        /// </summary>
        public List<CapturedImage> Images
        {
            get { return images; }
            set { images = value; }
        }
    }
}
