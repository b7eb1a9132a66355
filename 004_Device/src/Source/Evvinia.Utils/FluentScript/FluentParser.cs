/*
 * Turns a dotted command script into named commands with typed parameters and runs them against a
 * scriptable object. FluentParser.Parse splits the script on '.' and each command's parameter text
 * on ',', classifying every parameter as a string, an integer list or an integer;
 * FluentScript.Eval then looks each command name up in the object's Methods dictionary and calls
 * it with the parameters as an array, in script order.
 */
using System;
using System.Collections.Generic;

namespace Evvinia.Utils
{
    public class FluentParseCommand
    {
        public readonly String CommandName;
        public List<FluentParseParameter> Parameters;

        public FluentParseCommand(String commandName)
        {
            CommandName = commandName;
            Parameters = new List<FluentParseParameter>();
        }
    }

    public class FluentParseParameter
    {
        /// <summary>
        /// Says which one of IntValue, IntListValue or StrValue holds the parameter; the other two
        /// stay 0 or null.
        /// </summary>
        public readonly FluentParseParameterType ParameterType;
        public readonly int IntValue;
        public readonly List<int> IntListValue;
        public readonly String StrValue;

        public FluentParseParameter(int IntegerValue)
        {
            ParameterType = FluentParseParameterType.Integer;
            IntValue = IntegerValue;
            StrValue = null;
            IntListValue = null;
        }

        public FluentParseParameter(IEnumerable<int> IntegerListValue)
        {
            ParameterType = FluentParseParameterType.IntegerList;
            IntValue = 0;
            StrValue = null;
            IntListValue = new List<int>(IntegerListValue);
        }

        public FluentParseParameter(String StringValue)
        {
            ParameterType = FluentParseParameterType.String;
            IntValue = 0;
            StrValue = StringValue;
            IntListValue = null;
        }
    }

    public class FluentParser
    {
        public static List<FluentParseCommand> Parse(String value)
        {
            List<FluentParseCommand> commands = new List<FluentParseCommand>();

            // A null or empty script gives an empty list, so Eval runs nothing.
            if (!String.IsNullOrEmpty(value))
            {
                String[] commandStrList = value.Split('.');
                foreach (String commandStr in commandStrList)
                {
                    String innards = null;
                    String commandName;

                    // The first '(' ends the name; the text from it onward is passed to
                    // HelperUtils.RemoveOuterBraces to get the parameter text, and a segment
                    // without '(' becomes a command with no parameters.
                    int startParam = commandStr.IndexOf('(');
                    if (startParam != -1)
                    {
                        commandName = commandStr.Substring(0, startParam).Trim();
                        innards = HelperUtils.RemoveOuterBraces(commandStr.Substring(startParam));
                    }
                    else
                    {
                        commandName = commandStr.Trim();
                    }

                    FluentParseCommand command = new FluentParseCommand(commandName);
                    if (!String.IsNullOrEmpty(innards))
                    {
                        String[] parameterList = innards.Split(',');
                        foreach (String parameter in parameterList)
                        {
                            String param = parameter.Trim();

                            // Checks run in this order, so a double quote anywhere wins: a quoted
                            // "2:30" stays the string 2:30, while an unquoted 2:30 becomes the
                            // list [2, 30].
                            if (param.IndexOf('"') != -1)
                            {
                                command.Parameters.Add(new FluentParseParameter(param.Trim('"')));
                            }
                            else if (param.IndexOf('\'') != -1)
                            {
                                command.Parameters.Add(new FluentParseParameter(param.Trim('\'')));
                            }
                            else if (param.IndexOf(':') != -1)
                            {
                                List<String> tmpList = new List<String>(param.Split(':'));
                                command.Parameters.Add(new FluentParseParameter(tmpList.ConvertAll<int>(Convert.ToInt32)));
                            }
                            else
                            {
                                // Anything else must be an integer for Convert.ToInt32, which
                                // throws FormatException otherwise.
                                command.Parameters.Add(new FluentParseParameter(Convert.ToInt32(param)));
                            }
                        }
                    }

                    commands.Add(command);
                }
            }

            return commands;
        }
    }

    public class FluentScript
    {
        public static void Eval(IFluentScriptable scriptedObject, String commandScript)
        {
            List<FluentParseCommand> commandList = FluentParser.Parse(commandScript);
            IDictionary<String, ScriptMethod> methods = scriptedObject.Methods;

            foreach (FluentParseCommand command in commandList)
            {
                // The lookup uses the trimmed command name exactly; commands earlier in the script
                // have already run if a later lookup or call fails.
                ScriptMethod method = methods[command.CommandName];
                method(command.Parameters.ToArray());
            }
        }
    }
}
