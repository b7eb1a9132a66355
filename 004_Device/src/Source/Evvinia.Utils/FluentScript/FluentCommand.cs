/*
 * Composes commands that each take a TData and return a TReturn into trees: FunctionCommand wraps
 * a delegate as a leaf, list commands run their children in the order added, and WhenCommand
 * dispatches to the first list whose predicate accepts the data. UntilResult stops at the first
 * accepted result, WhileResult requires every result to be accepted, and Or and And specialise
 * them to nullable booleans whose missing result becomes false. The name passed to each
 * constructor is only used by ToString.
 */
using System;
using System.Collections.Generic;

namespace Evvinia.Utils
{
    public abstract class FluentCommand<TReturn, TData>
    {
        private readonly string name;

        public abstract TReturn Execute(TData data);

        protected FluentCommand(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class FunctionCommand<TReturn, TData> : FluentCommand<TReturn, TData>
    {
        private readonly Func<TData, TReturn> function;

        public FunctionCommand(string name, Func<TData, TReturn> function)
            : base(name)
        {
            this.function = function;
        }

        public override TReturn Execute(TData data)
        {
            return function(data);
        }
    }

    public abstract class FluentCommandList<TReturn, TData> : FluentCommand<TReturn, TData>
    {
        protected readonly List<FluentCommand<TReturn, TData>> CommandList;

        protected FluentCommandList(string name) : base(name)
        {
            CommandList = new List<FluentCommand<TReturn, TData>>();
        }

        public void AddCommand(FluentCommand<TReturn, TData> command)
        {
            CommandList.Add(command);
        }
    }

    public class UntilResult<TReturn, TData> : FluentCommandList<TReturn, TData>
    {
        private readonly Predicate<TReturn> resultValid;

        public UntilResult(string name, Predicate<TReturn> resultValid)
            : base(name)
        {
            this.resultValid = resultValid;
        }

        /// <summary>
        /// Commands after the first accepted result are not executed; with no commands, or none
        /// accepted, the result is default(TReturn).
        /// </summary>
        public override TReturn Execute(TData data)
        {
            foreach (FluentCommand<TReturn, TData> command in CommandList)
            {
                TReturn result = command.Execute(data);
                // The null test runs first, so resultValid never receives a null result.
                if (result != null && resultValid(result))
                {
                    return result;
                }
            }

            return default(TReturn);
        }
    }

    public class WhileResult<TReturn, TData> : FluentCommandList<TReturn, TData>
    {
        private readonly Predicate<TReturn> resultValid;

        public WhileResult(string name, Predicate<TReturn> resultValid)
            : base(name)
        {
            this.resultValid = resultValid;
        }

        /// <summary>
        /// Returns the last command's result only if every one was non-null and accepted; the first
        /// rejection stops the loop, and an empty list yields default(TReturn).
        /// </summary>
        public override TReturn Execute(TData data)
        {
            TReturn result = default(TReturn);
            foreach (FluentCommand<TReturn, TData> command in CommandList)
            {
                result = command.Execute(data);
                if (result == null || !resultValid(result))
                {
                    return default(TReturn);
                }
            }

            return result;
        }
    }

    public class Or<TData> : UntilResult<bool?, TData>
    {
        /// <summary>
        /// Only a true result is accepted, so results false, null, true return true at the third
        /// command, while false, null return null, which becomes false below.
        /// </summary>
        public Or(string name) : base(name, v => v != null && (bool)v) {}
        public override bool? Execute(TData data)
        {
            bool? value = base.Execute(data);
            return value ?? false;
        }
    }

    public class And<TData> : WhileResult<bool?, TData>
    {
        public And(string name) : base(name, v => v != null && (bool)v) {}
        public override bool? Execute(TData data)
        {
            // An And with no commands gets null from the base class and therefore returns false.
            bool? value = base.Execute(data);
            return value ?? false;
        }
    }

    public class WhenCommand<TReturn, TData> : FluentCommand<TReturn, TData>
    {
        private readonly List<Pair<Predicate<TData>, FluentCommandList<TReturn, TData>>> cases;
        public WhenCommand(string name) : base(name)
        {
            cases = new List<Pair<Predicate<TData>, FluentCommandList<TReturn, TData>>>();
        }

        public void AddCase(Predicate<TData> predicate, FluentCommandList<TReturn, TData> commands)
        {
            cases.Add(new Pair<Predicate<TData>, FluentCommandList<TReturn, TData>>(predicate, commands));
        }

        /// <summary>
        /// Cases are tested in the order added and only the first match runs; with no match the
        /// result is default(TReturn).
        /// </summary>
        public override TReturn Execute(TData data)
        {
            foreach (Pair<Predicate<TData>, FluentCommandList<TReturn, TData>> pair in cases)
            {
                if (pair.First(data))
                {
                    return pair.Second.Execute(data);
                }
            }

            return default(TReturn);
        }
    }
}
