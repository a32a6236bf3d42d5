using System;

namespace VelreLor.MvvmInfrastructure
{
   /// <summary>
   /// Event data carrying one value, such as the key a popup's user chose.
   /// </summary>
   public class GenericEventArgs<T> : EventArgs
   {
      public GenericEventArgs(T value)
      {
         Value = value;
      }

      public T Value { get; private set; }
   }
}
