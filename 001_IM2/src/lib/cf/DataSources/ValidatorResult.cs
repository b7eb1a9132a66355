/*
 * Validation result type plus two IDataInterchange adapters: one that answers every read with an
 * empty string, accepts every value and refuses every write, and one that reads and writes a
 * wrapped object's members through BaseValues reflection helpers.
 */
using System;

namespace Evvinia.CEApp.DataSources
{
    public class ValidatorResult
    {
        /// <summary>
        /// Private, so outside code must pass a result and message or use the shared OK instance.
        /// </summary>
        private ValidatorResult()
        {
            Result = HandlerResult.OK;
            ValidationMessage = String.Empty;
        }

        public ValidatorResult(HandlerResult result, string message)
        {
            Result = result;
            ValidationMessage = message;
        }

        public HandlerResult Result { get; private set; }
        public String ValidationMessage { get; private set; }
        /// <summary>
        /// Shared static instance, also returned by EmptyValues.ValidateValue; it is a writable
        /// field, not readonly.
        /// </summary>
        public static ValidatorResult OK = new ValidatorResult(HandlerResult.OK, String.Empty);
    }

    public class EmptyValues : IDataInterchange
    {
        #region IDataInterchange Members

        public string TypeName
        {
            get { return "EmptyParameterValues"; }
        }

        public string GetValue(string key, string path)
        {
            return String.Empty;
        }

        public ValidatorResult ValidateValue(string checkType, string value)
        {
            return ValidatorResult.OK;
        }

        /// <summary>
        /// Returns false to report that nothing was stored.
        /// </summary>
        public bool SetValue(string key, string path, Object value)
        {
            return false;
        }

        #endregion
    }

    public class ValueWrapper : BaseValues
    {
        private readonly Object toWrap;
        private readonly string wrapperName;

        public ValueWrapper(object toWrap, string wrapperName)
        {
            this.toWrap = toWrap;
            this.wrapperName = wrapperName;
        }

        /// <summary>
        /// Reads pass both key and path to the reflection helper, whereas SetValue passes only the
        /// key.
        /// </summary>
        public override string GetValue(string key, string path)
        {
            return ReflectSimpleValue(toWrap, key, path);
        }

        public override bool SetValue(string key, string path, object value)
        {
            return ReflectSimpleSetValue(toWrap, key, value);
        }

        public override string TypeName
        {
            get { return wrapperName; }
        }
    }
}
