/*
 * Comment holder and a status record for an item: a status code plus IDs of captured images,
 * signature and questionnaire, a comment and a questionnaire-shown flag. The copy constructor
 * copies the comment into a new object but shares the StatusCode reference. ResetCollectedData
 * clears everything except the status code.
 */
using System;


namespace Evvinia.CEApp.Processes
{
    public class Comment
    {
        public string Text { get; set; }
    }

    public class Status
    {
        /// <summary>
        /// Don't access this directly used property instead
        /// </summary>
        private Code _code = null;
        public Guid? ImageGroupID;
        public Comment StatusComment = null;
        public Guid? SignatureImageGroupID;
        public bool QuestionnaireShown = false;
        public Guid? CapturedQuestionnaireID;

        public Status()
        {
        }

        /// <summary>
        /// A null source leaves every field at its default.
        /// </summary>
        public Status(Status org)
        {
            if (org != null)
            {
                StatusCode = org.StatusCode;
                ImageGroupID = org.ImageGroupID;
                // A new Comment object means editing the copy's text does not change the source's
                // comment.
                if (org.StatusComment != null) StatusComment = new Comment() { Text = org.StatusComment.Text };
                SignatureImageGroupID = org.SignatureImageGroupID;
                QuestionnaireShown = org.QuestionnaireShown;
                CapturedQuestionnaireID = org.CapturedQuestionnaireID;
            }
        }

        public Code StatusCode
        {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// Leaves StatusCode untouched so the chosen status survives while captured data is
        /// discarded.
        /// </summary>
        public void ResetCollectedData()
        {
            CapturedQuestionnaireID = null;
            QuestionnaireShown = false;
            ImageGroupID = null;
            SignatureImageGroupID = null;
            StatusComment = null;
        }
    }
}
