using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VelreLor.MvvmInfrastructure;

namespace VelreLor.AccountingUI.CustomControls
{
    /// <summary>
    /// A lookup field: the typed key is handed on when the field is left or Enter is pressed, and F4 opens the list
    /// that FetchPopupListAsync (or, where set, FetchViewPopupListAsync) brings, filtered by what was typed.
    /// </summary>
    public class F4Popup : TextBox
    {
        public event EventHandler<GenericEventArgs<string>> ItemSelected;

        public Func<Task<IEnumerable<Tuple<string, string>>>> FetchPopupListAsync { get; set; }

        public Func<Task<IEnumerable<Tuple<string, string>>>> FetchViewPopupListAsync { get; set; }

        protected override async void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                OnItemSelected(Text);
                e.Handled = true;
            }
            else if (e.Key == Key.F4)
            {
                e.Handled = true;
                var fetch = FetchViewPopupListAsync ?? FetchPopupListAsync;
                if (fetch == null)
                {
                    return;
                }
                var dialog = new F4PopupDialog(await fetch(), Text) { Owner = Window.GetWindow(this) };
                if (dialog.ShowDialog() == true)
                {
                    Text = dialog.SelectedKey;
                    OnItemSelected(Text);
                }
            }
            base.OnKeyDown(e);
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            OnItemSelected(Text);
        }

        private void OnItemSelected(string key)
        {
            ItemSelected?.Invoke(this, new GenericEventArgs<string>(key));
        }
    }
}
