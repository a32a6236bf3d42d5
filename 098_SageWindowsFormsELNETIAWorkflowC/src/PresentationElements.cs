using System.Reflection;
using System.Drawing;
using System.IO;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	public class PresentationElements
	{
		#region Images

		// the image must be embedded as an assembly resource relative to the folder of the class.
		public static System.Drawing.Image WorkflowCentersIntroImage
		{
			get
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				if (null != assembly)
				{
					Stream stream = assembly.GetManifestResourceStream(@"Sage.Windows.Forms.ELNETIA.WorkflowCenters.Images.WorkflowCentersIntro.jpg");
					if (null != stream)
					{
						return Image.FromStream(stream);
					}
				}

				return null;
			}
		}
		#endregion

	}
}
