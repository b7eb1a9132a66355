/*
 * Read-only questionnaire variant for reviewing a saved questionnaire: it puts a label naming who
 * recorded it and when above the questions, and sets each question's display from the saved answer
 * with the same key.
 */
using System;
using Evvinia.CEApp.Forms.Questionnaire;

namespace Evvinia.CEApp.Processes
{
    public class StandardQuestionnaireReviewProcess : StandardQuestionnaireProcess<IQuestionnaireReviewer>
    {
        public StandardQuestionnaireReviewProcess()
        {
            IsReadOnly = true;
        }

        protected override void AddQuestionnaireLabels(Questionnaire questionnaire, IQuestionnaireReviewer data)
        {
            // The captured device time is formatted with the UseToday option, then passed with the
            // primary user into the translated "RecordedByAt" text.
            string savedDate = String.Format(DateFormatting.SimpleDateTimeFormatter(data.SavedQuestionnaire.CapturedDeviceTime, DateFormatting.TodayFormat.UseToday));
            string beginText = TranslatorFactory.ForName("QuestionnaireForm").Text("RecordedByAt", data.SavedQuestionnaire.PrimaryUser, savedDate);

            // Index 0 places the label above every question.
            questionnaire.Insert(0, new QuestionnaireLabel(beginText));
        }

        protected override void LoadQuestionnaireAnswers(Questionnaire questionnaire, IQuestionnaireReviewer questionnaireReview)
        {
            if (questionnaireReview != null)
            {
                var savedAnswers = questionnaireReview.SavedQuestionnaire.Answers;

                string answer;

                foreach (var question in questionnaire)
                {
                    // Questions with no saved answer keep their default display.
                    if (savedAnswers.TryGetValue(question.Key, out answer))
                    {
                        question.SetRecordedDisplayFromAnswerValue(answer);
                    }
                }
            }
        }
    }

}
