/*
 * A WPF attached property, ClickCommand, lets markup bind an ICommand to a Button's Click event.
 * Setting the property attaches one shared static click handler to the button. Clearing the
 * property detaches that handler. When the button is clicked, the handler reads the command stored
 * on that button and runs it with a null parameter.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using static System.Net.Mime.MediaTypeNames;

namespace torteRio.Commands
{
    public class ButtonCommandHelper
    {
        /// <summary>
        /// Registered as an attached property so any Button can carry it. The change callback keeps
        /// the Click subscription in step with the value.
        /// </summary>
        public static readonly DependencyProperty ClickCommandProperty =
        DependencyProperty.RegisterAttached("ClickCommand", typeof(ICommand), typeof(ButtonCommandHelper),
                                            new FrameworkPropertyMetadata 
                                            { PropertyChangedCallback = new PropertyChangedCallback(OnClickCommandChanged) });

        /// <summary>
        /// Only a Button gets wired. On any other element the value is stored but has no effect.
        /// </summary>
        private static void OnClickCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Button button)
            {
                // The handler is always removed first, so replacing one command with another never
                // leaves two subscriptions, and setting null leaves none.
                button.Click -= new RoutedEventHandler(Button_Click);

                if (e.NewValue is ICommand)
                {
                    button.Click += new RoutedEventHandler(Button_Click);
                }
            }
        }

        private static void Button_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button button)
            {
                // The command is read at click time, so a rebinding takes effect on the next click
                // without rewiring.
                ICommand command = GetClickCommand(button);

                // Both CanExecute and Execute always receive null, so a command that needs a
                // parameter will not get one through this helper.
                if (command != null && command.CanExecute(null))
                {
                    command.Execute(null);
                }
            }
        }

        public static ICommand GetClickCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(ClickCommandProperty);
        }

        public static void SetClickCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(ClickCommandProperty, value);
        }
    }
}
