using System;
using System.Collections.Generic;
namespace Sage.ELNETIA.CoreProxy
{
	/**
		@brief	This base class handles the creation of client references on the proxy side.

				IMPORTANT:  Before overriding this class with another, an Object reference
							should be established.
		
		@param	SubclassType
							This parameter refers to an identifier to the subclass of this
							object.  The reason for this is that the base class implementation
							will need to make a call into the subclass, without overriding the
							subclass, hence providing a CreateObject type signature is common
							approach.
		
		@param	ObjectType
							Type of Windows Service Object that the subclass implements.
	*/

	#region ServiceBase Class

	public class ServiceBase <SubclassType, ObjectType>
	{
		#region Constructors

		public ServiceBase ()
		{
		}
		#endregion

		#region Internal Methods

		/**
			@brief	Determines if the object is in the ServiceObjectHierarchy.ObjectDictionary.
			
			@param	strObjectGUID
							GUID of the object to find.
			
			@result	If found true, otherwise false.
		*/
		internal static bool DoesObjectExist (string strObjectGUID)
		{
			return (ServiceObjectHierarchy.ObjectDictionary.ContainsKey(strObjectGUID));
		}

		/**
			@brief	Given the GUID, return an object

			@param	strObjectGUID
							GUID to retrieve object.
		*/
		internal static ObjectType GetObject (string strObjectGUID)
		{
			// An unknown GUID is not an error. A new object is made through SubclassType's public
			// static parameterless CreateObject and registered under that same GUID, with no
			// parent link. If CreateObject is missing, InvokeMember throws.
			if (ServiceObjectHierarchy.ObjectDictionary.ContainsKey(strObjectGUID) == false)
			{
				ObjectType otObject = (ObjectType) typeof(SubclassType).InvokeMember ("CreateObject", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod, null, null, null);
				ServiceObjectHierarchy.ObjectDictionary[strObjectGUID] = otObject;
				ServiceObjectHierarchy.ReferenceDictionary[otObject] = strObjectGUID;
			}
			return ((ObjectType) ServiceObjectHierarchy.ObjectDictionary[strObjectGUID]);
		}
		#endregion
		#region Private Methods

		/// <summary>
		/// Creates the parent's child set on first use. The values are always null, so the
		/// dictionary serves as a set of GUIDs.
		/// </summary>
		private static Dictionary<string, object> GetChildGUIDs (string strParentGUID)
		{
			if (ServiceObjectHierarchy.ParentChildrenGUIDDictionary.ContainsKey(strParentGUID) == false)
			{
				ServiceObjectHierarchy.ParentChildrenGUIDDictionary[strParentGUID] = new ServiceObjectHierarchy.ParentChildrenGUIDs();
			}
			return (ServiceObjectHierarchy.ParentChildrenGUIDDictionary[strParentGUID].ChildGUIDs);
		}

		/**
			@param	strParentGUID
							Parent of the object referenced.  Will be null, if none
							is available.

			@brief	Given a top level parent and the object, get the reference for the
			object.  If the object has yet been referenced, the reference is made, and
			a reference GUID returned.  Otherwise, the reference GUID is returned.
		*/
		internal static string GetReference (string strParentGUID, ObjectType otObject)
		{
			// Lookup uses the object's Equals and GetHashCode, so equal objects share one GUID.
			// Only the first call links the object to a parent. Later calls return the existing
			// GUID even if a different parent is given.
			if (ServiceObjectHierarchy.ReferenceDictionary.ContainsKey(otObject) == false)
			{
				// Create a reference for the object and establish a link between the object and reference

				string strGUID = Guid.NewGuid().ToString();
				ServiceObjectHierarchy.ObjectDictionary[strGUID] = otObject;
				ServiceObjectHierarchy.ReferenceDictionary[otObject] = strGUID;

				// Link in the reference into the hierarchy ...
				if (strParentGUID != null)
				{
					// A null parent leaves the object top-level, so it has no entry in any child
					// set.
					ServiceBase<SubclassType, ObjectType>.GetChildGUIDs(strParentGUID)[strGUID] = null;
				}
			}
			return (ServiceObjectHierarchy.ReferenceDictionary[otObject]);
		}

		/// <summary>
		/// The result keeps the input order, so element i is the GUID of otaObjects[i]. Repeated
		/// objects get the same GUID, and an empty array gives an empty result.
		/// </summary>
		internal static string[] CreateReferences (string strParentGUID, ObjectType[] otaObjects)
		{
			string[] straReferences = new string[otaObjects.GetLength(0)];

			int i = 0;
			foreach (ObjectType otObject in otaObjects)
			{
				straReferences[i++] = ServiceBase<SubclassType, ObjectType>.GetReference(strParentGUID, otObject);
			}

			return (straReferences);
		}

		/**
			@brief	Dereferences all children objects associated with an object
		*/
		private static void DereferenceChildren (string strParentGUID)
		{
			// Dereference all child GUIDs ...
			if (ServiceObjectHierarchy.ParentChildrenGUIDDictionary.ContainsKey(strParentGUID) == true)
			{
				// The recursive calls remove entries from ParentChildrenGUIDDictionary, not from
				// this ChildGUIDs set, so this enumeration is not disturbed.
				foreach (KeyValuePair<string, object> kpPair in ServiceObjectHierarchy.ParentChildrenGUIDDictionary[strParentGUID].ChildGUIDs)
				{
					// Child GUIDs whose objects are already gone are skipped by DereferenceObject.
					ServiceBase<SubclassType, ObjectType>.DereferenceObject(kpPair.Key);
				}
				// The parent's child set is dropped only after every child has been dereferenced.
				ServiceObjectHierarchy.ParentChildrenGUIDDictionary.Remove(strParentGUID);
			}
		}
		#endregion
		#region Internal Methods

		/**
			@brief	Dereferences an object
		*/
		internal static void DereferenceObject (string strObjectGUID)
		{
			// Dereference the object if it exists ...
			if (ServiceObjectHierarchy.ObjectDictionary.ContainsKey(strObjectGUID) == true)
			{
				// Dispose of the object
				object poObject = ServiceObjectHierarchy.ObjectDictionary[strObjectGUID];

				// Remove the dereferenced object ...
				ServiceObjectHierarchy.ObjectDictionary.Remove(strObjectGUID);
				// Both maps change together, which keeps each GUID and object as a one-to-one
				// pair. The object itself is not disposed here.
				ServiceObjectHierarchy.ReferenceDictionary.Remove(poObject);

				// Get rid of objects further down in the hierarchy ...
				DereferenceChildren(strObjectGUID);
			}
		}

		/**
			@brief	Dereference an object given the object reference
		*/
		internal static void DereferenceObject (ObjectType otObject)
		{
			// Dereference the object if it exists ...
			if (ServiceObjectHierarchy.ReferenceDictionary.ContainsKey(otObject) == true)
			{
				// This GUID is also the key under which the object's children are listed.
				string poParentGUID = ServiceObjectHierarchy.ReferenceDictionary[otObject];

				// Remove the dereferenced object ...
				ServiceObjectHierarchy.ObjectDictionary.Remove(poParentGUID);
				ServiceObjectHierarchy.ReferenceDictionary.Remove(otObject);

				// Get rid of objects further down in the hierarchy ...
				DereferenceChildren(poParentGUID);
			}
		}
		#endregion
	}

	#endregion

	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************

	#region ServiceObjectHierarchy Class

	#region ServiceObjectHierarchy.ParentChildrenGUIDs Class

	internal static class ServiceObjectHierarchy
	{
		/// <summary>
		/// ChildGUIDs is used as a set, and its values are always null.
		/// </summary>
		internal class ParentChildrenGUIDs
		{
			public Dictionary<string, object> ChildGUIDs
			{
				get
				{
					return (this._dictChildGUIDS);
				}
			}

			private Dictionary<string, object> _dictChildGUIDS = new Dictionary<string, object>();
		}

		#region Private Variable Declarations

		private static Dictionary<string, ParentChildrenGUIDs> _dictParentChildrenGUIDDictionary = new Dictionary<string, ParentChildrenGUIDs> ();

		#endregion
		#region Internal Properties

		/// <summary>
		/// Maps GUID to object. ReferenceDictionary holds the reverse mapping, and the two must
		/// stay in step.
		/// </summary>
		internal static Dictionary<string, object> ObjectDictionary
		{
			get
			{
				return (ServiceObjectHierarchy._dictObjectDictionary);
			}
		}

		internal static Dictionary<object, string> ReferenceDictionary
		{
			get
			{
				return (ServiceObjectHierarchy._dictReferenceDictionary);
			}
		}

		/// <summary>
		/// Maps a parent GUID to the GUIDs of its direct children.
		/// </summary>
		internal static Dictionary<string, ParentChildrenGUIDs> ParentChildrenGUIDDictionary
		{
			get
			{
				return (ServiceObjectHierarchy._dictParentChildrenGUIDDictionary);
			}
		}

		#endregion

		#region Private Data Members

		private static Dictionary<string, object>	   _dictObjectDictionary = new Dictionary<string, object>();
		private static Dictionary<object, string>	   _dictReferenceDictionary = new Dictionary<object, string>();

		#endregion
		#region Private Methods

		/// <summary>
		/// Linear scan over all parents. Returns null for a top-level or unknown GUID.
		/// </summary>
		private static string GetImmediateParent (string strChildGUID)
		{
			foreach (var kv in ParentChildrenGUIDDictionary)
			{
				Dictionary<string, object> childGUIDs = kv.Value.ChildGUIDs;
				if (childGUIDs.ContainsKey(strChildGUID) == true)
				{
					return (kv.Key);
				}
			}
			return (null);
		}
		#endregion
		#region Internal Methods

		/// <summary>
		/// Walks up one parent at a time. For example, with A over B over C, passing C returns A. A
		/// GUID with no parent is returned unchanged.
		/// </summary>
		internal static string FindTopLevelParent (string strChildGUID)
		{
			string strLastParentGUID = strChildGUID;
			string strNextParentGUID;

			while ((strNextParentGUID = ServiceObjectHierarchy.GetImmediateParent(strLastParentGUID)) != null)
			{
				strLastParentGUID = strNextParentGUID;
			}

			return (strLastParentGUID);
		}
		#endregion
	}
	#endregion

	#endregion

	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************
	// **********************************************************************

	#region Exceptions

	#region Exceptions.TopLevelObjectLastErrorTextDictionary Class

	internal static class Exceptions
	{
		#region Private Variable Declarations

		private	static Dictionary<string, string>	_dictTopLevelObjectLastErrorTextDictionary = new Dictionary<string, string> ();

		#endregion
		#region Public Static Methods

		/// <summary>
		/// Returns null when no error has been recorded for that top-level GUID.
		/// </summary>
		internal static string GetLastErrorText (string strTopLevelParentGUID)
		{
			if (Exceptions._dictTopLevelObjectLastErrorTextDictionary.ContainsKey (strTopLevelParentGUID))
			{
				return (Exceptions._dictTopLevelObjectLastErrorTextDictionary[strTopLevelParentGUID]);
			}
			else
			{
				return (null);
			}
		}

		/// <summary>
		/// Stores the message under the source's top-level parent, so GetLastErrorText finds it
		/// from the root of the tree. It then logs the message, parameters and stack, and always
		/// throws. The client sees only the message in the FaultException.
		/// </summary>
		internal static void ThrowFaultException (Exception exception, string strSourceObjectGUID, params object[] parameters)
		{
			string strTopLevelParentGUID = ServiceObjectHierarchy.FindTopLevelParent(strSourceObjectGUID);

			// A newer error overwrites the previous one for the same tree.
			Exceptions._dictTopLevelObjectLastErrorTextDictionary[strTopLevelParentGUID] = exception.Message;

			string strMessage = exception.Message + "\n\nParameters:";
			foreach (object oParameter in parameters)
			{
				// A null parameter adds an empty line, because concatenating null gives an empty
				// string.
				strMessage += "\n" + oParameter;
			}
			strMessage += "\n\nStack:\n" + exception.StackTrace;

			// If writing the entry throws, that exception propagates instead of the
			// FaultException.
			System.Diagnostics.EventLog		 elEventLog = new System.Diagnostics.EventLog("Sage");
			elEventLog.Source = "Core Proxy Service";
			elEventLog.WriteEntry(strMessage, System.Diagnostics.EventLogEntryType.Error);

			throw new System.ServiceModel.FaultException(exception.Message);
		}
		#endregion
	}

	#endregion

	#endregion
}
