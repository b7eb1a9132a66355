using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ICSharpCode.SharpZipLib.Core;
using log4net;
using log4net.Repository.Hierarchy;
using Evvinia.CEApp.DataSources;
using static Evvinia.Controls.SelectionList;
using Evvinia.Utils;
using BraneRio;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp
{
    /// <summary>
    /// Add-on methods which convert between a code and a select-list item
    /// </summary>
    public static class CodesExtensions
    {
        /// <summary>
        /// Converts this code into a select list item, suitable for inclusion in a select list
        /// </summary>
        /// <param name="code"></param>
        /// <param name="index">index position</param>
        /// <returns>The item that is created from this code</returns>
        public static Item ToSelectionListItem(this Code code, int index)
        {
            return new Item(index, code.LongText, code);
        }
    }

    /// <summary>
    /// Base class for functions that codes/categories apply to. The enumerated classses that
    /// inherit from this class should provide strongly-typed representations of the codes and
    /// categories that map to various landmarks in the program.
    /// </summary>
    public abstract class ApplicableFunctionsBase
    {
        private string functionName;

        private static Dictionary<string, ApplicableFunctionsBase> lookups
            = new Dictionary<string, ApplicableFunctionsBase>();

        public string FunctionName
        {
            get
            {
                return functionName;
            }
            private set
            {
                functionName = value;
            }
        }

        /// <summary>
        /// Initialises this applicable function with the specified function name.
        /// <para/>
        /// The lookup for this function is also initialised.
        /// </summary>
        /// <param name="functionName"></param>
        public ApplicableFunctionsBase(string functionName)
        {
            FunctionName = functionName;
            lookups[FunctionName] = this;
        }

        /// <summary>
        /// Find an applicable function of this name, or returns null if no such
        /// applicable function can be found.
        /// </summary>
        /// <param name="functionName"></param>
        /// <returns></returns>
        public static ApplicableFunctionsBase Lookup(string functionName)
        {
            if (lookups.ContainsKey(functionName))
            {
                return lookups[functionName];
            }
            return null;
        }

        public override string ToString()
        {
            return FunctionName;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            ApplicableFunctionsBase other = obj as ApplicableFunctionsBase;
            if (other == null) return false;

            return this.FunctionName == other.FunctionName;
        }

        public override int GetHashCode()
        {
            return FunctionName.GetHashCode();
        }
    }

    /// <summary>
    /// Base class for a DefaultCode, the down-casted instances of this class then identify
    /// the various tasks that can be performed, such as 'Fail' or 'Pass'
    /// </summary>
    public class DefaultCodesBase
    {
        private string code;

        public static DefaultCodesBase None { get; private set; }

        private static Dictionary<string, DefaultCodesBase> lookups
            = new Dictionary<string, DefaultCodesBase>();
        
        public string Code
        {
            get { return code; }
            private set { code = value; }
        }

        public DefaultCodesBase(string code)
        {
            this.Code = code.ToUpper();
            lookups[Code] = this;
        }

        static DefaultCodesBase()
        {
            None = new DefaultCodesBase("None");
        }

        public static DefaultCodesBase Lookup(string code)
        {
            if (code != null && lookups.ContainsKey(code.ToUpper()))
            {
                return lookups[code.ToUpper()];
            }
            return null;
        }

        public override string ToString()
        {
            return Code;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            DefaultCodesBase other = obj as DefaultCodesBase;
            if (other == null) return false;

            return this.Code == other.Code;
        }

        public override int GetHashCode()
        {
            return Code.GetHashCode();
        }
    }

    /// <summary>
    /// Methods available for the category list
    /// </summary>
    public class CategoryList : List<Category>
    {
        public CategoryList Category(Predicate<Category> filter)
        {
            CategoryList ll = new CategoryList();
            foreach (Category item in this)
            {
                if (filter(item))
                {
                    ll.Add(item);
                }
            }

            return ll;
        }

        public Code Code(DefaultCodesBase defaultCode)
        {
            return Code(code => code.HasDefaultCode(defaultCode));
        }
        
        public Code Code(string statusCodeID)
        {
            return Code(code => code.StatusCodeID == statusCodeID);
        }
        
        public Code Code(Predicate<Code> pred)
        {
            return this
                .SelectMany(cat => cat.Codes)
                .FirstOrDefault(code => pred(code));
        }

        public List<Code> Codes()
        {
            List<Code> ll = new List<Code>();
            foreach (Category item in this)
            {
                ll.AddRange(item.Codes);
            }

            return ll;
        }

        public List<Code> Codes(Predicate<Code> pred)
        {
            List<Code> ll = new List<Code>();
            foreach (Category item in this)
            {
                foreach (Code itm in item.Codes)
                {
                    if (pred(itm))
                    {
                        ll.Add(itm);
                    }
                }
            }

            return ll;
        }
    }

    /// <summary>
    /// This defines a particular category, consisting of several codes.
    /// </summary>
    public class Category
    {
        private ApplicableFunctionsBase applicableFunction;
        private string categoryName;
        private string categoryID;
        private string[] applicableJobTypes;
        private string[] applicableTaskTypes;
        private int displaySequence;
        private string longText;
        private string shortText;
        private List<Code> codes;

        /// <summary>
        /// Convert from a category DAL class to our local representation of the class.
        /// </summary>
        /// <param name="categoryDal"></param>
        /// <param name="codesDal"></param>
        public Category(SCategories categoryDal, SCodesCollection codesDal)
        {
            ApplicableFunction = ApplicableFunctionsBase.Lookup(categoryDal.ApplicableFunction);
            CategoryName = categoryDal.Category;
            CategoryID = categoryDal.Id;
            ApplicableJobTypes = CodesLoader.Splitter(categoryDal.ApplicableJobType);
            Array.Sort(ApplicableJobTypes);
            ApplicableTaskTypes = CodesLoader.Splitter(categoryDal.ApplicableTaskType);
            Array.Sort(ApplicableTaskTypes);
            DisplaySequence = categoryDal.DisplaySequence.Value;

            LongText = categoryDal.GetValue<string>("LongText");
            ShortText = categoryDal.GetValue<string>("ShortText");

            codesDal.Filter = string.Format("CategoryID = '{0}'", CategoryID);
            Codes = new List<Code>();
            foreach (SCodes code in codesDal)
            {
                Codes.Add(new Code(code, this));
            }
        }

        public ApplicableFunctionsBase ApplicableFunction
        {
            get
            {
                return applicableFunction;
            }
            private set
            {
                applicableFunction = value;
            }
        }

        public string CategoryName
        {
            get
            {
                return categoryName;
            }
            private set
            {
                categoryName = value;
            }
        }

        public string CategoryID
        {
            get
            {
                return categoryID;
            }
            private set
            {
                categoryID = value;
            }
        }

        /// <summary>
        /// If the ApplicableJobType is empty, then this category applies to all jobs
        /// </summary>
        public string[] ApplicableJobTypes
        {
            get
            {
                return applicableJobTypes;
            }
            private set
            {
                applicableJobTypes = value;
            }
        }

        public string[] ApplicableTaskTypes
        {
            get
            {
                return applicableTaskTypes;
            }
            private set
            {
                applicableTaskTypes = value;
            }
        }

        public int DisplaySequence
        {
            get
            {
                return displaySequence;
            }
            private set
            {
                displaySequence = value;
            }
        }

        public string LongText
        {
            get
            {
                return longText;
            }
            private set
            {
                longText = value;
            }
        }

        public string ShortText
        {
            get
            {
                return shortText;
            }
            private set
            {
                shortText = value;
            }
        }

        public bool IsValid
        {
            get
            {
                return ApplicableFunction != null;
            }
        }

        public List<Code> Codes
        {
            get
            {
                return codes;
            }
            private set
            {
                codes = value;
            }
        }

        /// <summary>
        /// Determines if this category applies to the specified job type.
        /// </summary>
        /// <param name="jobType"></param>
        /// <returns></returns>
        public bool AppliesToJobType(string jobType)
        {
            // If no job type to test, assume for now the category applies
            // but this may need looking at at a later date
            if (string.IsNullOrEmpty(jobType)) return true;

            // If the list of applicable job types is empty, then the 
            // category applies to all job types
            if (ApplicableJobTypes.Length == 0) return true;

            // Otherwise the category applies if the job type is included in
            // the list
            return (Array.BinarySearch(ApplicableJobTypes, jobType) >= 0);
        }

        public bool AppliesToTaskType(string taskType)
        {
            // If no task type to test, assume for now the category applies
            // but this may need looking at at a later date
            if (string.IsNullOrEmpty(taskType)) return true;

            // If the list of applicable task types is empty, then the 
            // category applies to all task types
            if (ApplicableTaskTypes.Length == 0) return true;

            // Otherwise the category applies if the task type is included in
            // the list
            return (Array.BinarySearch(ApplicableTaskTypes, taskType) >= 0);
        }
    }

    /// <summary>
    /// Describes a code that can be applied in the program.
    /// </summary>
    public class Code : IEquatable<Code>
    {
        /// <summary>
        /// This class contains a set of properties that can be combined with the
        /// HasBehaviour method in order to determine if a particular code has a
        /// particular behaviour.
        /// </summary>
        public static class CommonBehaviour
        {
            public const string Reject = "REJECT";
            public const string Lost = "LOST";
            public const string Canc = "CANC";
            public const string Done = "DONE";
            public const string Fail = "FAIL";
            public const string Na = "NA";
            public const string Part = "PART";
            public const string Pend = "PEND";
            public const string Perm = "PERM";
            public const string Absent = "ABSENT";

            public static readonly string[] FailureBehaviours = new string[] { Fail, Perm };
            public static readonly string[] PermanentBehaviours = new string[] { Done, Perm };
        }

        private string statusCodeName;
        private string statusCodeID;
        private int displaySequence;
        private string[] behaviours;
        private DefaultCodesBase defaultCode;
        private bool showInList;
        private string parentStatusCodeID;
        private string[] applicableItemTypes;
        private XmlDocument codeAttributes;
        private string longText;
        private string shortText;
        private Category category;

        /// <summary>
        /// Convert from a codes DAL class to our local representation of the class.
        /// </summary>
        /// <param name="code"></param>
        /// <param name="category"></param>
        public Code(SCodes code, Category category)
        {
            StatusCodeID = code.Id;
            StatusCodeName = code.StatusCode;
            DisplaySequence = code.DisplaySequence.Value;
            Behaviours = CodesLoader.Splitter(code.Behaviour);
            DefaultCode = DefaultCodesBase.Lookup(code.Def) ?? DefaultCodesBase.None;
            ShowInList = code.ShowInList == "Y";
            ParentStatusCodeID = code.ParentStatus;
            ApplicableItemTypes = CodesLoader.Splitter(code.ApplicableItemTypes);
            CodeAttributes = code.CodeAttributesXml;
            LongText = code.GetValue<string>("LongText");
            ShortText = code.GetValue<string>("ShortText");
            this.Category = category;
        }

        public string StatusCodeName
        {
            get
            {
                return statusCodeName;
            }
            private set
            {
                statusCodeName = value;
            }
        }

        public string StatusCodeID
        {
            get
            {
                return statusCodeID;
            }
            private set
            {
                statusCodeID = value;
            }
        }
        
        public int DisplaySequence
        {
            get
            {
                return displaySequence;
            }
            private set
            {
                displaySequence = value;
            }
        }

        public string[] Behaviours
        {
            get
            {
                return behaviours;
            }
            private set
            {
                behaviours = value;
            }
        }

        private DefaultCodesBase DefaultCode
        {
            get
            {
                return defaultCode;
            }
            set
            {
                defaultCode = value;
            }
        }

        public bool ShowInList
        {
            get
            {
                return showInList;
            }
            private set
            {
                showInList = value;
            }
        }

        public string ParentStatusCodeID
        {
            get
            {
                return parentStatusCodeID;
            }
            private set
            {
                parentStatusCodeID = value;
            }
        }

        /// <summary>
        /// If the ApplicableItemTypes is empty then the code may be used for all item types.
        /// </summary>
        public string[] ApplicableItemTypes
        {
            get
            {
                return applicableItemTypes;
            }
            private set
            {
                applicableItemTypes = value;
            }
        }

        public XmlDocument CodeAttributes
        {
            get
            {
                return codeAttributes;
            }
            private set
            {
                codeAttributes = value;
            }
        }

        public string LongText
        {
            get
            {
                return longText;
            }
            private set
            {
                longText = value;
            }
        }

        public string ShortText
        {
            get
            {
                return shortText;
            }
            private set
            {
                shortText = value;
            }
        }

        public Category Category
        {
            get
            {
                return category;
            }
            private set
            {
                category = value;
            }
        }

        /// <summary>
        /// Determines if the code has the specified behaviour.
        /// </summary>
        /// <param name="behaviourRequired"></param>
        /// <returns></returns>
        public bool HasBehaviour(string behaviourRequired)
        {
            return Array.BinarySearch(Behaviours, behaviourRequired) >= 0;
        }

        /// <summary>
        /// Determings if the code has any of the behaviours stipulated in this
        /// function call.
        /// </summary>
        /// <param name="possibleBehaviours"></param>
        /// <returns></returns>
        public bool HasAnyBehaviour(params string[] possibleBehaviours)
        {
            return possibleBehaviours.Any(HasBehaviour);
        }

        /// <summary>
        /// Determines if the code has a default code that matches the stipulated code
        /// </summary>
        /// <param name="defaultCode"></param>
        /// <returns></returns>
        public bool HasDefaultCode(DefaultCodesBase defaultCode)
        {
            return DefaultCode == defaultCode;
        }

        /// <summary>
        /// Determines if the code applies to a particular item type.
        /// </summary>
        /// <param name="itemType"></param>
        /// <returns></returns>
        public bool AppliesToItemType(string itemType)
        {
            // If no item type to test, assume for now the category applies
            // but this may need looking at at a later date
            if (string.IsNullOrEmpty(itemType)) return true;

            // If the list of applicable job types is empty, then the 
            // category applies to all job types
            if (ApplicableItemTypes.Length == 0) return true;

            // Otherwise the category applies if the job type is included in
            // the list
            return (Array.BinarySearch(ApplicableItemTypes, itemType) >= 0);
        }

        public bool Equals(Code other)
        {
            return StatusCodeID.Equals(other.StatusCodeID, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return StatusCodeID.ToUpper().GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", StatusCodeID, LongText);
        }
    }

    /// <summary>
    /// Provides access to categories and codes from a central store of categories
    /// and codes that is loaded during the Initialisation phase of the program.
    /// </summary>
    public static class CodesLoader
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(CodesLoader));

        private static IDictionary<ApplicableFunctionsBase, CategoryList> categoriesByFunction;
        private static IDictionary<string, Code> codesById;

        public static string[] Splitter(string toSplit)
        {
            if (string.IsNullOrEmpty(toSplit)) return new string[] { };

            var behaviours = toSplit
                .Split(';')
                .Select(s => s.ToUpper().Trim())
                .OrderBy(s => s);

            return behaviours.ToArray();
        }

        public static void Initialise<FunctionType, CodeType>(bool referenceDataAvailable)
        {
            if (referenceDataAvailable)
            {
                DefaultingDictionary<ApplicableFunctionsBase, CategoryList> loadedCategories = new DefaultingDictionary<ApplicableFunctionsBase, CategoryList>(() => new CategoryList());

                SCategoriesQuery cats = new SCategoriesQuery("cat");
                STypeDescriptionQuery cattype = new STypeDescriptionQuery("cattype");
                cats.InnerJoin(cattype)
                    .On(cats.Id == cattype.CodeID);

                cats.Select(cats.Id, cats.ApplicableFunction, cats.Category, cats.ApplicableJobType, cats.ApplicableTaskType, cats.DisplaySequence, cats.CategoryAttributes);
                cats.Select(cattype.LongText, cattype.ShortText);
                cats.Where(cattype.LanguageID == Program.BaseConfig.ActiveSettings.DefaultLanguageCode);
                cats.OrderBy(cats.DisplaySequence.Ascending);

                SCodesQuery codes = new SCodesQuery("codes");
                STypeDescriptionQuery codestype = new STypeDescriptionQuery("codestype");

                codes.InnerJoin(codestype)
                    .On(codes.Id == codestype.CodeID);

                codes.Select(codes.Id, codes.CategoryID, codes.StatusCode, codes.DisplaySequence, codes.Behaviour, codes.Def, codes.ShowInList, codes.ParentStatus, codes.ApplicableItemTypes, codes.CodeAttributes);
                codes.Select(codestype.LongText, codestype.ShortText);
                codes.Where(codestype.LanguageID == Program.BaseConfig.ActiveSettings.DefaultLanguageCode);
                codes.OrderBy(codes.DisplaySequence.Ascending);

                SCategoriesCollection categories = new SCategoriesCollection();
                try
                {
                    SCodesCollection mCodes = new SCodesCollection();
                    try
                    {
                        categories.Load(cats);
                        mCodes.Load(codes);

                        foreach (SCategories row in categories)
                        {
                            Category cat = new Category(row, mCodes);
                            if (cat.IsValid)
                            {
                                loadedCategories[cat.ApplicableFunction].Add(cat);
                            }
                            else
                            {
                                Log.WarnFormat("Unexpected Applicable Function {0}.", row.ApplicableFunction);
                            }
                        }

                        categoriesByFunction = loadedCategories;
                        codesById = new Dictionary<string, Code>(
                            loadedCategories
                                .SelectMany(cat => cat.Value)
                                .SelectMany(cat => cat.Codes)
                                .Distinct()
                                .ToDictionary(code => code.StatusCodeID.ToUpper()));
                    }
                    finally
                    {
                        if (mCodes != null)
                        {
                            mCodes.Dispose();
                        }
                    }
                }
                finally
                {
                    if (categories != null)
                    {
                        categories.Dispose();
                    }
                }
            }
        }

        public static CategoryList Categories(ApplicableFunctionsBase applicableFn)
        {
            return Categories(applicableFn, null);
        }

        public static CategoryList Categories(ApplicableFunctionsBase applicableFn, string JobType)
        {
            return categoriesByFunction[applicableFn]
                .Category(cat => cat.AppliesToJobType(JobType));
        }

        public static CategoryList Categories(ApplicableFunctionsBase applicableFn, string JobType, string TaskType)
        {
            return categoriesByFunction[applicableFn]
                .Category(cat => cat.AppliesToJobType(JobType) && cat.AppliesToTaskType(TaskType));
        }

        public static CategoryList Categories(ApplicableFunctionsBase applicableFn, string JobType, string TaskType, string itemType, bool forListOnly)
        {
            return categoriesByFunction[applicableFn]
                .Category(cat => cat.AppliesToJobType(JobType) && cat.AppliesToTaskType(TaskType) && cat.Codes.Exists(cd => (!forListOnly || cd.ShowInList) && cd.AppliesToItemType(itemType)));
        }

        public static Code Code(string statusCodeId, ApplicableFunctionsBase applicableFn)
        {
            Code foundCode = null;
            if (statusCodeId != null)
            {
                codesById.TryGetValue(statusCodeId.ToUpper(), out foundCode);
            }

            if (foundCode == null || foundCode.Category.ApplicableFunction != applicableFn)
            {
                return null;
            }

            return foundCode;
        }
    }
}
