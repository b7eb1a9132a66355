/*
 * Reads the QuestionnaireClass setting. When the M_Questionnaire table exists, it loads that
 * class's rows and keeps one row per QuestionnaireID, chosen with CompareVersions. It then parses
 * each kept row's Questions XML with QuestionnaireLoader, so the form's title can label the new
 * menu item. Nothing is added when the table is missing.
 */
using System.Collections.Generic;
using System.Xml;
using Evvinia.CEApp.ConcreteMenuItems;
using Evvinia.CEApp.Forms.Questionnaire;
using BraneRio;
using Evvinia.Synchronization.Client;

namespace Evvinia.CEApp.Menu
{
	/// <summary>
    /// Adds a menu item for the latest version of each questionnaire
    /// belonging to the configured menu class.
    /// </summary>
    internal class QuestionnaireMenuLoader : IMenuLoader
    {
    	public void LoadMenuItems(XmlReader configSettings, MenuItemBoundList menuItems)
        {
        	string menuClass = configSettings["QuestionnaireClass"];
			if (SyncSchema.TableExists("M_Questionnaire"))
			{
			    MQuestionnaireQuery query = new MQuestionnaireQuery("MQQ");

				query.Select("QuestionnaireID", "QuestionnaireVersion", "Questions", "MenuIcon", "MenuIconSource", "MenuSubTitleType");
    			query.Where(query.MenuClass == menuClass);

    			MQuestionnaireCollection questionnaires = new MQuestionnaireCollection();
    			questionnaires.Load(query);
    			
    			Dictionary<string, MQuestionnaire> selectedQuestionnaires = new Dictionary<string, MQuestionnaire>();
    			
    			foreach (MQuestionnaire currentQuestionnaire in questionnaires)
    			{
    				if (selectedQuestionnaires.ContainsKey(currentQuestionnaire.QuestionnaireID))
    				{
    					// The stored row is replaced only when its version compares lower. With
    					// equal versions, the first row loaded stays.
    					if (CompareVersions(selectedQuestionnaires[currentQuestionnaire.QuestionnaireID].QuestionnaireVersion, currentQuestionnaire.QuestionnaireVersion) < 0)
    					{
    						selectedQuestionnaires[currentQuestionnaire.QuestionnaireID] = currentQuestionnaire;
    					}
    				}
    				else
					{
						selectedQuestionnaires.Add(currentQuestionnaire.QuestionnaireID, currentQuestionnaire);
					}
    			}
    			
    			questionnaires.Dispose();
    			
    			foreach(MQuestionnaire selectedQuestionnaire in selectedQuestionnaires.Values)
    			{
                    Questionnaire form = QuestionnaireLoader.ReadXml(selectedQuestionnaire.Questions, null);

    				menuItems.Add(new QuestionnaireMenuItem(form.Title, selectedQuestionnaire));
    			}
			}
        }

        /// <summary>
        /// Compares as numbers when both strings parse as integers, so "10" ranks above "9".
        /// Otherwise it uses string comparison, in which "1.10" sorts below "1.9". A negative
        /// result means first is older.
        /// </summary>
        internal static int CompareVersions(string first, string second)
        {
            int firstNumber, secondNumber;
            if (int.TryParse(first, out firstNumber) && int.TryParse(second, out secondNumber))
            {
                return firstNumber.CompareTo(secondNumber);
            }
            return string.Compare(first, second);
        }
	}
}
