using System;
using System.Windows.Forms;

namespace Evvinia.CEApp
{
	/// <summary>
	/// Interface for translator implementations.
	/// </summary>
	public interface ITranslator
	{
		/// <summary>
		/// Translates the static texts on a form.
		/// </summary>
		/// <param name="form">The form.</param>
		void TranslateForm(Form form);

		/// <summary>
		/// Retrieves a message from the message group with no parameters.
		/// </summary>
		/// <param name="name">The name of the message.</param>
		/// <returns>The translated string</returns>
		string Text(string name);

		/// <summary>
		/// Retrieves a message from the message group with one parameter.
		/// </summary>
		/// <param name="name">The name of the message.</param>
		/// <param name="arg0">The first argument.</param>
		/// <returns>The translated string</returns>
		string Text(string name, object arg0);

		/// <summary>
		/// Retrieves a message from the message group with two parameters.
		/// </summary>
		/// <param name="name">The name of the message.</param>
		/// <param name="arg0">First argument.</param>
		/// <param name="arg1">Second argument.</param>
		/// <returns>The translated string</returns>
		string Text(string name, object arg0, object arg1);

		/// <summary>
		/// Retrieves a message from the message group with three parameters.
		/// </summary>
		/// <param name="name">The name of the message.</param>
		/// <param name="arg0">First argument.</param>
		/// <param name="arg1">Second argument.</param>
		/// <param name="arg2">Third argument.</param>
		/// <returns>The translated string</returns>
		string Text(string name, object arg0, object arg1, object arg2);

		/// <summary>
		/// Retrieves a message from the message group with any number of parameters.
		/// </summary>
		/// <param name="name">The name of the message.</param>
		/// <param name="args">The arguments.</param>
		/// <returns>The translated string</returns>
		string Text(string name, params object[] args);

		/// <summary>
		/// Retrieves a message from the message group with a named parent default group and no parameters.
		/// </summary>
		/// <param name="parentName">Parent message group name.</param>
		/// <param name="name">The name of the message.</param>
		/// <returns>The translated string</returns>
		string TextWithParent(string parentName, string name);

		/// <summary>
		/// Retrieves a message from the message group with a named parent default group and any number of parameters.
		/// </summary>
		/// <param name="parentName">Parent message group name.</param>
		/// <param name="name">The name of the message.</param>
		/// <param name="args">The arguments.</param>
		/// <returns>The translated string</returns>
		string TextWithParent(string parentName, string name, params object[] args);

		/// <summary>
		/// Retrieves a format string (to be passed to String.Format).
		/// </summary>
		/// <param name="name">The name of the string.</param>
		/// <returns>The format string.</returns>
		string GetFormatString(string name);

		/// <summary>
		/// Retrieves a format string (to be passed to String.Format).
		/// </summary>
		/// <param name="name">The name of the string.</param>
		/// <param name="value">The singular/plural indicator.</param>
		/// <returns>The format string.</returns>
		string GetFormatString(string name, int value);

		/// <summary>
		/// Formats a date value to a string
		/// </summary>
		/// <param name="date">The date.</param>
		/// <param name="formatString">The format string.</param>
		/// <returns>The formatted date.</returns>
		string Date(DateTime date, string formatString);

		/// <summary>
		/// Retrieves a message from the message group, defaulting to the passed value.  Excludes arguments.
		/// </summary>
		/// <param name="name">The name of the message.</param>
		/// <param name="defaultText">The passed value.</param>
		/// <returns>The translated string.</returns>
		string TextWithDefault(string name, string defaultText);

		/// <summary>
		/// Retrieves a message from the message group with 1 argument, defaulting to the passed value.
		/// </summary>
		/// <param name="name">The name of the message.</param>
		/// <param name="defaultText">The passed value.</param>
		/// <param name="arg0">The first argument.</param>
		/// <returns>The translated string.</returns>
		string TextWithDefault(string name, string defaultText, object arg0);

		/// <summary>
		/// Retrieves a message from the message group with 2 arguments, defaulting to the passed value.
		/// </summary>
		/// <param name="name">The name of the message.</param>
		/// <param name="defaultText">The passed value.</param>
		/// <param name="arg0">The first argument.</param>
		/// <param name="arg1">The second argument.</param>
		/// <returns>The translated string.</returns>
		string TextWithDefault(string name, string defaultText, object arg0, object arg1);

		/// <summary>
		/// Retrieves a message from the message group with any number of arguments, defaulting to the passed value.
		/// </summary>
		/// <param name="name">The name of the message.</param>
		/// <param name="defaultText">The passed value.</param>
		/// <param name="args">The arguments.</param>
		/// <returns>The translated string.</returns>
		string TextWithDefault(string name, string defaultText, params object[] args);

		/// <summary>
		/// Returns indexed values of a message group (for switching between steps in a wizard).
		/// </summary>
		/// <param name="name">The name of the message.</param>
		/// <returns>An array of values.</returns>
		string[] IndexedText(string name);

		/// <summary>
		/// Returns indexed values of a message group (for switching between steps in a wizard).
		/// </summary>
		/// <param name="name">The name of the message.</param>
		/// <param name="expectedCount">Expected count of values.</param>
		/// <returns>An array of values.</returns>
		string[] IndexedText(string name, int expectedCount);

		/// <summary>
		/// Retrieves a format string (to be passed to String.Format).
		/// </summary>
		/// <param name="name">The name of the string.</param>
		/// <param name="defaultFormatString">The default format string to use if none set.</param>
		/// <returns>The format string.</returns>
		string GetFormatStringWithDefault(string name, string defaultFormatString);

		/// <summary>
		/// Retrieves a format string (to be passed to String.Format).
		/// </summary>
		/// <param name="name">The name of the string.</param>
		/// <param name="defaultFormatString">The default format string to use if none set.</param>
		/// <param name="value">The singular/plural indicator.</param>
		/// <returns>The format string.</returns>
		string GetFormatStringWithDefault(string name, string defaultFormatString, int value);

		/// <summary>
		/// This is our standard translation function. If a text cannot be translated, then we just
		/// output the supplied default text. This allows output in English even when the message groups are not installed. Or used.
		/// </summary>
		/// <param name="name">The name of the message.</param>
		/// <param name="defaultText">The default text to use if the message is not present.</param>
		/// <returns>The translated string.</returns>
		string Translate(string name, string defaultText);

		/// <summary>
		/// This is our standard translation function when a translation is required in format
		/// (for string.Format)
		/// </summary>
		/// <param name="name">The name of the message.</param>
		/// <param name="defaultFormat">The default format to use if the message is not present.</param>
		/// <param name="args">Parameters for the format string.</param>
		/// <returns>
		/// The translated, formatted string.
		/// </returns>
		string TranslateFormat(string name, string defaultFormat, params object[] args);

		/// <summary>
		/// This is our standard translation function, with support for parent-tyoe messages.
		/// If a text cannot be translated, then we just
		/// output the supplied default text. This allows output in English even when the message lists are not installed. Or used.
		/// </summary>
		/// <param name="parentName">The name of the parent message.</param>
		/// <param name="childName">The name of the child message.</param>
		/// <param name="defaultText">The default text to use if the message is not present.</param>
		/// <returns>
		/// The translated string.
		/// </returns>
		string TranslateWithParent(string parentName, string childName, string defaultText);

		/// <summary>
		/// This is our standard indexed translation function. If any text cannot be translated, it
		/// defaults to the English parameters. This allows output in English even when the
		/// message lists are not installed. Or used.
		/// </summary>
		/// <param name="parentName">The name of the message.</param>
		/// <param name="index">The index.</param>
		/// <param name="defaultText">The default text to use if the message is not present.</param>
		/// <returns>The translated string.</returns>
		string TranslateIndexed(string parentName, int index, string defaultText);

		/// <summary>
		/// This is our standard available translation function. If any text cannot be translated, it
		/// defaults to the English parameters. This allows output in English even when the
		/// message lists are not installed. Or used. This return only the available items.
		/// </summary>
		/// <param name="name">The name of the message.</param>
		/// <param name="defaultText">The default text to use if the message is not present.</param>
		/// <returns>The translated string.</returns>
		string TranslateAvailableIndexedValues(string name, string defaultText);
	}

	/// <summary>
	/// Indicates whether a particular service is installed.
	/// </summary>
	public enum SpanState
	{
		/// <summary>
		/// The service is currently not installed.
		/// </summary>
		Unstarted,

		/// <summary>
		/// The service is half installed (i.e. could not be started properly).
		/// </summary>
		Incomplete,

		/// <summary>
		/// The service is fully installed.
		/// </summary>
		Complete,

		/// <summary>
		/// Started and not yet ended.
		/// </summary>
		Recording = Incomplete,

		/// <summary>
		/// Not started (an ended span whose context deletes it on end reads as not started again).
		/// </summary>
		NotRunning = Unstarted
	}
}
