/*
 * Turns entity-action metadata into EntityAction objects for a UI. GetEntityActions fetches three
 * data sets for one reference id through the entity service: the action rows, the invocation
 * columns and the display methods. It skips actions the current user may not run and creates each
 * remaining action's IAction from the assembly and class named in its row. It then attaches that
 * action's columns and display properties by filtering the other two tables on its EntityActionId.
 * GetSortedEntityActionsPerType later picks, from that list, the actions shown by one display
 * method, keyed by their Order.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Sage.AOF;
using Sage.Business.AOF;
using Sage.Activation;
using Sage.Configuration;
using System.Collections.ObjectModel;
using Sage.Business.Security;

#endregion

namespace Sage.Windows.Forms.EntityActions
{
	#region EntityActionMetadataReader
	/// <summary>
	/// Public class that interfaces with the metadata and reads
	/// some entity action data in
	/// </summary>
	public static class EntityActionMetadataReader
	{

		#region		GetEntityActions		
        public static List<EntityAction> GetEntityActions(IEntityService service, long entityActionReferenceId, string connectionType)
        {
            List<EntityAction> listAction = new List<EntityAction>();

            Hashtable hParam = new Hashtable();
            hParam.Add("@EntityActionReferenceId", entityActionReferenceId);

            // The three GetEntity calls differ only in operation set, so all three results
            // describe the same reference id over the same connection type.
            DataSet actionDataSet = service.GetEntity("EntityActions",
                                                      "GetByReferenceId",
                                                      hParam,
                                                      new WorkingSet(),
                                                      false,
                                                      false,
                                                      false,
                                                      false,
                                                      connectionType);

            DataSet invokeColumns = service.GetEntity("EntityActions",
                                                      "InvocationColumns",
                                                      hParam,
                                                      new WorkingSet(),
                                                      false,
                                                      false,
                                                      false,
                                                      false,
                                                      connectionType);

            DataSet displayMethods = service.GetEntity("EntityActions",
                                                      "DisplayMethods",
                                                      hParam,
                                                      new WorkingSet(),
                                                      false,
                                                      false,
                                                      false,
                                                      false,
                                                      connectionType);


            // Only the first table of each returned data set is read.
            DataTable dtActions = actionDataSet.Tables[0];
            DataTable dtInvokeColumns = invokeColumns.Tables[0];
            DataTable dtDisplayMethods = displayMethods.Tables[0];

            foreach (DataRow dr in dtActions.Rows)
            {
                // An action starts allowed, and each non-empty activity name can only clear the
                // flag. Both the EAR_ and the EA_ names, where present, must pass AccessAllowed;
                // for example, a null EAR_ name with a granted EA_ name still allows the action.
                bool bAllowAction = true;
                string securityActionName = null;

                if (!dr.IsNull("EAR_SecurtiyActivityName"))
                {
                    securityActionName = (string)dr["EAR_SecurtiyActivityName"];
                }
                if (!string.IsNullOrEmpty(securityActionName))
                {
                    bAllowAction &= SecurityServices.AccessAllowed(securityActionName);
                }

                string actionSecurityActivityName = null;

                if (!dr.IsNull("EA_SecurityActivityName"))
                {
                    actionSecurityActivityName = (string)dr["EA_SecurityActivityName"];
                }
                if (!string.IsNullOrEmpty(actionSecurityActivityName))
                {
                    bAllowAction &= SecurityServices.AccessAllowed(actionSecurityActivityName);
                }

                if (bAllowAction)
                {
                    EntityAction ea = new EntityAction();
                    // These columns are cast directly, so they must hold non-null values of
                    // exactly these types or the cast throws.
                    ea.EAREntityActionId = (long)dr["EntityActionId"];
                    ea.DefaultAction = (bool)dr["DefaultAction"];
                    ea.MultipleSelection = (bool)dr["MultipleSelection"];
                    ea.SelectionRequired = (bool)dr["SelectionRequired"];

                    string assemblyName = (string)dr["AssemblyName"];
                    string assemblyLocation = (string)dr["AssemblyLocation"];
                    string className = (string)dr["ClassName"];

                    // Builds the invokable object from the assembly name, location and class name
                    // stored in this row.
                    ea.Action = EntityActionMetadataReader.GetAction(assemblyName, assemblyLocation, className);

                    //invoke cols and display methods
                    string filter = string.Format("EntityActionId = {0}", dr["EntityActionId"]);
                    // The filter uses this row's EntityActionId, so for id 12 it reads
                    // "EntityActionId = 12". It picks out only that action's rows from the
                    // invocation-columns and display-methods tables.
                    DataRow[] invokeMethodRows = dtInvokeColumns.Select(filter);

                    ea.EntityActionColumns = EntityActionMetadataReader.GetActionColumns(invokeMethodRows);

                    DataRow[] displayMethodRows = dtDisplayMethods.Select(filter);

                    ea.ActionDisplayProperties = EntityActionMetadataReader.GetActionDisplayProperties(displayMethodRows);

                    listAction.Add(ea);
                }
            }

            return listAction;
        }
		#endregion

		#region	GetSortedEntityActionsPerType
		/// <summary>
		/// To separate general Entity Actions per a particular display method type.
		/// </summary>
		/// <param name="dmt"></param>
		/// <param name="lstEa"></param>
		/// <returns></returns>
		/// <remarks>
		/// Metadata specified sort order for each action.  That needs to be obeyed
		/// here...
		/// </remarks>
		public static SortedDictionary<int, EntityAction> GetSortedEntityActionsPerType(DisplayMethodType dmt, 
																						List<EntityAction> lstEa)
		{
			

			// The key is the display property's Order, so entries come out in ascending Order.
			// Within one display method type, two properties with the same Order make Add throw
			// ArgumentException.
			SortedDictionary<int, EntityAction> eaSortedList = new SortedDictionary<int, EntityAction>();
			foreach(EntityAction ea in lstEa)
			{
				// An action with several properties of type dmt is added once per such property,
				// each under its own Order.
				foreach(ActionDisplayProperty adp in ea.ActionDisplayProperties)
				{
					if (adp.DisplayMethodType == dmt)
					{
						eaSortedList.Add(adp.Order, ea);
					}

				}
			}
			return eaSortedList;
		}

		#endregion

		#region		GetActionDisplayProperties
		/// <summary>
		/// Obtain Action display properties here...
		/// </summary>
		private static List<ActionDisplayProperty> GetActionDisplayProperties(DataRow[] rows)
		{
			// Builds one ActionDisplayProperty per row, in row order; an empty array gives an
			// empty list.
			List<ActionDisplayProperty> adpList = new List<ActionDisplayProperty>();
			foreach (DataRow dr in rows)
			{
				ActionDisplayProperty adp = new ActionDisplayProperty();
                
                // Name, Text, Order and AddSeparator are required columns. DisplayMethodType must
                // hold the name of a DisplayMethodType member, because Enum.Parse throws
                // otherwise.
                adp.ActionName = (string)dr["Name"];
				adp.DisplayText = (string)dr["Text"];
				adp.Order = (int)dr["Order"];
				adp.AddSeparator = (bool)dr["AddSeparator"];
				adp.ActionImage = EntityActionMetadataReader.MakeImage(dr);
				adp.DisplayMethodType = (DisplayMethodType)Enum.Parse(typeof(DisplayMethodType), (string)dr["DisplayMethodType"]);

				// The raw key text is kept so the accelerator label for the tooltip header can be
				// built from it further down.
				string m_keyCode = null;
				string m_keyCodeText = null;

				//optional fields
				if (!dr.IsNull("ParentName"))
				{
					adp.ParentGroup = (string)dr["ParentName"];
				}
				if (!dr.IsNull("KeyCode"))
				{
					Keys keys = Keys.None;

					m_keyCode = (string)dr["KeyCode"];

					// KeyCode holds Keys member names joined by underscores, and they are OR-ed
					// together; "Control_S" gives Keys.Control | Keys.S.
					foreach (string key in m_keyCode.Split('_'))
					{
						keys |= (Keys)Enum.Parse(typeof(Keys), key);
					}
					adp.ShortcutKey = keys;
				}
				if (!dr.IsNull("ShowAccelerator"))
				{
					adp.ShowAccelerator = (bool)dr["ShowAccelerator"];

					// The label is prepared whenever the ShowAccelerator column is non-null,
					// whatever its value. "Control_S" becomes "Control+S".
					if(!String.IsNullOrEmpty(m_keyCode))
					{
						m_keyCodeText = m_keyCode.Replace("_", "+");
					}
				}

                // ShowIcon is not read from the row, so every property starts with the icon shown.
                adp.ShowIcon = true;

				if (!dr.IsNull("ShowText"))
				{
					adp.ShowText = (bool)dr["ShowText"];
				}
				if (!dr.IsNull("ShowToolTip"))
				{
					adp.ShowToolTip = (bool)dr["ShowToolTip"];
				}
				if (!dr.IsNull("ToolTipBody"))
				{
					adp.ToolTipBody = (string)dr["ToolTipBody"];
				}
				if (!dr.IsNull("ToolTipHeader"))
				{
					adp.ToolTipHeader = (string)dr["ToolTipHeader"];
					
					// A non-empty header gets the label appended, for example "Save (Control+S)".
					// This relies on KeyCode and ShowAccelerator having been handled before this
					// point.
					if(!String.IsNullOrEmpty(adp.ToolTipHeader) && !String.IsNullOrEmpty(m_keyCodeText))
					{
						adp.ToolTipHeader = adp.ToolTipHeader + " (" + m_keyCodeText + ")";
					}
				}
				if (!dr.IsNull("ToolTipFooter"))
				{
					adp.ToolTipFooter = (string)dr["ToolTipFooter"];
				}
				adpList.Add(adp);
			}
			return adpList;
		}
		#endregion

		#region		MakeImage
		/// <summary>
		/// Loads the image of an action from an embedded or a bundled resource.
		/// </summary>
		/// <param name="dr">The Datarow containing the images info (resource bundle path/name, resource name)</param>
		/// <returns>The returned image</returns>
		private static Image MakeImage(DataRow dr)
		{
			// ResourceName starts as an empty string instead of null, but the emptiness check
			// treats both the same way.
			string assemblyName = null;
			string assemblyLocation = null;
			string resourceBundle = null;
			string resourceName = String.Empty;

			if (!dr.IsNull("AssemblyName"))
				assemblyName = (string)dr["AssemblyName"];

			if (!dr.IsNull("AssemblyLocation"))
				assemblyLocation = (string)dr["AssemblyLocation"];

			if (!dr.IsNull("ResourceName"))
				resourceName = (string)dr["ResourceName"];

			if (!dr.IsNull("ResourceBaseName"))
				resourceBundle = (string)dr["ResourceBaseName"];

			// If any of the four names is missing or empty, the action has no image; null is
			// returned before EmbeddedResource is read.
			if (String.IsNullOrEmpty(assemblyName)     ||
			   String.IsNullOrEmpty(assemblyLocation)  ||
				String.IsNullOrEmpty(resourceBundle)   ||
				String.IsNullOrEmpty(resourceName))
			{
				return null;
			}
			
			// From here EmbeddedResource must be a non-null bool. An embedded image is looked up
			// by bundle and name joined with a dot, such as "Images.Save", while other images pass
			// bundle and name separately.
			if ((bool)dr["EmbeddedResource"])
			{
				string imageFromEmbedded = resourceBundle + "." + resourceName;
				return ResourceFactory.GetEmbeddedBitmap(assemblyName, assemblyLocation, imageFromEmbedded);
			}
			return ResourceFactory.GetResourceBitmap(assemblyName, assemblyLocation, resourceBundle, resourceName);
		}
		#endregion

		#region		GetActionColumns
		/// <summary>
		/// Collects ColumnName values in row order and keeps duplicates; an empty array gives an
		/// empty collection.
		/// </summary>
		private static Collection<string> GetActionColumns(DataRow[] rows)
		{
			Collection<string> list = new Collection<string>();
			foreach (DataRow dr in rows)
			{
				string columnName = (string)dr["ColumnName"];

				list.Add(columnName);
			}
			return list;
		}
		#endregion

		#region		GetAction
		/// <summary>
		/// To construct the IAction object.  Action is the invokable object
		/// </summary>
		/// <param name="assemblyName">Assembly name defined in the metadata</param>
		/// <param name="assemblyLocation">Assembly path defined in the metadata</param>
		/// <param name="className">Class name defined in the metadata</param>
		/// <returns>The IAction map object</returns>
		private static IAction GetAction(string assemblyName, string assemblyLocation, string className)
		{
			// The stored location is resolved through PathRegistrar first. The created object must
			// implement IAction, or the cast throws InvalidCastException.
			return (IAction)TypeFactory.CreateDotNetComponent(assemblyName, className, PathRegistrar.ResolveUrl(assemblyLocation));
		}
		#endregion
	}
	#endregion
}
