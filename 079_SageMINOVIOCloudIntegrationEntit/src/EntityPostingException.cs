using System;

namespace Sage.MINOVIO.CloudIntegration.EntityPosting
{
    /// <summary>Posting to an application could not be set up (a data file would not open).</summary>
    public class EntityPostingException : Exception
    {
        public EntityPostingException(string message)
            : base(message)
        {
        }
    }
}
