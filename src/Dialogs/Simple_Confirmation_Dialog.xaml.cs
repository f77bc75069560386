using System;
using System.Windows;
using System.Windows.Controls;

namespace EvtaVel.Dialogs
{
    /// <summary>
    /// A yes or no question shown over the main window's grid. The caller reads IsConfirmed in
    /// OnConfirmationChanged; the dialog then removes itself.
    /// </summary>
    public partial class Simple_Confirmation_Dialog : UserControl
    {
        public event EventHandler<bool> OnConfirmationChanged;
        public bool IsConfirmed { get; private set; }

        public Simple_Confirmation_Dialog(string title, string message)
        {
            InitializeComponent();
            titleHolder.Text = title;
            messageHolder.Text = message;
        }

        private void Answer(bool confirmed)
        {
            IsConfirmed = confirmed;
            OnConfirmationChanged?.Invoke(this, IsConfirmed);
            (Parent as Panel)?.Children.Remove(this);
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            Answer(true);
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            Answer(false);
        }
    }
}
