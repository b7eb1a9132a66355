/*
 * Inserts version numbers into a template. The argument text up to its first comma is the
 * composite format string, and the key after the colon chooses which version fills {0}.
 * Unrecognised keys return an empty string.
 */
using System;

using System; 
using Evvinia.CEApp;
using log4net;

namespace Evvinia.CEApp.FormatProviders
{
    internal class VersionFormatProv : IFormatProvider, ICustomFormatter
    {

        public object GetFormat(Type formatType)
        {
            return this;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            string stringFormat = string.Empty;
            string fmt = arg as string;

            if (fmt != null)
            {
                string[] parts = fmt.Split(',');

                switch (format)
                {
                    case "Ver":
                    case "V":
                        // Ver and V pass Program.BaseConfig.VersionFieldCount to
                        // AppGlobals.IM2Version's ToString, while IM2Ver uses its plain ToString.
                        stringFormat = string.Format(parts[0], AppGlobals.IM2Version.ToString(Program.BaseConfig.VersionFieldCount));
                        break;
                    case "IM2Ver":
                        stringFormat = string.Format(parts[0], AppGlobals.IM2Version.ToString());
                        break;
                    case "PlatVer":
                        stringFormat = string.Format(parts[0], AppGlobals.SystemImageVersion);
                        break;
                    // DotNetVer reports the runtime's version, and OSVer reports the operating
                    // system's version number, both taken from Environment.
                    case "DotNetVer":
                        stringFormat = string.Format(parts[0], Environment.Version.ToString());
                        break;
                    case "OSVer":
                        stringFormat = string.Format(parts[0], Environment.OSVersion.Version.ToString());
                        break;
                }
            }

            return stringFormat;
        }
    }
}
