using System;
using System.Windows.Input;

namespace VelreLor.MvvmInfrastructure.Commands
{
   /// <summary>
   /// A command that runs the given action, enabled while the given predicate holds. WPF asks again
   /// whenever it re-queries its commands.
   /// </summary>
   public class RelayCommand : ICommand
   {
      private readonly Action<object> _execute;
      private readonly Predicate<object> _canExecute;
      private EventHandler _canExecuteChanged;

      /// <summary>A command that is always enabled.</summary>
      public RelayCommand(Action<object> execute)
         : this(execute, null)
      {
      }

      public RelayCommand(Action<object> execute, Predicate<object> canExecute)
      {
         if (execute == null)
         {
            throw new ArgumentNullException("execute");
         }
         _execute = execute;
         _canExecute = canExecute;
      }

      public event EventHandler CanExecuteChanged
      {
         add { CommandManager.RequerySuggested += value; _canExecuteChanged += value; }
         remove { CommandManager.RequerySuggested -= value; _canExecuteChanged -= value; }
      }

      /// <summary>Tells the command's subscribers that CanExecute may now answer differently.</summary>
      public void RaiseCanExecuteChanged()
      {
         EventHandler handler = _canExecuteChanged;
         if (handler != null)
         {
            handler(this, EventArgs.Empty);
         }
      }

      public bool CanExecute(object parameter)
      {
         return _canExecute == null || _canExecute(parameter);
      }

      public void Execute(object parameter)
      {
         _execute(parameter);
      }
   }
}
