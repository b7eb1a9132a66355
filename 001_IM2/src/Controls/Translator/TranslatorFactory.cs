using System.Collections.Generic;
using System.Data.SqlServerCe;
using System;
using Evvinia.Utils;

namespace Evvinia.CEApp
{
    /// <summary>
    /// Translation messages are loaded from the reference DB at startup.  Each screen can request their
    /// messages.  This may be better served by loading the translations for each form as we need it, though for all regular forms, this
    /// will consist of about 16000 messages in aggregate - normally the device doesn't have space for much more than that in RAM.
    /// </summary>
    public static class TranslatorFactory
    {
        internal static string LanguageID { get; private set; }
        internal static bool EnableLanguageLogging { get; private set; }
        internal static bool DummyTranslations { get; private set; }

        /// <summary>
        /// Because we can't have initialised-reference-style dictionaries that construct themselves,
        /// and the interfaces/extension methods don't work well (different classes), create one of these
        /// to tack onto the end of your dictionary, and it will automatically yield an empty collection
        /// every time you ask it for a key it doesn't have.
        /// 
        /// THIS IS TO BE DONE ONLY AT YOUR OWN RISK!
        /// </summary>
        static readonly IDictionary<string, List<Translation>> TranslationsByForm = 
            new DefaultingDictionary<string, List<Translation>>(() => new List<Translation>());

        public const string GlobalClassName = "GLOBAL";

        /// <summary>
        /// Called by Startup.Common, this routine will cache translation data for the known language from the reference database.  Code will eventually
        /// start asking for specific forms and those will be loaded automatically as needed
        /// </summary>
        public static void Initialise(bool referenceDataAvailable)
        {
            // We allow the translations to be active for all languages, allowing you to test in-place (side-by-side)
            LanguageID = Program.BaseConfig.ActiveSettings.DefaultLanguageCode;
            
            if (Program.BaseConfig.DummyTranslations)
                DummyTranslations = true;

            EnableLanguageLogging = Program.BaseConfig.EnableLanguageLogging;

            if (referenceDataAvailable)
            {
                // Rapid reinit (in the unit test)
                foreach (var list in TranslationsByForm.Values)
                {
                    list.Clear();
                }

                // Load all translations from the reference database, and do a one-time sort for the forms we know about.
                using (var conn = new SqlCeConnection(Program.DatabaseStrategy.ConnectionString))
                {
                    conn.Open();
                    using (var command = conn.CreateCommand())
                    {
                        command.CommandText = "S_Language";
                        command.CommandType = System.Data.CommandType.TableDirect;

                        var currentVersion = AppGlobals.IM2Version;

                        using (var rdr = command.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                string langID = (string)rdr["LanguageID"];
                                string verStr = (string)rdr["MinAppVer"];
                                Version textVer = new Version(verStr);
                                string controlType = rdr.GetValue<string>("ControlType");

                                if (langID == LanguageID && textVer <= currentVersion && controlType != "MenuItem")
                                {
                                    string f = (string)rdr["FormName"];
                                    string c = (string)rdr["ControlName"];
                                    string t = (string)rdr["Text"];
                                    string en = rdr.GetValue<string>("ElementName");
                                    int? ce = rdr.GetNullableValue<int>("ControlElement");

                                    var trans = new Translation(c, ce, en, controlType, t);

                                    TranslationsByForm[f].Add(trans);
                                }
                            }
                        }
                    }
                }
            }

            // The sync profiles are hidden by the UI, but use language constants for exception messages so it might as well
            Evvinia.Synchronization.Client.SyncProfiles.ResetTranslator();
        }

        /// <summary>
        /// Scrambles the text for rapid visibility testing of translation - it attempts to preserve grammar, spelling and word length, but the characters, etc. are strange.
        /// </summary>
        public static string ApplyDummyTranslation(string text)
        {
            string result = text;

            if (DummyTranslations)
                result = RotateCharacters(result, "a", "e", "i", "y", "o", "u");

            return result;
        }

        private static string RotateCharacters(string mainText, params string[] charArray)
        {
            mainText = mainText.Replace(charArray[charArray.Length - 1].ToLower(), "@!~#~!@");
            for (int i = charArray.Length - 2; i >= 0; i--)
                mainText = mainText.Replace(charArray[i].ToLower(), charArray[i + 1].ToLower());

            mainText = mainText.Replace("@!~#~!@", charArray[0].ToLower());

            mainText = mainText.Replace(charArray[charArray.Length - 1].ToUpper(), "@!~#~!@");
            for (int i = charArray.Length - 2; i >= 0; i--)
                mainText = mainText.Replace(charArray[i].ToUpper(), charArray[i + 1].ToUpper());

            mainText = mainText.Replace("@!~#~!@", charArray[0].ToUpper());

            return mainText;
        }

        /// <summary>
        /// Create a new translator by passing in the name of the method by which the translations are known.  Normally, this
        /// will be through the direct detail form entry mechanism as entered in the translation tables. Unknown screens
        /// yield an empty translator that does nothing.
        /// </summary>
        /// <param name="formName"></param>
        public static ITranslator ForName(string formName)
        {
            return new Translator(formName, TranslationsByForm[formName]);
        }

        /// <summary>
        /// Address the global translation - useful for macro and general purpose terms that aren't related to any particular screen
        /// </summary>
        public static ITranslator ForGlobal()
        {
            return new Translator("GLOBAL", TranslationsByForm[GlobalClassName]);
        }

        /// <summary>
        /// This routine applies the language's rules to break down the "Value" into its correct Grammatical Number, from which we can choose the right grammatical ending
        /// where there are multiple alternatives.
        /// </summary>
        /// <remarks>
        /// In English, the Grammatical Number is a little unusual - zero yields a plural ending.  This is just because of the way that the English Language works,
        /// meaning that you ask the question "how many questions?" and if the answer is zero then you say plural.  For example ">= 1 Wagons" OR "0 Wagons" - 
        /// you would take the plural choice on zero, then singular above that.  Not British, but written that way
        /// </remarks>
        public static GrammaticalNumber CalculateGrammaticalNumber(int Value)
        {
            switch (LanguageID)
            {
                case "en-US": // English - useful for testing
                case "en-GB": // English
                case "nn-NO": // Norwegian
                default:
                    switch (Value)
                    {
                        case 0:
                            return GrammaticalNumber.Nullar;
                        case 1:
                            return GrammaticalNumber.Singular;
                        default:
                            return GrammaticalNumber.Plural;
                    }
            }
        }

        public static string ChooseGrammaticalNumberFormat(int Value, string Nullar, string Singular, string Dual, string Paucal, string Plural)
        {
            switch (CalculateGrammaticalNumber(Value))
            {
                case GrammaticalNumber.Nullar: return Nullar;
                case GrammaticalNumber.Singular: return Singular;
                case GrammaticalNumber.Dual: return Dual;
                case GrammaticalNumber.Paucal: return Paucal;
                case GrammaticalNumber.Plural: return Plural;
                default:
                    return Plural;
            }
        }
    }
}
