using Sage.Configuration;
using Sage.Business.ELNETIA;
using System.IO;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// ELNETIA TextService class.
	/// </summary>
	public class WorkflowCentersResources
    {
        /// <summary>
        /// Created on first read of TextService and then reused for the life of this object.
        /// </summary>
        private TextService _textService;

		/// <summary>
		/// TextService constructor.
		/// </summary>
        public WorkflowCentersResources()
		{
		}

		/// <summary>
        /// If _textService hasn't been initialized then set it to
        /// TextService = new TextService(TextServicePath).
		/// </summary>
        public TextService TextService
		{
			get
			{
                // The path is resolved only on first access, so a change to the shared config
                // location after that is not picked up.
                if (_textService == null)
                    _textService = new TextService(TextServicePath);
                return _textService;
			}
		}

		/// <summary>
        /// Will set the path for the text service to the WorkflowCentersInfo.xml.
		/// </summary>
        private string TextServicePath
		{
			get
			{
				string tsPath = LibraryManager.SharedConfigLocation;
				// Relative to the shared configuration folder.
				return Path.Combine(tsPath, "Utilities\\WorkflowCentersInfo.xml");
			}
		}	
	}	
}
