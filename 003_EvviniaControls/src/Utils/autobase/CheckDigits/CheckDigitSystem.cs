/*
 * Validates codes against check-digit rules described by a regular expression and a small command
 * language. Check matches the value and sorts its named groups into the digits to test and the
 * expected check values. It then passes each digit string to Calculate, using the group name as
 * the algorithm. Calculate splits that name on underscores and runs each step in turn, feeding one
 * step's string result into the next, so weighting, summing, modulo and replacement steps can be
 * chained. All state is local to each call.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Evvinia.Utils;

namespace Evvinia.CheckDigits
{
    public class CheckDigitSystem
    {
        /// <summary>
        /// Check if number is Pass the algoritm. If algoritm is null or empty. It's allways true;
        /// </summary>
        /// <param name="RegexAlgorithms">A algorithm.</param>
        /// <param name="Value">A number that need to be checked.</param>
        /// <returns></returns>
        public static bool Check(string RegexAlgorithms, string Value)
        {
            // A null or empty pattern accepts any value; otherwise the pattern is compiled anew on
            // every call.
            if (String.IsNullOrEmpty(RegexAlgorithms))
                return true;

            Regex regex = new Regex(RegexAlgorithms);
            return Check(regex, Value);
        }

        /// <summary>
        /// Check if number is Pass the algoritm.
        /// </summary>
        /// <param name="RegexAlgorithms">A algorithm.</param>
        /// <param name="Value">A number that need to be checked.</param>
        /// <returns></returns>
        public static bool Check(Regex RegexAlgorithms, string Value)
        {
            Match m = RegexAlgorithms.Match(Value);

            Dictionary<string, string> captured = new Dictionary<string, string>();
            Dictionary<string, string> correctAnswers = new Dictionary<string, string>();
            // Group names drive the check: a name starting with C holds an expected answer, and
            // one starting with Q is one piece of a split digit string. Any other name not
            // starting with a digit holds the digits for the algorithm it names. Numbered groups,
            // including the whole match 0, are ignored.
            for (int i = 0; i < m.Groups.Count; i++)
            {
                string name = RegexAlgorithms.GroupNameFromNumber(i);
                if (name.StartsWith("C"))
                {


                    // The first two characters are removed to get the algorithm key, so a group
                    // named C_M11 is the expected answer for the algorithm M11.
                    correctAnswers.Add(name.Remove(0, 2), m.Groups[i].Value);

                }
                else if (name.StartsWith("Q"))
                {
                    // The leading Q and digits are trimmed, so Q1M11 and Q2M11 both belong to
                    // algorithm M11.
                    string qname = name.TrimStart(new char[] { 'Q', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });
                    // Only the first piece seen for an algorithm builds the joined string; later
                    // pieces were already gathered by it and are skipped.
                    if (!captured.ContainsKey(qname))
                    {

                        List<Pair<string, string>> temp = new List<Pair<string, string>>();

                        temp.Add(new Pair<string, string>(name, m.Groups[i].Value));
                        // Collects every later group whose name starts with Q and ends with the
                        // same algorithm name.
                        for (int q = i + 1; q < m.Groups.Count; q++)
                        {
                            string matchname = RegexAlgorithms.GroupNameFromNumber(q);
                            if (matchname.EndsWith(qname) && matchname.StartsWith("Q"))
                            {
                                temp.Add(new Pair<string, string>(matchname, m.Groups[q].Value));
                            }
                        }

                        // Pieces are ordered with Pair.CompareFirst on their group names, and
                        // their values are then concatenated in that order.
                        temp.Sort(Pair<string, string>.CompareFirst);

                        string[] sort = (temp.ConvertAll(Pair<string, string>.SelectSecond)).ToArray();
                        string joinedArray = String.Join("", sort);

                        captured.Add(qname, joinedArray);

                    }
                }
                else if (!Char.IsDigit(name[0]))
                    captured.Add(name, m.Groups[i].Value);

            }

            // At least one digit group and one answer group must exist, or the value fails. Each
            // digit group must have an answer with the same name, and Calculate must produce
            // exactly that string; answers without a digit group are not checked.
            if (captured.Count > 0 && correctAnswers.Count > 0)
            {
                foreach (KeyValuePair<string, string> group in captured)
                {
                    string name = group.Key;
                    if (correctAnswers.ContainsKey(name))
                    {
                        string Digits = group.Value;
                        string correctAnswer = correctAnswers[name];

                        string result = CheckDigitSystem.Calculate(name, Digits);

                        if (result != correctAnswer)
                            return false;

                    }
                    else
                        return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Calculate the check value of a number with an algoritm.
        /// </summary>
        /// <param name="Algorithm">A algorithm.</param>
        /// <param name="CalcDigits">A number that need to be checked.</param>
        /// <returns></returns>
        public static string Calculate(string Algorithm, string CalcDigits)
        {

            // Each underscore-separated command is applied in order, its first letter picking the
            // step and the rest being its parameter. A letter that matches nothing leaves the
            // value unchanged, as C does explicitly. For example, W31_T10 on 123 gives 10 and then
            // 0.
            string[] CalculationArray = Algorithm.Split('_');

            string currentValue = CalcDigits;
            for (int i = 0; i < CalculationArray.Length; i++)
            {
                string command = CalculationArray[i];
                if (command[0] == 'W')
                    currentValue = WeightAndSum(command, currentValue);
                else if (command[0] == 'L')
                    currentValue = LuhnWeightAndSum(command, currentValue);
                else if (command[0] == 'S')
                    currentValue = Sum(command, currentValue);
                else if (command[0] == 'M')
                    currentValue = Modulo(command, currentValue);
                else if (command[0] == 'T')
                    currentValue = Transform(command, currentValue);
                else if (command[0] == 'D')
                    currentValue = DecreasingWeightAndSum(command, currentValue);
                else if (command[0] == 'R')
                    currentValue = ReplaceValues(command, currentValue);
                else if (command[0] == 'N')
                    currentValue = SubtractFromN(command, currentValue);
                else if (command[0] == 'O')
                    currentValue = OriginalCheckSum(command, currentValue);
                else if (command[0] == 'C')
                    continue;
            }

            return currentValue;
        }

        /// <summary>
        /// Only OCODE39 is recognised; any other O command returns the value unchanged.
        /// </summary>
        private static string OriginalCheckSum(string command, string currentValue)
        {
            string CheckType = command.Remove(0, 1);

            switch (CheckType)
            {
                case "CODE39":
                    {
                        currentValue = Code39Check(currentValue);
                        break;
                    }
            }

            return currentValue;
        }

        /// <summary>
        /// Sums each character's value from the table and returns the character whose value equals
        /// the sum modulo 43, e.g. AB1 gives 10+11+1 = 22, which is M. A character not in the table
        /// gives null, which never equals a group value in Check.
        /// </summary>
        private static string Code39Check(string currentValue)
        {
            char[] chars = currentValue.ToCharArray();
            Dictionary<char, int> Code39Chars = Code39Dictionary();

            string newValue = null;
            int checksum = 0;

            for (int i = 0; i < chars.Length; i++)
            {
                if (Code39Chars.ContainsKey(chars[i]))
                {
                    checksum += Code39Chars[chars[i]];
                }
                else
                {
                    checksum = -1;
                    break;
                }
            }

            if (checksum > -1)
            {
                int rest = checksum % 43;

                foreach (char character in Code39Chars.Keys)
                {
                    if (Code39Chars[character] == rest)
                    {
                        newValue = character.ToString();
                        break;
                    }
                }
            }

            return newValue;
        }


        /// <summary>
        /// Built afresh on each call: 43 entries, 0 to 9 for digits, 10 to 35 for A to Z, then
        /// seven symbols for 36 to 42, so every remainder modulo 43 has a character.
        /// </summary>
        private static Dictionary<char, int> Code39Dictionary()
        {
            Dictionary<char, int> codeMap = new Dictionary<char, int>();
            codeMap.Add('0', 0);
            codeMap.Add('1', 1);
            codeMap.Add('2', 2);
            codeMap.Add('3', 3);
            codeMap.Add('4', 4);
            codeMap.Add('5', 5);
            codeMap.Add('6', 6);
            codeMap.Add('7', 7);
            codeMap.Add('8', 8);
            codeMap.Add('9', 9);
            codeMap.Add('A', 10);
            codeMap.Add('B', 11);
            codeMap.Add('C', 12);
            codeMap.Add('D', 13);
            codeMap.Add('E', 14);
            codeMap.Add('F', 15);
            codeMap.Add('G', 16);
            codeMap.Add('H', 17);
            codeMap.Add('I', 18);
            codeMap.Add('J', 19);
            codeMap.Add('K', 20);
            codeMap.Add('L', 21);
            codeMap.Add('M', 22);
            codeMap.Add('N', 23);
            codeMap.Add('O', 24);
            codeMap.Add('P', 25);
            codeMap.Add('Q', 26);
            codeMap.Add('R', 27);
            codeMap.Add('S', 28);
            codeMap.Add('T', 29);
            codeMap.Add('U', 30);
            codeMap.Add('V', 31);
            codeMap.Add('W', 32);
            codeMap.Add('X', 33);
            codeMap.Add('Y', 34);
            codeMap.Add('Z', 35);
            codeMap.Add('-', 36);
            codeMap.Add('.', 37);
            codeMap.Add(' ', 38);
            codeMap.Add('$', 39);
            codeMap.Add('/', 40);
            codeMap.Add('+', 41);
            codeMap.Add('%', 42);

            return codeMap;
        }


        /// <summary>
        /// Turns each character into its digit value via Convert.ToInt32 on a one-character string,
        /// so any non-digit character, such as a minus sign, raises FormatException.
        /// </summary>
        private static List<int> StringToDigits(string Digits)
        {
            char[] ValueArray = Digits.ToCharArray();
            List<char> ValueList = new List<char>(ValueArray);
            List<string> ValueStr = ValueList.ConvertAll(Char.ToString);
            List<int> ValueInt = ValueStr.ConvertAll(Convert.ToInt32);

            return ValueInt;
        }

        private static string ReplaceValues(string command, string CurrentValue)
        {
            // Parameters are old and new values joined by v and read in pairs; the first old value
            // equal to the whole current value wins, e.g. R10vX turns 10 into X and leaves
            // anything else as it is.
            string[] ReplaceCommands = command.Substring(1 /* R */).Split('v');

            for (int i = 0; i < ReplaceCommands.Length; i += 2)
            {
                string oldValue = ReplaceCommands[i];
                string newValue = ReplaceCommands[i + 1];
                if (CurrentValue == oldValue)
                {
                    return newValue;
                }
            }

            return CurrentValue;
        }

        private static string WeightAndSum(string command, string CurrentValue)
        {
            string WeightValues = command.Substring(1 /* W */);
            int numDigits = CurrentValue.Length;

            // Weights repeat cyclically: the weight string is doubled until long enough, then cut
            // starting at numDigits modulo the weight count. For W31 on three digits the offset is
            // 1, 31 grows to 3131 and 131 is taken, giving 1*1+2*3+3*1 = 10 for 123.
            int missingWeights = (numDigits % WeightValues.Length);

            for (; WeightValues.Length < numDigits + missingWeights; WeightValues += WeightValues) ;

            WeightValues = WeightValues.Substring(missingWeights, numDigits);

            List<int> ValueInt = StringToDigits(CurrentValue);
            List<int> WeightInt = StringToDigits(WeightValues);

            int total = 0;
            for (int i = 0; i < ValueInt.Count; i++)

                total += ValueInt[i] * WeightInt[i];

            return total.ToString();
        }

        /// <summary>
        /// Same weight cycling as WeightAndSum, but the decimal digits of each product are added,
        /// so 7 times weight 2 = 14 contributes 1+4 = 5.
        /// </summary>
        private static string LuhnWeightAndSum(string command, string CurrentValue)
        {
            string WeightValues = command.Substring(1 /* L */);
            int numDigits = CurrentValue.Length;

            int missingWeights = (numDigits % WeightValues.Length);

            for (; WeightValues.Length < numDigits + missingWeights; WeightValues += WeightValues) ;

            WeightValues = WeightValues.Substring(missingWeights, numDigits);

            List<int> ValueInt = StringToDigits(CurrentValue);
            List<int> WeightInt = StringToDigits(WeightValues);

            int total = 0;
            for (int i = 0; i < ValueInt.Count; i++)

                total += SumOfDigits(ValueInt[i] * WeightInt[i]);

            return total.ToString();
        }

        private static int SumOfDigits(int value)
        {
            List<int> Digits = StringToDigits(value.ToString());
            int sum = 0;
            foreach (int digit in Digits)
            {
                sum += digit;
            }

            return sum;
        }

        /// <summary>
        /// Adds the digits with no weighting; the command text is not used.
        /// </summary>
        private static string Sum(string command, string CurrentValue)
        {
            List<int> ValueInt = StringToDigits(CurrentValue);

            int total = 0;
            for (int i = 0; i < ValueInt.Count; i++)
                total += ValueInt[i];

            return total.ToString();
        }

        /// <summary>
        /// Weights fall by one from left to right and end at toSubtract on the last digit: plain D
        /// weights n down to 1, and D2 weights n+1 down to 2. For D2_M11_N11_R11v0_R10vX on
        /// 030640615, the sum is 130, 130 mod 11 is 9, and 11 minus 9 is 2; neither replacement
        /// applies, so the result is 2.
        /// </summary>
        private static string DecreasingWeightAndSum(string command, string CurrentValue)
        {
            int toSubtract = 1;
            if (command.Length > 1)
            {
                string Value = command.Substring(1 /* D */);
                toSubtract = int.Parse(Value);
            }



            List<int> ValueInt = StringToDigits(CurrentValue);

            int total = 0;
            int largest = ValueInt.Count + (toSubtract - 1);
            for (int i = 0; i < ValueInt.Count; i++)
                total += (largest - i) * ValueInt[i];

            return total.ToString();
        }

        private static string Modulo(string command, string CurrentValue)
        {
            // CurrentValue must parse as a long, or long.Parse throws.
            long ModValue = long.Parse(command.Substring(1 /* M */));
            long Value = long.Parse(CurrentValue);
            Value %= ModValue;

            return Value.ToString();
        }

        private static string SubtractFromN(string command, string CurrentValue)
        {
            long ModValue = long.Parse(command.Substring(1 /* N */));
            long Value = long.Parse(CurrentValue);

            // N11 on 9 gives 2 and on 0 gives 11, which is why ISBN10 follows it with R11v0.
            Value = ModValue - Value;

            return Value.ToString();
        }



        private static string Transform(string command, string CurrentValue)
        {
            // Gives the amount needed to reach the next multiple: for T10, 23 gives 7, and a value
            // already a multiple, such as 20, gives 0 because of the final modulo.
            int ModValue = int.Parse(command.Substring(1 /* T */));
            long Value = long.Parse(CurrentValue);

            Value %= ModValue;
            Value = ModValue - Value;
            Value %= ModValue;

            return Value.ToString();
        }




    }
}
