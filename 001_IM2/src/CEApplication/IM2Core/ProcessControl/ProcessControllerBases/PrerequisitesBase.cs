/*
 * Turns a small script of prerequisite commands into a tree of conditions and evaluates it against
 * a data object. On the first Execute, FluentScript.Eval calls back into this class through the
 * names in Methods. Case and Otherwise open a case, ForAny and ForAll open an Or or And group
 * inside it, and State, This, True, False and subclass methods add tests to the open group.
 * PrerequisiteDone folds the open group and case into the WhenCommand. PrerequisiteDataBase
 * carries the data being checked and keeps the message of the latest failed assertion.
 */
namespace Evvinia.CEApp.ProcessControl.ProcessControllerBases {
	using System;
	using System.Collections.Generic;
	using Language;
	using Menu;
	using Evvinia.Utils;

	/// <summary>
	/// Holds the data a check runs against and the latest failure message; its observer members are
	/// empty stubs, which lets it be attached to a SentryLogic.
	/// </summary>
	public class PrerequisiteDataBase : IMessageProcessObserver {
		public string FailureMessage { get; private set; }

		public PrerequisiteDataBase() {
			FailureMessage = string.Empty;
		}

		/// <summary>
		/// Sets the message only when the condition fails and never clears it on success, so after
		/// several calls FailureMessage holds the last failure's text.
		/// </summary>
		public bool Assert(bool condition, string conditionMessage) {
			if (!condition) {
				FailureMessage = conditionMessage;
			}
			return condition;
		}

		/// <summary>
		/// Attaches itself before running the sentry. A Second value of 0 in the sentry's
		/// WorkflowResult counts as a pass; any other value sets FailureMessage from the
		/// prerequisite settings text chosen by the current UserErrorMessage.
		/// </summary>
		public bool Assert(SentryLogic sentry) {
			sentry.Attach(this);
			sentry.RunSentry();

			if (sentry.WorkflowResult.Second == 0) {
				return true;
			}

			FailureMessage = Evvinia.CEApp.Language.UserErrorMessage.GetPrerequisiteSettings(this.UserErrorMessage);
			return false;
		}

		public UserErrorMessages UserErrorMessage { get; set; }
		public int ResultCode { get; set; }
		public void Update(IProcessControlUI f) {}
		public void Loading(IProcessControlUI f) {}
        public virtual MenuItem PreferredMenuItemForForm(IProcessControlUI f) { return null; }
        public MenuItem PreferredMenuItem() { return null; }

		/// <summary>
		/// Always false: this observer offers no read-only mode.
		/// </summary>
		public bool ReadOnlyModeSupported {
			get { return false; }
		}

		public bool IsReadOnly { get; set; }
	}

	/// <summary>
	/// Subclasses supply the script text and CasePredicate, and can add script methods and test
	/// functions through the virtual dictionaries.
	/// </summary>
	public abstract class PrerequisitesBase<TPrerequisiteData> : IFluentScriptable
		where TPrerequisiteData : PrerequisiteDataBase {
		protected delegate FunctionCommand<bool?, TPrerequisiteData> PrequesiteMethodGenerator(
			FluentParseParameter[] parameters);

		private readonly string unParsedPrerequisites;
		private bool parsed;
		private readonly WhenCommand<bool?, TPrerequisiteData> parsedPrequisites;
		/// <summary>
		/// Parse state: the predicate and And list of the case being built, and the group inside it
		/// that receives new tests; the case fields are null between cases.
		/// </summary>
		private Predicate<TPrerequisiteData> currentCase;
		private WhileResult<bool?, TPrerequisiteData> currentCaseList;
		private FluentCommandList<bool?, TPrerequisiteData> currentCaseFor;

		private static readonly IDictionary<string, PrequesiteMethodGenerator> NoMethods;
		private static readonly IDictionary<string, Func<TPrerequisiteData, bool?>> NoFunctions;
		/// <summary>
		/// Static, so there is one cache per TPrerequisiteData type, filled from the
		/// SpecificStateFunctions of whichever instance reads StateFunctions first.
		/// </summary>
		private static IDictionary<string, Func<TPrerequisiteData, bool?>> cachedStateFunctions;

		protected string Name {
			get { return GetType().Name; }
		}

		private ITranslator translator;
		/// <summary>
		/// Looked up once, on first use, by the concrete class name.
		/// </summary>
		protected ITranslator Translator {
			get {
				if (translator == null) {
					translator = TranslatorFactory.ForName(Name);
				}
				return translator;
			}
		}

		protected virtual IDictionary<string, PrerequisitesBase<TPrerequisiteData>.PrequesiteMethodGenerator> SpecificMethods {
			get { return NoMethods; }
		}

		protected virtual IDictionary<string, Func<TPrerequisiteData, bool?>> SpecificStateFunctions {
			get { return NoFunctions; }
		}

		protected virtual IDictionary<string, Func<TPrerequisiteData, bool?>> ThisFunctions {
			get { return NoFunctions; }
		}

		/// <summary>
		/// Rebuilt on every read. Subclass methods are written after the built-in names, so a
		/// subclass key such as "State" replaces the built-in one. Each subclass method is wrapped
		/// so that its command goes into the group opened by the latest ForAny or ForAll.
		/// </summary>
		IDictionary<string, ScriptMethod> IFluentScriptable.Methods {
			get {
				var methods = new Dictionary<string, ScriptMethod>() {
					{ "Prereq", InitialisePrerequisites },
					{ "Case", PrerequisiteCase },
					{ "Otherwise", PrerequisiteOtherwise },
					{ "ForAny", PrerequisiteForAny },
					{ "ForAll", PrerequisiteForAll },
					{ "State", PrerequisiteState },
					{ "This", PrerequisiteThis },
					{ "True", PrerequisiteTrue },
					{ "False", PrerequisiteFalse },
				};

				foreach (var method in SpecificMethods) {
					PrequesiteMethodGenerator generator = method.Value;
					methods[method.Key] = delegate(FluentParseParameter[] parameters) {
						FunctionCommand<bool?, TPrerequisiteData> command = generator(parameters);
						currentCaseFor.AddCommand(command);
					};
				}
				return methods;
			}
		}

		private IDictionary<string, Func<TPrerequisiteData, bool?>> StateFunctions {
			get {
				if (cachedStateFunctions == null) {
					cachedStateFunctions = new Dictionary<string, Func<TPrerequisiteData, bool?>>(SpecificStateFunctions);
				}
				return cachedStateFunctions;
			}
		}

		static PrerequisitesBase() {
			NoMethods = new Dictionary<string, PrequesiteMethodGenerator>();
			NoFunctions = new Dictionary<string, Func<TPrerequisiteData, bool?>>();
		}

		protected PrerequisitesBase(string preRequisites) {
			unParsedPrerequisites = preRequisites;
			parsedPrequisites = new WhenCommand<bool?, TPrerequisiteData>("Prerequisites");
			parsed = false;

			currentCase = null;
			currentCaseList = null;
			currentCaseFor = null;
		}

		protected abstract Predicate<TPrerequisiteData> CasePredicate(string currentCase);

		/// <summary>
		/// Parses lazily on the first call, and a null result from the case tree counts as a failed
		/// prerequisite.
		/// </summary>
		protected bool Execute(TPrerequisiteData data) {
			if (!parsed) {
				Parse();
			}

			bool? result = parsedPrequisites.Execute(data);
			
			return result != null ? result.Value : false;
		}

		/// <summary>
		/// Eval leaves the last case open because only a following Case or Otherwise closes one,
		/// hence the trailing PrerequisiteDone.
		/// </summary>
		private void Parse() {
			FluentScript.Eval(this, unParsedPrerequisites);
			PrerequisiteDone();

			parsed = true;
		}

		private void InitialisePrerequisites(params FluentParseParameter[] parameters) {
		}

		/// <summary>
		/// Closes any previous case first. The first parameter names the case, and CasePredicate
		/// turns that name into the test that selects it.
		/// </summary>
		private void PrerequisiteCase(params FluentParseParameter[] parameters) {
			PrerequisiteDone();
			string caseIdentifier = parameters[0].StrValue;

			currentCase = CasePredicate(caseIdentifier);

			currentCaseList = new And<TPrerequisiteData>("Case " + caseIdentifier);
		}

		/// <summary>
		/// Opens a case whose predicate accepts any data.
		/// </summary>
		private void PrerequisiteOtherwise(params FluentParseParameter[] parameters) {
			PrerequisiteDone();
			
			currentCase = delegate(TPrerequisiteData pd) {
				return true;
			};
			currentCaseList = new And<TPrerequisiteData>("Otherwise");
		}

		/// <summary>
		/// An identifier with no entry in StateFunctions becomes a test that always passes, so
		/// State "X" with no function for X never blocks.
		/// </summary>
		private void PrerequisiteState(params FluentParseParameter[] parameters) {
			string identifier = parameters[0].StrValue;

			Func<TPrerequisiteData, bool?> function;
			if (!StateFunctions.TryGetValue(identifier, out function)) {
				function = delegate(TPrerequisiteData pd) {
					return true;
				};
			}

			currentCaseFor.AddCommand(new FunctionCommand<bool?, TPrerequisiteData>(
										  "State " + parameters[0].StrValue, function));
		}

		/// <summary>
		/// Same as State, but looked up in ThisFunctions, which is read fresh and not cached.
		/// </summary>
		private void PrerequisiteThis(params FluentParseParameter[] parameters) {
			string identifier = parameters[0].StrValue;

			Func<TPrerequisiteData, bool?> function;
			if (!ThisFunctions.TryGetValue(identifier, out function)) {
				function = delegate(TPrerequisiteData pd) {
					return true;
				};
			}

			currentCaseFor.AddCommand(new FunctionCommand<bool?, TPrerequisiteData>(
										  "This " + parameters[0].StrValue, function));
		}

		private void PrerequisiteTrue(params FluentParseParameter[] parameters) {
			currentCaseFor.AddCommand(new FunctionCommand<bool?, TPrerequisiteData>("True",
																					delegate(TPrerequisiteData pd) {
				return true;
			}));
		}

		private void PrerequisiteFalse(params FluentParseParameter[] parameters) {
			currentCaseFor.AddCommand(new FunctionCommand<bool?, TPrerequisiteData>("True",
																					delegate(TPrerequisiteData pd) {
				return false;
			}));
		}

		/// <summary>
		/// Moves the previous group into the current case before opening a new Or group.
		/// </summary>
		private void PrerequisiteForAny(params FluentParseParameter[] parameters) {
			if (currentCaseFor != null) {
				currentCaseList.AddCommand(currentCaseFor);
			}

			currentCaseFor = new Or<TPrerequisiteData>("ForAny");
		}

		private void PrerequisiteForAll(params FluentParseParameter[] parameters) {
			if (currentCaseFor != null) {
				currentCaseList.AddCommand(currentCaseFor);
			}

			currentCaseFor = new And<TPrerequisiteData>("ForAll");
		}

		/// <summary>
		/// Does nothing unless a case is open. Otherwise it moves the open group into the case
		/// list, adds the case and its predicate to the WhenCommand in script order, and clears the
		/// state so the next case starts empty.
		/// </summary>
		protected void PrerequisiteDone() {
			if (currentCase != null && currentCaseList != null) {
				if (currentCaseFor != null) {
					currentCaseList.AddCommand(currentCaseFor);
					currentCaseFor = null;
				}

				parsedPrequisites.AddCase(currentCase, currentCaseList);

				currentCase = null;
				currentCaseList = null;
			}
		}

		/// <summary>
		/// Returns the unparsed script text.
		/// </summary>
		public override string ToString() {
			return unParsedPrerequisites;
		}
	}
}
