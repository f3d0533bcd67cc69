/*
 * Blocks non-digit input at three points that share is_number: typed text, the space key, and
 * pasted data through a handler registered in the constructor.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DravoTix.PopupMonitoring
{
    /// <summary>
    /// A TextBox that takes digits only, typed or pasted.
    /// </summary>
    public class NumberTextBox : TextBox
    {
        public NumberTextBox()
        {
            DataObject.AddPastingHandler(this, on_pasting);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = !is_number(e.Text);
            base.OnPreviewTextInput(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // The space bar raises no text input.
            e.Handled = e.Key == Key.Space;
            base.OnPreviewKeyDown(e);
        }

        private void on_pasting(object sender, DataObjectPastingEventArgs e)
        {
            // Non-text data reads as null and is cancelled too.
            if (!is_number(e.DataObject.GetData(typeof(string)) as string))
            {
                e.CancelCommand();
            }
        }

        private static bool is_number(string text)
        {
            // Only ASCII 0 to 9 pass, so other digit characters are refused; empty text passes,
            // since All is true on an empty string.
            return text != null && text.All(c => c >= '0' && c <= '9');
        }
    }
}
