using System;
using System.Collections.Generic;
using Evvinia.Utils;

namespace Evvinia.Controls
{
    /// <summary>
    /// Container class for all the data known about some input to an input field
    /// </summary>
    public class ValidationResult
    {
        /// <summary>
        /// The Identifier Type
        /// </summary>
        private string identifiertype;

        /// <summary>
        /// The Identifier Subtype
        /// </summary>
        private string identifiersubtype;

        /// <summary>
        /// The type of input method used (scanner or keyboard)
        /// </summary>
        private HelperUtils.InputMethod inputMethod;

        /// <summary>
        /// Boolean indicating if checkdigit passed
        /// </summary>
        private bool checkDigitPassed;

        /// <summary>
        /// Boolean indicating if format passed
        /// </summary>
        private bool formatPassed;

        /// <summary>
        /// Boolean indicating if Regular expression passed
        /// </summary>
        private bool regularExpressionPassed;

        /// <summary>
        /// Boolean indicating if Symbology was OK
        /// </summary>
        private bool symbologyOK;

        /// <summary>
        /// The result of the ValidationProccess can be the barcode, the keyboard
        /// input, or it can be modified in the Validation proccess to be used as
        /// a sort of hook. 
        /// </summary>
        private string result;

        /// <summary>
        /// The result that will actually be shown to the user, it will not be a
        /// mofication but rather if there's asterisks need to be put it or
        /// something.
        /// </summary>
        private string displayedResult;

        /// <summary>
        /// The custom value captures. This is a dictionary of all the captures named in the
        /// validators. They allow dual use functionality such as all the numbers of a
        /// barcode when entered as a barcode as well as letters a-z if 
        /// entered by some other means.
        /// </summary>
        private Dictionary<string, string> captures;

        #region Constructors        
        /// <summary>
        /// Initialises a new empty instance of the <see cref="ValidationResult"/> class.
        /// </summary>
        public ValidationResult()
            :this("", "")
        {
            this.Captures = new Dictionary<string, string>();
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="ValidationResult"/> class.
        /// </summary>
        /// <param name="identifiertype">The Identifier Type</param>
        /// <param name="identifiersubtype">The Identifier Subtype</param>
        public ValidationResult(string identifiertype, string identifiersubtype)
        {
            this.RegularExpressionPassed = this.FormatPassed = this.SymbologyOK = this.CheckDigitPassed = true;
            this.IdentifierType = identifiertype;
            this.IdentifierSubType = identifiersubtype;
            this.InputMethod = HelperUtils.InputMethod.Unknown;
            this.Captures = new Dictionary<string, string>();

        }
        #endregion


        /// <summary>
        /// Gets a value indicating whether everything has been validated
        /// </summary>
        public bool Validated
        {
            get { return this.SymbologyOK && this.RegularExpressionPassed && this.FormatPassed && this.CheckDigitPassed; }
        }


        /// <summary>
        /// Gets or sets the type of input method used to enter data (scanner or keyboard)
        /// </summary>
        public HelperUtils.InputMethod InputMethod
        {
            get { return this.inputMethod; }
            set { this.inputMethod = value; }
        }

        /// <summary>
        /// Gets or sets IdentifierType
        /// </summary>
        public string IdentifierType
        {
            get
            {
                if (this.Validated)
                {
                    return this.identifiertype;
                }
                else
                {
                    return "-no match-";
                }
            }
            set { this.identifiertype = value; }
        }

        /// <summary>
        /// Gets or sets IdentifierSubType
        /// </summary>
        public string IdentifierSubType
        {
            get
            {
                if (this.Validated)
                {
                    return this.identifiersubtype;
                }
                else
                {
                    return "-no match-";
                }
            }
            set { this.identifiersubtype = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a Check Digit Passed.
        /// </summary>
        public bool CheckDigitPassed
        {
            get { return this.checkDigitPassed; }
            set { this.checkDigitPassed = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Format Passed.
        /// </summary>
        public bool FormatPassed
        {
            get { return this.formatPassed; }
            set { this.formatPassed = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Regular Expression Passed.
        /// </summary>
        public bool RegularExpressionPassed
        {
            get { return this.regularExpressionPassed; }
            set { this.regularExpressionPassed = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Symbology was OK.
        /// </summary>
        public bool SymbologyOK
        {
            get { return this.symbologyOK; }
            set { this.symbologyOK = value; }
        }

        /// <summary>
        /// Gets or sets the result.
        /// Result is a generic holder for some input
        /// asterisks or /t chars will alter the result also
        /// 
        /// this is done so that the full input can be used as a navigation
        /// function while displaying something different to the user. NOTE: the 
        /// result and the displayed result can happily be the same thing also
        /// </summary>
        public string Result
        {
            get { return this.result; }
            set { this.result = value; }
        }

        /// <summary>
        /// Gets or sets the EnteredResult
        /// 
        /// this is done so that the full input can be used as a navigation
        /// function while displaying something different to the user. NOTE: the 
        /// result and the displayed result can happily be the same thing also
        /// </summary>
        public string DisplayedResult
        {
            get { return this.displayedResult; }
            set { this.displayedResult = value; }
        }

        /// <summary>
        /// A list of user captures, can be anything.
        /// </summary>
        public Dictionary<string, string> Captures
        {
            get { return this.captures; }
            private set { this.captures = value; }
        }
    }

    public class ValidatorEventArgs : EventArgs
    {
    }
}
