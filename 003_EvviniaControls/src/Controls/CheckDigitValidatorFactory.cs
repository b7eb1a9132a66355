/*
 * Maps a validator name or enum value to an ICheckDigit that judges a string by its last
 * character. The string overload parses the name case-insensitively and passes the enum to the
 * switch overload, so every path ends in one of three validators, with PassCheckDigit as the
 * fallback.
 */
using System;

namespace Evvinia.Controls
{
    public static class CheckDigitValidatorFactory
    {
        public enum CheckDigitValidators
        {
            Default,
            EndsWithK,
            LastDigitIsEven
        }

        public static ICheckDigit Create(CheckDigitValidators checkDigitV)
        {
            // Any value not matched falls to PassCheckDigit, including Default and undefined
            // numeric enum values.
            switch (checkDigitV)
            {
                case CheckDigitValidators.EndsWithK:
                    return new EndsWithK();
                    
                 case CheckDigitValidators.LastDigitIsEven:
                    return new LastDigitIsEven();
                default:
                    return new PassCheckDigit();
                    
            }
        }
        public static ICheckDigit Create(string checkDigitV)
        {
            try
            {
                // Enum.Parse also accepts numeric text, so "1" selects EndsWithK, while "7" parses
                // to an undefined value that the switch sends to PassCheckDigit.
                CheckDigitValidators cdValidator = (CheckDigitValidators)Enum.Parse(typeof(CheckDigitValidators), checkDigitV, true);
                return Create(cdValidator);
            }
            catch (Exception x)
            {
                // Unknown names, empty text or null throw in the parse; the error is only written
                // to the console, and the accept-all validator is returned.
                Console.WriteLine(x);
            }
            return Create(CheckDigitValidators.Default);

        }

    }

    public class EndsWithK : ICheckDigit
    {
        public bool Validate(String validationElement)
        {
            // The comparison is case-sensitive, so "12k" fails.
            return validationElement.EndsWith("K");

        }

    }

    public class LastDigitIsEven : ICheckDigit
    {
        public bool Validate(String validationElement)
        {
            // An empty string has no last character and fails.
            if (validationElement.Length == 0)
                return false;
            String lastDigit = validationElement.Substring(validationElement.Length - 1);

            bool isOdd = false;
            // Returns true only when the last character parses as an even number, e.g. "1234"
            // passes and "1235" fails. A non-numeric final character such as "K" throws
            // FormatException, which is logged and leaves the result false.
            try
            {
                Int16 even = Convert.ToInt16(lastDigit);
                isOdd = ((even & 0x01) == 0);
            }
            catch (FormatException fe)
            {
                Console.WriteLine(fe);
            }
            return isOdd;

        }

    }

    public class PassCheckDigit : ICheckDigit
    {


        public bool Validate(String validationElement)
        {
            return true;

        }
    }
}
