using System;
namespace Evvinia.Utils
{
    public static class HelperUtils
    {
        //Give a left and right delimiter, it will return whatever value is found in between.  An empty value will return a null.
        //Wasn't sure if you wanted a blank for something in between a pair of delimiters so I went with that.
        public static string ValueDelimitedBy(char left, char right, string value)
        {
            string outValue = null;
            int startPos = value.IndexOf(left);
            int endPos = value.IndexOf(right);
            if (startPos > 0 && endPos > 0)
            {
                startPos++; //The string can't start with value.  It will always be appended with something, so this shouldn't be a problem.
                outValue = value.Substring(startPos, endPos - startPos);
            }
            //No value means no value was found, not an empty value.
            return outValue;
        }

        public static bool Contains(string root, string element)
        {
            bool result = root.IndexOf(element) != -1;
            return result;
        }

        public static string Right(this String value, int characters)
        {
            int realcharacters = Math.Min(characters, value.Length);
            return value.Substring(value.Length - realcharacters, realcharacters);
        }

        public static string Left(this String value, int characters)
        {
            return value.Substring(0, Math.Min(characters, value.Length));
        }

        public enum InputMethod
        {
            None, Scanned, Keyed,
            Dictated,
            // typed and entered; one typed and not yet entered is Keyboard (QuestionnaireForm saves it when the question is left)
            Manual,
            // other names of the same ways in
            NONE = None, NotDefined = None, Unknown = None,
            SCANNED = Scanned, SCANNING = Scanned, Scanner = Scanned, Barcode = Scanned,
            KEYED = Keyed, KEYPRESS = Keyed, Keyboard = Keyed
        }

        //This is a simplified version that just removes the first open brace and last ending brace
        public static String RemoveOuterBraces(String inputValue)
        {
            String workingValue = inputValue;
            if (Contains(inputValue, "(") && Contains(inputValue, ")"))
            {
                //remove first open brace
                int firstOpen = workingValue.IndexOf('(');
                workingValue = workingValue.Remove(firstOpen, 1);

                //find last ending brace
                int pos = firstOpen;
                int lastClose = firstOpen;
                do
                {
                    pos = workingValue.IndexOf(')', pos + 1);
                    if (pos > 0)
                    {
                        lastClose = pos;
                    }
                } while (pos > 0);

                //remove the last ending brace
                workingValue = workingValue.Remove(lastClose, 1);
            }
            else
            {
                throw new ArgumentException("Mismatched Parentheses");
            }

            return workingValue;
        }
    }
}
