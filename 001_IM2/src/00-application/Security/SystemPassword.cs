/*
 * Chooses a password by scheme name through a static facade that forwards to one shared
 * SystemPasswordAlgorithm instance. The "System" scheme computes a number from the current UTC
 * year, month and day, so its result changes from day to day. Any other scheme, null included,
 * falls to the fixed default.
 */
using System;


namespace Evvinia.CEApp.AppWide
{

    static class SystemPassword
    {
        public static string SelectPasswordAlgorithm(String passwordScheme)
        {
            return SysPass.SelectPasswordAlgorithm(passwordScheme);
        }

        /// <summary>
        /// Created by the static field initializer before SystemPassword is first used.
        /// </summary>
        static SystemPasswordAlgorithm SysPass = new SystemPasswordAlgorithm();
    }


    class SystemPasswordAlgorithm
    {
        public string SelectPasswordAlgorithm(String passwordScheme)
        {
            string pass = string.Empty;

            switch (passwordScheme)
            {
                case "System":
                    // Formula4 multiplies ten by the year times month plus four, then
                    // integer-divides by day plus eight, so any fraction is dropped before the
                    // number becomes a string.
                    pass = Formula4(Clock.UtcNow.Year, Clock.UtcNow.Month, Clock.UtcNow.Day);
                    break;

                default:
                    pass = "1234";
                    break;
            }
            return pass;
        }

        private string Formula1(int year, int month, int day)
        {
            return ((10 * (year * month)) / day).ToString();
        }

        private string Formula2(int year, int month, int day)
        {
            return (((year - 2000) * 2337) / (month + 7)).ToString();
        }

        private string Formula3(int year, int month, int day)
        {
            return ((10 * (year * (month + 7))) / (day + 13)).ToString();
        }

        private string Formula4(int year, int month, int day)
        {
            return ((10 * (year * (month + 4))) / (day + 8)).ToString();
        }

        private string Reverse(string str)
        {
            int len = str.Length;
            char[] arr = new char[len];
            for (int i = 0; i < len; i++)
            {
                arr[i] = str[len - 1 - i];
            }
            return new string(arr);
        }
    }
}
