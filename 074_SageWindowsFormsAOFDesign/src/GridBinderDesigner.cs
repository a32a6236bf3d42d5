/*
 * Adds a "Configure Grid..." verb to the binder's design-time menu. Choosing it shows the binding
 * dialog for the designed component, with the grid column generator.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using Sage.Data;
using Sage.Windows.Forms;

namespace Sage.Windows.Forms.AOF.Design
{
	public class GridBinderDesigner : ComponentDesigner
	{
		public override DesignerVerbCollection Verbs
		{
			get
			{
				DesignerVerb[] verbs = 
				{
				   new DesignerVerb("Configure Grid...",new System.EventHandler(ConfigureGrid))
				};
				return new DesignerVerbCollection(verbs);
			}
		}

		protected void ConfigureGrid(object sender, EventArgs args)
		{
			BinderForm b = new BinderForm(this.Component, new GridBoundComponentGenerator());
			b.ShowDialog();
		}

	}// class GridBinderDesigner
}
