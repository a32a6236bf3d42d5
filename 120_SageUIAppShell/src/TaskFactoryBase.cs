/*
 * Base for factories that build tasks from files. Subclasses supply CreateTask, and
 * CreateTaskReference wraps its result in a TaskReference named after the file.
 */
using System.IO;

using Sage.UI.AppShell;
using Sage.UI.WindowsAPI;

namespace Sage.UI.AppShell 
{
/// <summary>
/// Base class for factories that create tasks and task references from files.
/// </summary>
public abstract class TaskFactoryBase : ITaskFactory 
{
    protected IAppShell _appshell = null;

    public virtual void Initialize(IAppShell appshell) 
    {
        _appshell = appshell;
    }

    public abstract ITask CreateTask(string fileNameAndPath);

    public virtual ITask CreateTaskReference(string fileNameAndPath) 
    {
        return CreateReferenceWrapper(fileNameAndPath, CreateTask(fileNameAndPath));
    }

    protected ITask CreateReferenceWrapper(string fileNameAndPath, ITask task) 
    {
        // The reference takes the file name without its folder or extension; for example,
        // Reports\Payroll.lnk gives Payroll.
        ITask reference = new TaskReference(task);
        ((ITaskReference) reference).Name = Path.GetFileNameWithoutExtension(fileNameAndPath);
        return reference;
    }
}
}
