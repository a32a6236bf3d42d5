using System.ComponentModel;

namespace VelreLor.MvvmInfrastructure.ViewModels
{
   /// <summary>
   /// Base of the view models: tells bound views that a property changed.
   /// </summary>
   public abstract class ViewModelBase : INotifyPropertyChanged
   {
      public event PropertyChangedEventHandler PropertyChanged;

      protected void RaisePropertyChanged(string propertyName)
      {
         PropertyChangedEventHandler handler = PropertyChanged;
         if (handler != null)
         {
            handler(this, new PropertyChangedEventArgs(propertyName));
         }
      }
   }
}
