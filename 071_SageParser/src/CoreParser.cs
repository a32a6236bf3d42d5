using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;

namespace Sage.Parser
{
	/// <summary>
	/// Base of the parsers: a derived parser splits its input into name/value pairs
	/// (ParseInputs); the core binds them to the ParseValueAttribute members of the registered
	/// owners and keeps the values by name.
	/// </summary>
	public abstract class CoreParser
	{
		private Dictionary<string, object> m_values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		private Collection<object> m_registeredOwners = new Collection<object>();
		private ParseableCollection m_discoveredArgs = new ParseableCollection();
		private string m_thrownExceptionMessage;

		/// <summary>
		/// Splits the input into name/value pairs through AddNameValuePairToCollection.
		/// </summary>
		protected abstract void ParseInputs();

		/// <summary>
		/// Registers an object whose ParseValueAttribute properties and fields receive the
		/// parsed values.
		/// </summary>
		/// <param name="owner">The declaring object.</param>
		public void RegisterOwner(object owner)
		{
			if (owner == null)
			{
				throw new ArgumentNullException("owner");
			}
			m_registeredOwners.Add(owner);

			List<MemberInfo> members = new List<MemberInfo>();
			members.AddRange(owner.GetType().GetProperties());
			members.AddRange(owner.GetType().GetFields());
			foreach (MemberInfo member in members)
			{
				object[] attributes = member.GetCustomAttributes(typeof(ParseValueAttribute), true);
				if (attributes.Length == 0)
				{
					continue;
				}
				ParseValueAttribute attribute = (ParseValueAttribute)attributes[0];
				if (string.IsNullOrEmpty(attribute.Name))
				{
					attribute.Name = member.Name;
				}
				if (member is PropertyInfo)
				{
					m_discoveredArgs.Add(new ParseableMethodObj(attribute, owner, (PropertyInfo)member));
				}
				else
				{
					m_discoveredArgs.Add(new ParseableFieldObj(attribute, owner, (FieldInfo)member));
				}
			}
		}

		/// <summary>
		/// Parses the input and sets the registered owners' members.
		/// </summary>
		/// <returns>Successful, or why the parse failed (the reason is in ThrownExceptionMessage).</returns>
		public ParseStatus Parse()
		{
			m_values.Clear();
			m_thrownExceptionMessage = null;
			try
			{
				ParseInputs();
				if (m_registeredOwners.Count == 0)
				{
					ThrowException(ParseStatus.NoParseableContentRegistered, null, null, null);
				}
				populateValues();
			}
			catch (ParseException exc)
			{
				return exc.Status;
			}
			return ParseStatus.Successful;
		}

		private void populateValues()
		{
			List<string> unrecognized = new List<string>(m_values.Keys);
			foreach (ParseableBaseObj item in m_discoveredArgs)
			{
				string name = item.AssociatedAttribute.Name;
				object value;
				if (!m_values.TryGetValue(name, out value))
				{
					if (item.AssociatedAttribute.DefaultValue != null)
					{
						item.Value = item.AssociatedAttribute.DefaultValue;
					}
					continue;
				}
				unrecognized.Remove(name);
				object converted = convertValue(name, value as string, item.PropertyType);
				item.Value = converted;
				m_values[name] = converted;
			}
			if (unrecognized.Count > 0)
			{
				ThrowException(ParseStatus.UnrecognizedParameter, unrecognized[0], null, null);
			}
			foreach (ParseableBaseObj item in m_discoveredArgs)
			{
				string[] dependencies = item.AssociatedAttribute.Dependencies;
				if (dependencies == null || !m_values.ContainsKey(item.AssociatedAttribute.Name))
				{
					continue;
				}
				foreach (string dependency in dependencies)
				{
					if (!m_values.ContainsKey(dependency))
					{
						ThrowException(ParseStatus.Dependency, item.AssociatedAttribute.Name, dependency, null);
					}
				}
			}
		}

		private object convertValue(string name, string value, Type targetType)
		{
			try
			{
				if (targetType == typeof(string) || targetType == typeof(object))
				{
					return value;
				}
				if (targetType.IsEnum)
				{
					return Enum.Parse(targetType, value, true);
				}
				return Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
			}
			catch (Exception exc)
			{
				ThrowException(ParseStatus.ValueConversion, name, value, exc);
				return null;
			}
		}

		/// <summary>
		/// Stores a parsed name/value pair; a later pair of the same name replaces it.
		/// </summary>
		protected void AddNameValuePairToCollection(string name, string value)
		{
			m_values[name] = value;
		}

		/// <summary>
		/// Records the failure message and throws a ParseException with the status.
		/// </summary>
		/// <param name="status">Why the parse failed.</param>
		/// <param name="argument">The argument at fault, if any.</param>
		/// <param name="value">The value at fault, if any.</param>
		/// <param name="innerException">The exception that caused it, if any.</param>
		protected void ThrowException(ParseStatus status, string argument, string value, Exception innerException)
		{
			string message = string.Format("Parse failed ({0})", status);
			if (argument != null)
			{
				message += string.Format(": '{0}'", argument);
			}
			if (value != null)
			{
				message += string.Format(", value '{0}'", value);
			}
			if (innerException != null)
			{
				message += ". " + innerException.Message;
			}
			m_thrownExceptionMessage = message;
			throw new ParseException(status, message, innerException);
		}

		/// <summary>
		/// The message of the last parse failure, or null.
		/// </summary>
		public string ThrownExceptionMessage
		{
			get { return m_thrownExceptionMessage; }
		}

		/// <summary>
		/// The parseable members found on the registered owners.
		/// </summary>
		public ParseableCollection DiscoveredArgs
		{
			get { return m_discoveredArgs; }
		}

		/// <summary>
		/// The registered owners, in order of registration.
		/// </summary>
		public Collection<object> RegisteredOwners
		{
			get { return m_registeredOwners; }
		}

		/// <summary>
		/// The value parsed for a name, converted to its member's type; null when absent.
		/// </summary>
		public object this[string name]
		{
			get
			{
				object value;
				return m_values.TryGetValue(name, out value) ? value : null;
			}
		}
	}
}
