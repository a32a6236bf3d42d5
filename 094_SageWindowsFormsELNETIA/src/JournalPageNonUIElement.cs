using System;
using System.IO;
using Sage.Business.ELNETIA;


namespace Sage.Windows.Forms.ELNETIA
{
  public class JournalPageNonUIElement : NonUIElementsBase
  {
    /// <summary>
    /// Default Constructor to create an element with default properties
    /// </summary>
    public JournalPageNonUIElement(object workingSet) : base(workingSet)
    {
    }



    #region Management methods
    /// <summary>
    /// Makes sure the journal has a file path that does not point to an existing file.
    /// </summary>
    /// <returns></returns>
    public override bool OnElementActivate()
    {
      IJournal journal = (IJournal)this.WorkingSetReference().GetValue("IJournal");
      
      // Only the empty string is rejected here.
      if (journal.FilePath == String.Empty)
      {
        throw new System.ApplicationException("Client applications not displaying the journal page, must provide a default file path.");
      }

      FileInfo fileInfo = new FileInfo(journal.FilePath);
      if (fileInfo.Exists)
      {
        // the default file exists so create a new unique path based on the path passed into us
        journal.FilePath = NewUniquePath(journal.FilePath); 
      }
      
      // Let the base handle the activation for us
      return( base.OnElementActivate() );
    }

    /// <summary>
    /// Appends " 1", " 2" and so on until the name is free. Example: "C:\Logs\Journal.pdf" gives
    /// "C:\Logs\Journal 1.pdf", or "C:\Logs\Journal 2.pdf" if that also exists.
    /// </summary>
    private String NewUniquePath(String path)
    {
      String directory = GetDirectory(path);
      String fileName = System.IO.Path.GetFileNameWithoutExtension(path);
      String extension = System.IO.Path.GetExtension(path);

      String formattedPath = String.Empty;
      Int32 num = 1;
      do
      {
        formattedPath = String.Format("{0}{1} {2}{3}", directory, fileName, num.ToString(), extension);
        num++;
      }
      while (File.Exists(formattedPath));

      return formattedPath;
    }

    /// <summary>
    /// GetDirectoryName drops the trailing separator except at a root such as "C:\". The check adds
    /// one only when it is missing, so a root does not get "C:\\".
    /// </summary>
    private String GetDirectory(String path)
    {
      String directory = System.IO.Path.GetDirectoryName(path);

      // If the directory does not end with a directory separator append one
      if (!directory.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) &&
        !directory.EndsWith(System.IO.Path.AltDirectorySeparatorChar.ToString()))
      {
        directory = String.Format("{0}{1}", directory, System.IO.Path.DirectorySeparatorChar.ToString());
      }

      return directory;
    }
    #endregion
  }
}
