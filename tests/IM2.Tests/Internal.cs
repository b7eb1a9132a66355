/*
 * Finds the program's types by full name and, through reflection, creates instances of them and
 * calls their instance or static methods whether or not they are public. Every call goes through
 * Invoke, which unwraps the reflection wrapper so that a test sees the called method's own
 * exception.
 */
using System;
using System.Reflection;
using Evvinia.CEApp;

namespace IM2.Tests
{
	/// <summary>Reaches the program's internal classes (sync tables, agents, the sync service proxy) as the program uses them.</summary>
	internal static class Internal
	{
		public static Type Type(string fullName)
		{
			// With throwOnError set, a name not found in the program's assembly throws at once
			// instead of returning null.
			Type type = typeof(Program).Assembly.GetType(fullName, true);
			return type;
		}

		public static object New(string fullName, params object[] args)
		{
			return Activator.CreateInstance(Type(fullName), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
		}

		public static object Call(object target, string method, params object[] args)
		{
			return Invoke(target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), target, args);
		}

		public static object CallStatic(string typeName, string method, params object[] args)
		{
			return Invoke(Type(typeName).GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic), null, args);
		}

		private static object Invoke(MethodInfo method, object target, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException ex)
			{
				// This rethrows the inner exception with its original stack trace, so asserts and
				// test output show the failing code, not TargetInvocationException.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
				throw;
			}
		}
	}
}
