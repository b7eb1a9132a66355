/*
 * Types through which an object exposes script-callable methods by name, each taking an array of
 * parsed parameters.
 */
using System;
using System.Collections.Generic;

namespace Evvinia.Utils
{
    public enum FluentParseParameterType
    {
        Integer,
        IntegerList,
        String
    }

    public delegate void ScriptMethod(FluentParseParameter[] parameters);

    public interface IFluentScriptable
    {
        IDictionary<String, ScriptMethod> Methods { get; }
    }
}
