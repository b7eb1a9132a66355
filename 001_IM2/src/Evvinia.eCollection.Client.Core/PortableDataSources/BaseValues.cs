using static Evvinia.CEApp.Processes.UserActivity;
using System.Xml;

namespace Evvinia.CEApp.DataSources
{
	/// <summary>
	/// Abstract class provides a base framework for all the various 'values sources'
	/// in the app. It supplies the Reflect value methods to simplify the use of the
	/// interface
	/// </summary>
	public abstract class BaseValues :IDataInterchange
	{
		/// <summary>
		/// Abstract method is to be overridden to implement the core gather of the
		/// data from wherever the particular setup may require
		/// </summary>
		/// <param name="key">key to find</param>
		/// <param name="path">XPath provided for complex results</param>
		/// <returns></returns>
		public abstract string GetValue(string key, string path);

		/// <summary>
		/// Description that shows when doing an XPath calc (e.g. value that is found from a JobItem)
		/// </summary>
		public abstract string TypeName { get; }

		/// <summary>
		/// A wrapper that simply gets a dataObject's value, by doing a reflection on the properties for the specified key
		/// e.g. you might pass a dataObject which is a Job, and a key which is JobType
		/// In addition to the key, if we've been passed a non-empty Path then we parse it using XPath
		/// We then use the XPath statement to look in the Value returned, and select the value
		/// </summary>
		/// <param name="dataObject">Non-Null object to reflect on</param>
		/// <param name="key">The property which we wish to get a value for</param>
		/// <param name="path">The XPath string to use instead of the property value</param>
		/// <returns></returns>
		protected string ReflectSimpleValue(object dataObject, string key, string path)
		{
			string value = string.Empty;

			if (dataObject != null)
			{
                System.Reflection.PropertyInfo pi = dataObject.GetType().GetProperty(key, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);

				if (pi != null)
				{
					value = pi.GetValue(dataObject, null)?.ToString() ?? string.Empty;
				}

				if (!string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(value))
				{
					XmlNode node = null;

					try
					{
						XmlDocument doc = new XmlDocument();
						doc.LoadXml(value);

						node = doc.SelectSingleNode(path);
					}
					catch (XmlException)
					{
						// don't care, as XPath can fail for all sorts of reasons. If we fail, then just return an empty string back which will be the
						// result anyhow if there is no XObject returned from the path
					}
					catch (System.Xml.XPath.XPathException)
					{
						// don't care, as XPath can fail for all sorts of reasons. If we fail, then just return an empty string back which will be the
						// result anyhow if there is no XObject returned from the path
					}

					if (node != null)
					{
						value = node.InnerText;
					}
					else
					{
						value = string.Empty;
					}
				}
			}

			return value;
		}

		/// <summary>
		/// Simpler set a value wrapper that uses reflection on the object
		/// </summary>
		/// <param name="dataObject">Non-Null object to reflect on</param>
		/// <param name="key">The property which we wish to set a value for</param>
		/// <param name="valueToSet">Value to set</param>
		/// <returns></returns>
		protected bool ReflectSimpleSetValue(object dataObject, string key, object valueToSet)
		{
			bool status = false;

			if (dataObject != null)
			{
			    System.Reflection.PropertyInfo pi = dataObject.GetType().GetProperty(key,System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);

				if (pi != null && pi.CanWrite && pi.PropertyType.IsInstanceOfType(valueToSet))
				{
					pi.SetValue(dataObject, valueToSet, null);

					status = true;
				}
			}

			return status;
		}
        public virtual bool SetValue(string key, string path, object value)
		{
			return false;
		}

		public virtual ValidatorResult ValidateValue(string checkType, string value)
		{
			// Basic behaviours
			return ValidatorResult.OK;
		}
	}

	public class User : BaseValues
	{
		/// <summary>
		/// Get a value related to the current user, the key is a valid property of an User details.
		/// </summary>
		/// <param name="key">mandatory</param>
		/// <param name="path">optional XPath</param>
		/// <returns>
		/// value or empty string
		/// </returns>
		public override string GetValue(string key, string path)
		{
			return ReflectSimpleValue(UserAPI.PrimaryUser, key, path);
		}


		public override string TypeName
		{
			get { return "epod.user"; }
		}
	}
}
