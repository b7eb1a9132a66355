using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Evvinia.Utils;

namespace Evvinia.CEApp
{
    public class Translator : ITranslator
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(Translator));

        private readonly string formName;
        private readonly List<Translation> formTranslations;

        internal Translator(string formName, List<Translation> formTranslations)
        {
            this.formName = formName;
            this.formTranslations = formTranslations;
        }

        private void Log(string controlName, int? controlElement, string elementName, string controlType, string text)
        {
            var sb = new StringBuilder("Find:");
            sb.Append("FormName=").Append(EscapeForSql(formName)).Append(", ");

            if (controlName != null)
            {
                sb.Append("ControlName=").Append(EscapeForSql(controlName)).Append(", ");
            }

            if (controlElement != null)
            {
                sb.Append("ControlElement=").Append(EscapeForSql(controlElement)).Append(", ");
            }

            if (elementName != null)
            {
                sb.Append("ElementName=").Append(EscapeForSql(elementName)).Append(", ");
            }

            if (controlType != null)
            {
                sb.Append("ControlType=").Append(EscapeForSql(controlType)).Append(",  ");
            }

            sb.Append("LanguageID=").Append(EscapeForSql(TranslatorFactory.LanguageID)).Append(". ");

            if (text != null)
            {
                sb.Append("Default Text=").Append(EscapeForSql(text));
            }

            Logger.Info(sb);
        }

        private string EscapeForSql(string value)
        {
            return value != null ? string.Format("'{0}'", value.Replace("'", "''")) : "NULL";
        }

        private string EscapeForSql(int? value)
        {
            return value != null ? value.ToString() : "NULL";
        }

        private string Default(Translation translation, string defaultText)
        {
            if (TranslatorFactory.EnableLanguageLogging)
            {
                if (translation != null)
                {
                    Logger.InfoFormat("Found {0}", translation.Text);
                }
                else
                {
                    Logger.Info("Not Found");
                }
            }
            string ret;

            if (translation != null) 
                ret = translation.Text ?? string.Empty;
            else
            {
                ret = defaultText ?? string.Empty;
            }

            ret = TranslatorFactory.ApplyDummyTranslation(ret);

            return ret;
        }

        public void TranslateForm(Form targetForm)
        {
            FormTranslater.TranslateForm(targetForm, this);
        }

        /// <summary>
        /// Retrieves the translated value for the element with the given name, or defaults to defaultText if no translation is available.
        /// </summary>
        /// <param name="name">The SlingPlusElement.ElementName of the control to translate.</param>
        /// <param name="defaultText">The default text to use if no translation is available.</param>
        /// <returns></returns>
        public string Translate(string name, string defaultText)
        {
            if (TranslatorFactory.EnableLanguageLogging)
            {
                Log(
                    null,
                    null,
                    name,
                    "string",
                    defaultText
                    );
            }

            return AdjustSpecialCharacters(Default(formTranslations.Find(sl => sl.ElementName == name),
                defaultText));
        }

        private string GetNumericFormatString(GrammaticalNumber numberFormat, string formatString)
        {
            char searchFor;
            switch (numberFormat)
            {
                case GrammaticalNumber.Nullar:
                    searchFor = 'Z';
                    break;
                case GrammaticalNumber.Singular:
                    searchFor = 'S';
                    break;
                case GrammaticalNumber.Plural:
                    searchFor = 'P';
                    break;
                case GrammaticalNumber.Dual:
                    searchFor = 'D';
                    break;
                case GrammaticalNumber.Paucal:
                    searchFor = 'C';
                    break;
                default:
                    return string.Empty;
            }

            int resultStart = 1;
            if (formatString[resultStart] == '|')
            {
                resultStart++;
            }

            var partStart = -1;
            var parsing = ParseStage.CaseIndicator;
            var helpingUpperBound = formatString.Length;
            string result = string.Empty;
            for (int i = resultStart; parsing != ParseStage.Done; ++i)
            {
                switch (parsing)
                {
                    case ParseStage.CaseIndicator:
                        if (i < helpingUpperBound)
                        {
                            if (formatString[i] == searchFor) parsing = ParseStage.AcceptingEndOfCases;
                            else if (formatString[i] == ':') parsing = ParseStage.SkippingString;
                        }
                        else parsing = ParseStage.Done;
                        break;
                    case ParseStage.AcceptingEndOfCases:
                        if (i < helpingUpperBound)
                        {
                            if (formatString[i] == ':' && i + 1 < helpingUpperBound)
                            {
                                partStart = i + 1;
                                parsing = ParseStage.AcceptingString;
                            }
                        }
                        else parsing = ParseStage.Done;
                        break;
                    case ParseStage.SkippingString:
                        if (i < helpingUpperBound)
                        {
                            if (formatString[i] == '|') parsing = ParseStage.CaseIndicator;
                        }
                        else parsing = ParseStage.Done;
                        break;
                    case ParseStage.AcceptingString:
                        if (i >= helpingUpperBound)
                        {
                            result = formatString.Substring(partStart);
                            parsing = ParseStage.Done;
                        }
                        else if (formatString[i] == '|')
                        {
                            result = formatString.Substring(partStart, i - partStart);
                            parsing = ParseStage.Done;
                        }
                        break;
                }
            }
            return result;
        }

        public string Text(string name)
        {
            string ret = Translate(name, "");
            if ((ret.Length > 1) && (ret[0] == '|') && (ret[1] != '|'))
            {
                ret = GetNumericFormatString(GrammaticalNumber.Singular, ret);
            }
            return ret;
        }

        public string Text(string name, object arg0)
        {
            string ret = Translate(name, "");
            if ((ret.Length > 1) && (ret[0] == '|') && (ret[1] != '|'))
            {
                int value = Convert.ToInt32(arg0);
                GrammaticalNumber number = TranslatorFactory.CalculateGrammaticalNumber(value);
                ret = GetNumericFormatString(number, ret);
            }
            return string.Format(ret, arg0);
        }

        public string Text(string name, object arg0, object arg1)
        {
            string ret = Translate(name, "");
            if ((ret.Length > 1) && (ret[0] == '|') && (ret[1] != '|'))
            {
                int value = Convert.ToInt32(arg0);
                GrammaticalNumber number = TranslatorFactory.CalculateGrammaticalNumber(value);
                ret = GetNumericFormatString(number, ret);
            }
            return string.Format(ret, arg0, arg1);
        }

        public string Text(string name, object arg0, object arg1, object arg2)
        {
            string ret = Translate(name, "");
            if ((ret.Length > 1) && (ret[0] == '|') && (ret[1] != '|'))
            {
                int value = Convert.ToInt32(arg0);
                GrammaticalNumber number = TranslatorFactory.CalculateGrammaticalNumber(value);
                ret = GetNumericFormatString(number, ret);
            }
            return string.Format(ret, arg0, arg1, arg2);
        }

        public string Text(string name, params object[] args)
        {
            string ret = Translate(name, "");
            if ((ret.Length > 1) && (ret[0] == '|') && (ret[1] != '|'))
            {
                int value;
                if ((args != null) && (args.Length > 0))
                {
                    value = Convert.ToInt32(args[0]);
                }
                else
                {
                    value = 1;
                }
                GrammaticalNumber number = TranslatorFactory.CalculateGrammaticalNumber(value);
                ret = GetNumericFormatString(number, ret);
            }
            return string.Format(ret, args);
        }

        public string TextWithParent(string parentName, string name)
        {
            string ret = TranslateWithParent(parentName, name, "");
            if ((ret.Length > 1) && (ret[0] == '|') && (ret[1] != '|'))
            {
                ret = GetNumericFormatString(GrammaticalNumber.Singular, ret);
            }
            return ret;
        }

        public string TextWithParent(string parentName, string name, params object[] args)
        {
            string ret = TranslateWithParent(parentName, name, "");
            if ((ret.Length > 1) && (ret[0] == '|') && (ret[1] != '|'))
            {
                int value;
                if ((args != null) && (args.Length > 0))
                {
                    value = Convert.ToInt32(args[0]);
                }
                else
                {
                    value = 1;
                }
                GrammaticalNumber number = TranslatorFactory.CalculateGrammaticalNumber(value);
                ret = GetNumericFormatString(number, ret);
            }
            return string.Format(ret, args);
        }

        /// <summary>
        /// Retrieves the untranslated string format for the element with the given name for use with later call
        /// to existing string.Format method.
        /// </summary>
        /// <param name="name">The SlingPlusElement.ElementName of the control/parameter to translate.</param>
        /// <returns></returns>
        public string GetFormatString(string name)
        {
            return Text(name);
        }

        /// <summary>
        /// Retrieves the untranslated string format for the elemen with the given name for use with later call
        /// to existing string.Format method.
        /// </summary>
        /// <param name="name">The SlingPlusElement.ElementName of the control/parameter to translate.</param>
        /// <param name="value">A value used to select the appropriate grammatical case.</param>
        public string GetFormatString(string name, int value)
        {
            string ret = Translate(name, "");
            if ((ret.Length > 1) && (ret[0] == '|') && (ret[1] != '|'))
            {
                GrammaticalNumber number = TranslatorFactory.CalculateGrammaticalNumber(value);
                ret = GetNumericFormatString(number, ret);
            }
            return ret;
        }

        /// <summary>
        /// Translates a Date to a string with language-specific names for the day and month
        /// </summary>
        /// <param name="date">Date to be translated</param>
        /// <param name="formatString">The format string to use to render the date, as per normal strings in format - use MMMM for months and dddd for days of Week.</param>
        /// <returns>String value of date passed with language-specific text rendering</returns>
        public string Date(DateTime date, string formatString)
        {
            formatString = ReplaceDateName("MMMM", "MonthsOfYear", formatString, date.Month.ToString());
            formatString = ReplaceDateName("MMM", "MonthsOfYearShort", formatString, date.Month.ToString());
            formatString = ReplaceDateName("dddd", "DaysOfWeek", formatString, date.DayOfWeek.ToString());
            formatString = ReplaceDateName("ddd", "DaysOfWeekShort", formatString, date.DayOfWeek.ToString());

            return date.ToString(formatString);
        }

        private string ReplaceDateName(string sourceFormat, string translatorName, string dateText, string targetItem)
        {
            if (dateText.IndexOf(sourceFormat) > -1)
            {
                ITranslator transl = TranslatorFactory.ForName(translatorName);
                string newName = transl.Text(targetItem);
                if (!string.IsNullOrEmpty(newName))
                {
                    dateText = dateText.Replace(sourceFormat, "'" + newName + "'");
                }
            }
            return dateText;
        }

        /// <summary>
        /// Retrieves the translated value for the element with the given name, or defaults to defaultText if no translation is available.
        /// If element with given name contains the grammatical number indicator then the first case indicated will be used.
        /// </summary>
        /// <param name="name">The SlingPlusElement.ElementName of the control to translate.</param>
        /// <param name="defaultText">The default text to use if no translation is available.</param>
        public string TextWithDefault(string name, string defaultText)
        {
            string ret = Translate(name, defaultText);
            if ((ret.Length > 1) && (ret[0] == '|') && (ret[1] != '|'))
            {
                ret = GetNumericFormatString(GrammaticalNumber.Singular, ret);
            }
            return ret;
        }

        /// <summary>
        /// Retrieves the translated value for the element with the given name, or defaults to defaultText if no translation is available.
        /// If element with given name contains the grammatical number indicator then the most appropriate case will be selected based on
        /// arg0.
        /// </summary>
        /// <param name="name">The SlingPlusElement.ElementName of the control/parameter to translate.</param>
        /// <param name="defaultText">The default text to use if no translation is available.</param>
        /// <param name="arg0">A value used to select the appropriate case.  This is elided in the final string.</param>
        public string TextWithDefault(string name, string defaultText, object arg0)
        {
            string ret = Translate(name, defaultText);
            if ((ret.Length > 1) && (ret[0] == '|') && (ret[1] != '|'))
            {
                int value = Convert.ToInt32(arg0);
                GrammaticalNumber number = TranslatorFactory.CalculateGrammaticalNumber(value);
                ret = GetNumericFormatString(number, ret);
            }
            return string.Format(ret, arg0);
        }

        /// <summary>
        /// Retrieves the translated value for the element with the given name, or defaults to defaultText if no translation is available.
        /// If element with given name contains the grammatical number indicator then the most appropriate case will be selected based on
        /// arg0.
        /// </summary>
        /// <param name="name">The SlingPlusElement.ElementName of the control/parameter to translate.</param>
        /// <param name="defaultText">The default text to use if no translation is available.</param>
        /// <param name="arg0">A value used to select the appropriate case.  This is elided in the final string.</param>
        /// <param name="arg1">A value to be inserted into the final string.</param>
        public string TextWithDefault(string name, string defaultText, object arg0, object arg1)
        {
            string ret = Translate(name, defaultText);
            if ((ret.Length > 1) && (ret[0] == '|') && (ret[1] != '|'))
            {
                int value = Convert.ToInt32(arg0);
                GrammaticalNumber number = TranslatorFactory.CalculateGrammaticalNumber(value);
                ret = GetNumericFormatString(number, ret);
            }
            return string.Format(ret, arg0, arg1);
        }

        /// <summary>
        /// Retrieves the translated value for the element with the given name, or defaults to defaultText if no translation is available.
        /// If element with given name contains the grammatical number indicator then the most appropriate case will be selected based on
        /// arg0.
        /// </summary>
        /// <param name="name">The SlingPlusElement.ElementName of the control/parameter to translate.</param>
        /// <param name="defaultText">The default text to use if no translation is available.</param>
        /// <param name="arg0">A value used to select the appropriate case.  This is elided in the final string.</param>
        /// <param name="arg1">A value to be inserted into the final string.</param>
        /// <param name="arg2">A value to be inserted into the final string.</param>
        public string TextWithDefault(string name, string defaultText, object arg0, object arg1, object arg2)
        {
            string ret = Translate(name, defaultText);
            if ((ret.Length > 1) && (ret[0] == '|') && (ret[1] != '|'))
            {
                int value = Convert.ToInt32(arg0);
                GrammaticalNumber number = TranslatorFactory.CalculateGrammaticalNumber(value);
                ret = GetNumericFormatString(number, ret);
            }
            return string.Format(ret, arg0, arg1, arg2);
        }

        /// <summary>
        /// Retrieves the translated value for the element with the given name, or defaults to defaultText if no translation is available.
        /// If element with given name contains the grammatical number indicator then the most appropriate case will be selected based on
        /// arg0.
        /// </summary>
        /// <param name="name">The SlingPlusElement.ElementName of the control/parameter to translate.</param>
        /// <param name="defaultText">The default text to use if no translation is available.</param>
        /// <param name="args">Parameters used to select the appropriate case (first element) and insert any values
        /// in the final string.</param>
        public string TextWithDefault(string name, string defaultText, params object[] args)
        {
            string ret = Translate(name, defaultText);
            if ((ret.Length > 1) && (ret[0] == '|') && (ret[1] != '|'))
            {
                int value;
                if ((args != null) && (args.Length > 0))
                {
                    value = Convert.ToInt32(args[0]);
                }
                else
                {
                    value = 1;
                }
                GrammaticalNumber number = TranslatorFactory.CalculateGrammaticalNumber(value);
                ret = GetNumericFormatString(number, ret);
            }
            return string.Format(ret, args);
        }

        /// <summary>
        /// Collates all indexed elements with the name supplied into a string array of the correct size.
        /// </summary>
        /// <param name="name">The ElementName of the indexed control to translate.</param>
        public string[] IndexedText(string name)
        {
            return IndexedText(name, 0);
        }

        /// <summary>
        /// Collates all indexed elements with the name supplied into a string array of the correct size, or greater than the size if an expectedcount greater than 0 is passed.
        /// </summary>
        /// <param name="name">The ElementName of the indexed control to translate.</param>
        /// <param name="expectedCount">the number of expected items in the indexed control, if there are fewer items in the control, the string array will be padded with empty strings.</param>
        public string[] IndexedText(string name, int expectedCount)
        {
            var indexedTranslations = formTranslations.FindAll(sl => sl.ElementName == name && sl.ControlElement != null);
            var translations = indexedTranslations.OrderBy(item => item.ControlElement).Select(item => item.Text).ToList();
            while (translations.Count < expectedCount)
            {
                translations.Add(string.Empty);
            }
            return translations.ToArray();
        }

        /// <summary>
        /// Retrieves the untranslated string format for the element with the given name and default text for use with later call
        /// to existing string.Format method. 
        /// </summary>
        /// <param name="name">The SlingPlusElement.ElementName of the control/parameter to translate.</param>
        /// <param name="defaultFormatString">Used if no translation is available.</param>
        public string GetFormatStringWithDefault(string name, string defaultFormatString)
        {
            return TextWithDefault(name, defaultFormatString);
        }

        /// <summary>
        /// Retrieves the untranslated string format for the elemen with the given name for use with later call
        /// to existing string.Format method.
        /// </summary>
        /// <param name="name">The SlingPlusElement.ElementName of the control/parameter to translate.</param>
        /// <param name="defaultFormatString">Used if no translation is available.</param>
        /// <param name="value">A value used to select the appropriate grammatical case.</param>
        public string GetFormatStringWithDefault(string name, string defaultFormatString, int value)
        {
            string ret = Translate(name, defaultFormatString);
            if ((ret.Length > 1) && (ret[0] == '|') && (ret[1] != '|'))
            {
                GrammaticalNumber number = TranslatorFactory.CalculateGrammaticalNumber(value);
                ret = GetNumericFormatString(number, ret);
            }
            return ret;
        }

        /// <summary>
        /// Replaces newline and carriage return character patterns with their char forms (important when specifying the default text in the designer)
        /// </summary>
        /// <param name="defaultText"></param>
        /// <returns></returns>
        public static string AdjustSpecialCharacters(string defaultText)
        {
            if (defaultText == null)
            {
                return string.Empty;
            }

            return defaultText.Replace("\\n", "\n").Replace(@"\r", "\r");
        }

        /// <summary>
        /// Translates the given element with the default format, and formats using the String.Format method.
        /// This can be used where the arguments it takes affect grammar and so require translation at that level which wouldn't be possible with Text(..., params object [] args) method.
        /// </summary>
        /// <param name="name">The name of the element to translate.</param>
        /// <param name="defaultFormat">The default format to use with string.Format if no translation exists.</param>
        /// <param name="args">Arguments to pass to String.Format, these as well as differences in format can effect how the format is handled grammatically.</param>
        /// <returns></returns>
        public string TranslateFormat(string name, string defaultFormat, params object[] args)
        {
            return string.Format(Translate(name, defaultFormat), args);
        }
        
        /// <summary>
        /// TranslateWithParent, useful when dealing with translations stored with a parentname and element name.
        /// </summary>
        /// <param name="parentName">The parent name (stored in Slingplus_ControlName) under which the element being searched for is listed.</param>
        /// <param name="childName">The child name (stored in Slingplus_ElementName) to search for.</param>
        /// <param name="defaultText">The default text to display if no translation is available.</param>
        public string TranslateWithParent(string parentName, string childName, string defaultText)
        {
            if (TranslatorFactory.EnableLanguageLogging)
            {
                Log(
                    parentName,
                    null,
                    childName,
                    "string",
                    defaultText
                    );
            }

            return Default(formTranslations.Find(sl => (sl.ControlName == parentName && sl.ElementName == childName)), defaultText);
        }

        /// <summary>
        /// TranslateIndexed, primarily for use with Migrating dbArrays - gets a translation at the correct index in the translations collection.
        /// </summary>
        /// <param name="parentName">The parent name (stored in Slingplus_ControlName) under which the element being searched for is listed.</param>
        /// <param name="index">The ControlElement in the collection to translate.</param>
        /// <param name="defaultText">The default text to display if no translation is available.</param>
        /// <returns></returns>
        public string TranslateIndexed(string parentName, int index, string defaultText)
        {
            if (TranslatorFactory.EnableLanguageLogging)
            {
                Log(
                    parentName,
                    index,
                    null,
                    "string",
                    defaultText
                    );
            }

            return Default(formTranslations.Find(sl => (sl.ControlName == parentName && sl.ControlElement == index)), defaultText);
        }

        public string TranslateAvailableIndexedValues(string name, string defaultText)
        {
            if (TranslatorFactory.EnableLanguageLogging)
            {
                Log(
                    null,
                    0,
                    name,
                    null,
                    defaultText
                    );
            }

            var translations = formTranslations.FindAll(sl => sl.ElementName == name && sl.ControlElement != null);

            if (translations.Count == 0) return defaultText;
            
            translations.Sort((s1, s2) => s1.ControlElement.Value.CompareTo(s2.ControlElement.Value));
            
            var sb = new StringBuilder();
            foreach (var translation in translations)
            {
                sb.Append(translation.Text);
            }

            return sb.ToString();

        }

        internal string TranslateTitle(string defaultText)
        {
            if (TranslatorFactory.EnableLanguageLogging)
            {
                Log(
                    null,
                    null,
                    formName,
                    null,
                    defaultText
                    );
            }

            return Default(formTranslations.Find(sl => sl.ElementName == formName), defaultText);
        }

        internal IEnumerable<Translation> GetControlTranslations(string controlName, IEnumerable<Pair<string, bool>> elementNames)
        {
            if (TranslatorFactory.EnableLanguageLogging)
            {
                foreach (var element in elementNames)
                {
                    string elName = element.First;
                    int? controlElement = element.Second ? 1 : (int?)null;

                    Log(
                        controlName,
                        element.Second ? 1 : (int?)null,
                        element.First,
                        null,
                        null);

                    if (!formTranslations.Any(
                        sl => sl.ControlName == controlName && sl.ElementName == elName &&
                              sl.ControlElement == controlElement))
                    {
                        Logger.Info("Not Found");
                    }
                }
            }
            return formTranslations.Where(sl => sl.ControlName == controlName);
        }


        public string TranslateTypedElement(string type, string elementName, string defaultText)
        {
            if (TranslatorFactory.EnableLanguageLogging)
            {
                Log(
                    null,
                    null,
                    elementName,
                    type,
                    defaultText
                    );
            }

            return Default(formTranslations.Find(sl => (sl.ElementName == elementName && sl.ControlType == type)), defaultText);
        }

        private enum ParseStage
        {
            CaseIndicator,
            AcceptingEndOfCases,
            SkippingString,
            AcceptingString,
            Done
        }
    }
}
