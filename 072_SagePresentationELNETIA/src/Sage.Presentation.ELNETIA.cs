/*
 * Defines the exceptions raised while resolving files for a dictionary through a TableSetResolver,
 * plus a typed list of resolvers. Every ResolveException subtype keeps the resolver involved so a
 * handler can read its Dictionary and ResolvedException. ResolverCollection adds TableSetResolver
 * casts over CollectionBase.
 */
using System;
using System.Collections;
namespace Sage.Presentation.ELNETIA
{
	public class ResolveException : System.ApplicationException
	{
		private TableSetResolver resolver;
		
		/// <summary>
		/// Chains the resolver's ResolvedException as the inner exception, so a null resolver fails
		/// before the body runs.
		/// </summary>
		protected ResolveException(string message, TableSetResolver resolver)
			: base(message, resolver.ResolvedException)
		{
			this.resolver = resolver;
		}
		
		protected ResolveException(string message, System.Exception innerException, TableSetResolver resolver)
			: base(message, innerException)
		{
			this.resolver = resolver;
		}
		
		public TableSetResolver Resolver
		{
			get
			{
				return this.resolver;
			}
		}
	}
	public class ResolveErrorException : ResolveException
	{
		private static string FormatMessage(TableSetResolver resolver)
		{
			// Prefers the inner exception's message when one exists, which is often more specific.
			// ResolvedException itself must not be null here.
			return string.Format("An error occurred resolving file for {0}: {1}", resolver.Dictionary, resolver.ResolvedException.InnerException == null? resolver.ResolvedException.Message : resolver.ResolvedException.InnerException.Message);
		}
		
		public ResolveErrorException(TableSetResolver resolver)
			: base(FormatMessage(resolver), resolver)
		{
		}
	}
	public class TableSetNotAvailableException : ResolveException
	{
		private static string FormatMessage(TableSetResolver resolver)
		{
			return string.Format("No files available for {0}.", resolver.Dictionary);
		}
		
		public TableSetNotAvailableException(TableSetResolver resolver)
			: base(FormatMessage(resolver), resolver)
		{
		}
	}
	public class ResolveGeneralException : ResolveException
	{
		public ResolveGeneralException(TableSetResolver resolver, string message)
			: base(message, resolver)
		{
		}
	}
	public class ResolveValidationException : ResolveException
	{
		public ResolveValidationException(string message, Exception innerException, TableSetResolver resolver)
			: base(message, innerException, resolver)
		{
		}
	}
	/// <summary>
	/// Derives from ApplicationException directly, so a catch of ResolveException does not catch
	/// cancellation, and it carries no resolver.
	/// </summary>
	public class ResolveCancelException : System.ApplicationException
	{
		public ResolveCancelException()
			: base("Resolve was cancelled.")
		{
		}
	}
	[Serializable ()]
	public class ResolverCollection : CollectionBase
	{
		public ResolverCollection()
		{
		}

		public TableSetResolver this[int index]
		{
			get { return((TableSetResolver) List[index]); }
			set { List[index] = value; }
		}
		
		public void Add(TableSetResolver resolver)
		{
			List.Add(resolver);
		}
		
		public void Remove(TableSetResolver resolver)
		{
			// CollectionBase removes the first equal item and throws ArgumentException when the
			// resolver is absent.
			List.Remove(resolver);
		}
	}
}
