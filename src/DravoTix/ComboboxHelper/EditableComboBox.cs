/*
 * Attached MaxLength property for ComboBox. Setting it registers a handler that waits until the
 * combo box has loaded and its template exists, then finds the inner editable TextBox and copies
 * the length limit onto it.
 */
using System.Windows;
using System.Windows.Controls;

namespace ComboboxHelper
{
    public class EditableComboBox
    {
        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.RegisterAttached("MaxLength", typeof(int), typeof(EditableComboBox),
        new UIPropertyMetadata(OnMaxLenghtChanged));

        public static int GetMaxLength(DependencyObject obj)
        {
            return (int)obj.GetValue(MaxLengthProperty);
        }

        public static void SetMaxLength(DependencyObject obj, int value)
        {
            obj.SetValue(MaxLengthProperty, value);
        }

        private static void OnMaxLenghtChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var comboBox = obj as ComboBox;
            if (comboBox == null)
                return;
            // Loaded is needed because PART_EditableTextBox comes from the applied template.
            // FindChild only matches that name on an element whose type is exactly TextBox.
            comboBox.Loaded += (s, e) =>
            {
                var editableTextBox = comboBox.FindChild(typeof(System.Windows.Controls.TextBox), "PART_EditableTextBox");
                if (editableTextBox == null)
                    return;
                editableTextBox.SetValue(TextBox.MaxLengthProperty, args.NewValue);
            };
        }
    }
}
